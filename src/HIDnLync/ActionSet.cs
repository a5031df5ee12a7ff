using System;

namespace HIDnLync
{
    public class ActionSet
    {
        /*
         * One hotkey action set of the Setup dialog, kept in the user settings (ActionSet0 to ActionSet9) as its
         * ten fields separated by commas - which is why the dialog strips commas from its text fields
         */

        public string Description { get; set; }
        public bool Shift { get; set; }
        public bool Ctrl { get; set; }
        public bool Alt { get; set; }
        public bool Win { get; set; }
        public string Hotkey { get; set; }
        public bool ChgState { get; set; }
        public string NewState { get; set; }
        public bool ChgPn { get; set; }
        public string PersonalNote { get; set; }

        public ActionSet(string settingString)
        {
            string[] fields = settingString.Split(',');
            if (fields.Length != 10)
            {
                /* the empty default, or a string that isn't an action set: an empty action set */
                fields = new string[] { "", "False", "False", "False", "False", "", "False", "", "False", "" };
            }

            Description = fields[0];
            Shift = fields[1] == Boolean.TrueString;
            Ctrl = fields[2] == Boolean.TrueString;
            Alt = fields[3] == Boolean.TrueString;
            Win = fields[4] == Boolean.TrueString;
            Hotkey = fields[5];
            ChgState = fields[6] == Boolean.TrueString;
            NewState = fields[7];
            ChgPn = fields[8] == Boolean.TrueString;
            PersonalNote = fields[9];
        }

        public string ConvertToString()
        {
            return String.Join(",", Description, Shift, Ctrl, Alt, Win, Hotkey, ChgState, NewState, ChgPn, PersonalNote);
        }
    }
}
