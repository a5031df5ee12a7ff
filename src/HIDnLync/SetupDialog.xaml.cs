using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Lync.Model;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Reflection;

namespace HIDnLync
{
    /// <summary>
    /// Interaction logic for SetupDialog.xaml
    /// </summary>
    public partial class SetupDialog : Window
    {
        // lists to reference all ten sets of controls in the dialog
        private List<System.Windows.Controls.TextBox> _description;
        private List<System.Windows.Controls.CheckBox> _checkShift;
        private List<System.Windows.Controls.CheckBox> _checkCtrl;
        private List<System.Windows.Controls.CheckBox> _checkAlt;
        private List<System.Windows.Controls.CheckBox> _checkWin;
        private List<System.Windows.Controls.TextBox> _hotkey;
        private List<System.Windows.Controls.CheckBox> _checkChgState;
        private List<System.Windows.Controls.ComboBox> _presenceList;
        private List<System.Windows.Controls.CheckBox> _checkChgPn;
        private List<System.Windows.Controls.TextBox> _personalNote;
        private List<System.Windows.Controls.Button> _btnDelete;

        // initialiser to read the existing setup and populate it into the window
        public SetupDialog()
        {
            // The generated control fields stay null until InitializeComponent runs, so this call
            // has to come before any of the lists below are built.
            InitializeComponent();

            // put controls into lists for easier referencing in loops later
            _description = new List<System.Windows.Controls.TextBox>(new System.Windows.Controls.TextBox[] { txtId0Description, txtId1Description, txtId2Description, txtId3Description, txtId4Description, txtId5Description, txtId6Description, txtId7Description, txtId8Description, txtId9Description });
            // Every list holds the ten slots in the same order, so index c refers to the same
            // action set in every list and in App.ActionSetList.
            _checkShift = new List<System.Windows.Controls.CheckBox>(new System.Windows.Controls.CheckBox[] { cbxId0Shift, cbxId1Shift, cbxId2Shift, cbxId3Shift, cbxId4Shift, cbxId5Shift, cbxId6Shift, cbxId7Shift, cbxId8Shift, cbxId9Shift });
            _checkCtrl = new List<System.Windows.Controls.CheckBox>(new System.Windows.Controls.CheckBox[] { cbxId0Ctrl, cbxId1Ctrl, cbxId2Ctrl, cbxId3Ctrl, cbxId4Ctrl, cbxId5Ctrl, cbxId6Ctrl, cbxId7Ctrl, cbxId8Ctrl, cbxId9Ctrl });
            _checkAlt = new List<System.Windows.Controls.CheckBox>(new System.Windows.Controls.CheckBox[] { cbxId0Alt, cbxId1Alt, cbxId2Alt, cbxId3Alt, cbxId4Alt, cbxId5Alt, cbxId6Alt, cbxId7Alt, cbxId8Alt, cbxId9Alt });
            _checkWin = new List<System.Windows.Controls.CheckBox>(new System.Windows.Controls.CheckBox[] { cbxId0Win, cbxId1Win, cbxId2Win, cbxId3Win, cbxId4Win, cbxId5Win, cbxId6Win, cbxId7Win, cbxId8Win, cbxId9Win });
            _hotkey = new List<System.Windows.Controls.TextBox>(new System.Windows.Controls.TextBox[] { txtId0Key, txtId1Key, txtId2Key, txtId3Key, txtId4Key, txtId5Key, txtId6Key, txtId7Key, txtId8Key, txtId9Key });
            _checkChgState = new List<System.Windows.Controls.CheckBox>(new System.Windows.Controls.CheckBox[] { cbxId0ChgState, cbxId1ChgState, cbxId2ChgState, cbxId3ChgState, cbxId4ChgState, cbxId5ChgState, cbxId6ChgState, cbxId7ChgState, cbxId8ChgState, cbxId9ChgState });
            _presenceList = new List<System.Windows.Controls.ComboBox>(new System.Windows.Controls.ComboBox[] { cboId0PresenceList, cboId1PresenceList, cboId2PresenceList, cboId3PresenceList, cboId4PresenceList, cboId5PresenceList, cboId6PresenceList, cboId7PresenceList, cboId8PresenceList, cboId9PresenceList });
            _checkChgPn = new List<System.Windows.Controls.CheckBox>(new System.Windows.Controls.CheckBox[] { cbxId0ChgPn, cbxId1ChgPn, cbxId2ChgPn, cbxId3ChgPn, cbxId4ChgPn, cbxId5ChgPn, cbxId6ChgPn, cbxId7ChgPn, cbxId8ChgPn, cbxId9ChgPn });
            _personalNote = new List<System.Windows.Controls.TextBox>(new System.Windows.Controls.TextBox[] { txtId0PersonalNote, txtId1PersonalNote, txtId2PersonalNote, txtId3PersonalNote, txtId4PersonalNote, txtId5PersonalNote, txtId6PersonalNote, txtId7PersonalNote, txtId8PersonalNote, txtId9PersonalNote });
            _btnDelete = new List<System.Windows.Controls.Button>(new System.Windows.Controls.Button[] { btnId0Delete, btnId1Delete, btnId2Delete, btnId3Delete, btnId4Delete, btnId5Delete, btnId6Delete, btnId7Delete, btnId8Delete, btnId9Delete });

            //  populate the dialog settings fields from the current app settings
            List<ActionSet> actionSetList = new List<ActionSet>(App.ActionSetList); // read the actionsets from currently loaded App settings

            // The control lists hold exactly ten entries, so more than ten loaded action sets
            // would index past their end.
            for (int c = 0; c < actionSetList.Count; c++)
            {
                ActionSet thisActionSet = actionSetList[c];

                // load this action set to its specific fields
                _description[c].Text = thisActionSet.Description;
                _checkShift[c].IsChecked = thisActionSet.Shift;
                _checkCtrl[c].IsChecked = thisActionSet.Ctrl;
                _checkAlt[c].IsChecked = thisActionSet.Alt;
                _checkWin[c].IsChecked = thisActionSet.Win;
                _hotkey[c].Text = thisActionSet.Hotkey;
                _checkChgState[c].IsChecked = thisActionSet.ChgState;

                // populate the presence list and select the current setting
                _presenceList[c].Items.Add("Available");
                _presenceList[c].Items.Add("Inactive");
                _presenceList[c].Items.Add("Busy");
                _presenceList[c].Items.Add("In A Call");
                _presenceList[c].Items.Add("In A Meeting");
                _presenceList[c].Items.Add("Do Not Disturb");
                _presenceList[c].Items.Add("Be Right Back");
                _presenceList[c].Items.Add("Off Work");
                _presenceList[c].Items.Add("Away");
                _presenceList[c].Items.Add("Appear Offline");
                // Text is set after the items are added so that it can match one of them and
                // select it.
                _presenceList[c].Text = thisActionSet.NewState;

                _checkChgPn[c].IsChecked = thisActionSet.ChgPn;
                _personalNote[c].Text = thisActionSet.PersonalNote;
            }

            // set the general settings checkboxes
            if (HIDnLync.Properties.Settings.Default.MinimiseToTray) { cbxMinimiseToTray.IsChecked = true; } else { cbxMinimiseToTray.IsChecked = false; }
            if (HIDnLync.Properties.Settings.Default.MinimiseOnLaunch) { cbxMinimiseOnLaunch.IsChecked = true; } else { cbxMinimiseOnLaunch.IsChecked = false; }
            // This key is opened read-only because it is only checked here. A null value from
            // GetValue means there is no autostart entry.
            RegistryKey rkApp = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
            // tick the autostart checkbox only if the registry startup value is present
            if (rkApp.GetValue("HIDnLync") == null)
            {
                cbxAutoStart.IsChecked = false;
            }
            else
            {
                cbxAutoStart.IsChecked = true;
            }
        }

        // event handler for the OK button
        private void SetupOK(object sender, RoutedEventArgs e)
        {
            // first look for any disabled buttons not completely filled out (which invalidates the setup)
            string validateStatus = "";
            // Completeness is checked before duplicates, and the settings are saved only when both
            // checks return an empty string.
            validateStatus = SetupValidate();
            if (validateStatus == string.Empty)
            {
                // then look for duplicate action sets
                string deDupeStatus = "";
                deDupeStatus = SetupDeDupe();
                if (deDupeStatus == string.Empty)
                {
                    // if passes both validation tests, save the settings and close the dialog
                    this.SaveSettings();
                    this.DialogResult = true;
                    this.Close();
                }
                else
                {
                    // This turns a list such as ", 2, 5, 7" into "entries 2, 5 & 7". The leading
                    // ", " is stripped first. "entries" is used when any comma remains, otherwise
                    // "entry", as in ", 3" becoming "entry 3".
                    if (deDupeStatus.IndexOf(", ") == 0) { deDupeStatus = deDupeStatus.Remove(0, 2); }
                    if (deDupeStatus.Count(c => c == ',') >= 1) { deDupeStatus = "entries " + deDupeStatus; }
                    else { deDupeStatus = "entry " + deDupeStatus; }
                    int i = deDupeStatus.LastIndexOf(",");
                    if (i != -1) deDupeStatus = deDupeStatus.Remove(i, 1).Insert(i, " & ");
                    deDupeStatus.Trim();
                    // Inserting " & " after the existing space leaves "5 &  7", and this loop
                    // collapses the double space.
                    for (; deDupeStatus.Contains("  "); deDupeStatus = deDupeStatus.Replace("  ", " ")) ;

                    CustomDlgBox notArmedDlg = new CustomDlgBox("Setup has duplicate triggers for", deDupeStatus, "Error");
                    notArmedDlg.Owner = Application.Current.MainWindow;
                    notArmedDlg.ShowDialog();
                }
            }
            else
            {
                // This uses the same formatting as the duplicate message. The numbers are 0-based
                // slot indexes, so the first row is reported as 0.
                if (validateStatus.IndexOf(", ") == 0) { validateStatus = validateStatus.Remove(0, 2); }
                if (validateStatus.Count(c => c == ',') >= 1) { validateStatus = "entries " + validateStatus; }
                else { validateStatus = "entry " + validateStatus; }
                int i = validateStatus.LastIndexOf(",");
                if (i != -1) validateStatus = validateStatus.Remove(i, 1).Insert(i, " & ");
                validateStatus.Trim();
                for (; validateStatus.Contains("  "); validateStatus = validateStatus.Replace("  ", " ")) ;
                                
                CustomDlgBox notArmedDlg = new CustomDlgBox("Setup has incomplete data for", validateStatus, "Error");
                notArmedDlg.Owner = Application.Current.MainWindow;
                notArmedDlg.ShowDialog();
            }
        }

        // the following validation method ensures all disabled buttons have been filled out
        public string SetupValidate()
        {
            string invalidList = "";
            // IsChecked.Value throws if a checkbox is indeterminate, so each checkbox must hold
            // true or false here.
            for (int c = 0; c < 10; c++)
            {
                if (!ValidateActionSet(_checkShift[c].IsChecked.Value, _checkCtrl[c].IsChecked.Value, _checkAlt[c].IsChecked.Value, _checkWin[c].IsChecked.Value, _hotkey[c].Text)) { invalidList = invalidList + ", " + c; }
            }
            return invalidList;
        }

        // this method specifies what is considered a valid action set - i.e., no mandatory fields are missing from input
        public bool ValidateActionSet(bool shift, bool control, bool alt, bool win, string hotkey)
        {
            // A slot is valid when it is entirely empty (unused) or has at least one modifier plus
            // a key. A key with no modifier, or a modifier with no key, fails.
            if (!shift && !control && !alt && !win && hotkey == string.Empty) { return true; }
            else if ((shift || control || alt || win) && hotkey != string.Empty) { return true; }
            else { return false; }
        }

        // the following method de-dupes any action sets setup to use the same hotkey trigger
        public string SetupDeDupe()
        {
            string dupeList = "";
            for (int c = 0; c < 10; c++)
            {
                // Slots with no hotkey are skipped, so unused slots are never reported as
                // duplicates of each other.
                if (_hotkey[c].Text != string.Empty)
                {
                    // Each slot is compared only with later slots, and the break lists it once.
                    // For slots 1, 4 and 7 sharing a trigger, only 1 and 4 are listed.
                    for (int a = 9; a > c; a--)
                    {
                        if (_checkShift[c].IsChecked.Value == _checkShift[a].IsChecked.Value && _checkCtrl[c].IsChecked.Value == _checkCtrl[a].IsChecked.Value && _checkAlt[c].IsChecked.Value == _checkAlt[a].IsChecked.Value && _checkWin[c].IsChecked.Value == _checkWin[a].IsChecked.Value && _hotkey[c].Text == _hotkey[a].Text)
                            { dupeList = dupeList + ", " + c; break; }
                    }
                }
            }
            return dupeList;
        }

        // function to save dialog settings to app variable
        public bool SaveSettings()
        {
            // to get bit messy - saving to registry as per autostart checkbox
            RegistryKey rkApp = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            if (cbxAutoStart.IsChecked == true)
            {
                 // if registry startup isn't present, add it now
                if (rkApp.GetValue("HIDnLync") == null) rkApp.SetValue("HIDnLync", "\""+Assembly.GetExecutingAssembly().Location+"\"");
            }
            else
            {
                // if there is registry startup present in registry, remove it now
                if (rkApp.GetValue("HIDnLync") != null) rkApp.DeleteValue("HIDnLync");

            }
            
            // These writes go to App.ActionSetList before the settings save is attempted, so the
            // in-memory sets change even if the save below fails. App.ActionSetList must hold at
            // least ten entries.
            for (int c = 0; c < 10; c++) // to get bit messy - saving 10 different action sets from dialog to app settings
            {
                App.ActionSetList[c].Description = _description[c].Text;
                if (_checkShift[c].IsChecked == true) { App.ActionSetList[c].Shift = true; } else { App.ActionSetList[c].Shift = false; }
                if (_checkCtrl[c].IsChecked == true) { App.ActionSetList[c].Ctrl = true; } else { App.ActionSetList[c].Ctrl = false; }
                if (_checkAlt[c].IsChecked == true) { App.ActionSetList[c].Alt = true; } else { App.ActionSetList[c].Alt = false; }
                if (_checkWin[c].IsChecked == true) { App.ActionSetList[c].Win = true; } else { App.ActionSetList[c].Win = false; }
                App.ActionSetList[c].Hotkey = _hotkey[c].Text;
                if (_checkChgState[c].IsChecked == true) { App.ActionSetList[c].ChgState = true; } else { App.ActionSetList[c].ChgState = false; }
                App.ActionSetList[c].NewState = _presenceList[c].Text;
                if (_checkChgPn[c].IsChecked == true) { App.ActionSetList[c].ChgPn = true; } else { App.ActionSetList[c].ChgPn = false; }
                App.ActionSetList[c].PersonalNote = _personalNote[c].Text;
            }

            // save the settings back to the settings file as string data
            try
            {
                // Each set is stored as its own delimited string, which is why commas are stripped
                // from the free-text boxes. Nothing is persisted until Save runs.
                HIDnLync.Properties.Settings.Default.ActionSet0 = App.ActionSetList[0].ConvertToString();
                HIDnLync.Properties.Settings.Default.ActionSet1 = App.ActionSetList[1].ConvertToString();
                HIDnLync.Properties.Settings.Default.ActionSet2 = App.ActionSetList[2].ConvertToString();
                HIDnLync.Properties.Settings.Default.ActionSet3 = App.ActionSetList[3].ConvertToString();
                HIDnLync.Properties.Settings.Default.ActionSet4 = App.ActionSetList[4].ConvertToString();
                HIDnLync.Properties.Settings.Default.ActionSet5 = App.ActionSetList[5].ConvertToString();
                HIDnLync.Properties.Settings.Default.ActionSet6 = App.ActionSetList[6].ConvertToString();
                HIDnLync.Properties.Settings.Default.ActionSet7 = App.ActionSetList[7].ConvertToString();
                HIDnLync.Properties.Settings.Default.ActionSet8 = App.ActionSetList[8].ConvertToString();
                HIDnLync.Properties.Settings.Default.ActionSet9 = App.ActionSetList[9].ConvertToString();

                if (cbxMinimiseToTray.IsChecked == true) { HIDnLync.Properties.Settings.Default.MinimiseToTray = true; } else { HIDnLync.Properties.Settings.Default.MinimiseToTray = false; }
                if (cbxMinimiseOnLaunch.IsChecked == true) { HIDnLync.Properties.Settings.Default.MinimiseOnLaunch = true; } else { HIDnLync.Properties.Settings.Default.MinimiseOnLaunch = false; }

                HIDnLync.Properties.Settings.Default.Save();
            }
            catch
            {
                // A save failure is only shown to the user, and the method still returns true on
                // every path.
                CustomDlgBox notArmedDlg = new CustomDlgBox("Error saving user settings", "", "Error");
                notArmedDlg.Owner = Application.Current.MainWindow;
                notArmedDlg.ShowDialog();
            }

            return true;
        }

        // event handler for the Cancel button
        private void SetupCancel(object sender, RoutedEventArgs e)
        {
            // App.ActionSetList is written only in SaveSettings, so closing here discards every
            // edit made in the dialog.
            this.Close();
        }

        // event handler for changing text in the text boxes - don't want commas because that's the settings delimiter
        private void DescTextChanged(object sender, RoutedEventArgs e)
        {
            (sender as System.Windows.Controls.TextBox).Text = Regex.Replace((sender as System.Windows.Controls.TextBox).Text, "[,]", "");
            (sender as System.Windows.Controls.TextBox).CaretIndex = (sender as System.Windows.Controls.TextBox).Text.Length;
        }

        // event handler for hotkey text box - only allow a single alphanumeric character
        private void HotkeyTextChanged(object sender, RoutedEventArgs e)
        {
            // The text is cut to its first character, uppercased, and then stripped of anything
            // non-alphanumeric. For example "ab" becomes "A", while "#" becomes empty. Each Text
            // assignment raises this handler again, and it is a no-op by then.
            if ((sender as System.Windows.Controls.TextBox).Text.Length > 1) { (sender as System.Windows.Controls.TextBox).Text = (sender as System.Windows.Controls.TextBox).Text.Substring(0, 1); }
            (sender as System.Windows.Controls.TextBox).Text = (sender as System.Windows.Controls.TextBox).Text.ToUpperInvariant();
            (sender as System.Windows.Controls.TextBox).Text = Regex.Replace((sender as System.Windows.Controls.TextBox).Text, "[^a-zA-Z0-9]", "");
        }

        // event handler for changing text in the text boxes - don't want commas because that's the settings delimiter
        private void PNTextChanged(object sender, RoutedEventArgs e)
        {
            (sender as System.Windows.Controls.TextBox).Text = Regex.Replace((sender as System.Windows.Controls.TextBox).Text, "[,]", "");
            (sender as System.Windows.Controls.TextBox).CaretIndex = (sender as System.Windows.Controls.TextBox).Text.Length;
        }

        // event handler for text boxes getting focus - makes the text appear to the RHS
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as System.Windows.Controls.TextBox).CaretIndex = (sender as System.Windows.Controls.TextBox).Text.Length;
        }

        // event handler for the delete buttons at the end of each action set - clear all the fields of that set
        private void btnDelete(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button thisButton = (System.Windows.Controls.Button)sender;
            // The button's position in _btnDelete gives the slot, which relies on that list having
            // the same order as the field lists.
            int index = _btnDelete.IndexOf(thisButton);
            _description[index].Text = string.Empty;
            _checkShift[index].IsChecked = false;
            _checkCtrl[index].IsChecked = false;
            _checkAlt[index].IsChecked = false;
            _checkWin[index].IsChecked = false;
            _hotkey[index].Text = string.Empty;
            _checkChgState[index].IsChecked = false;
            // Leaving the presence text empty lets cboPresenceList_IsEnabledChanged select the
            // first item when the box is next enabled.
            _presenceList[index].Text = string.Empty;
            _checkChgPn[index].IsChecked = false;
            _personalNote[index].Text = string.Empty;
            _description[index].Focus();
        }

        // event handler to display the first item in a combo box by default when enabled
        private void cboPresenceList_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The first item is selected only when the box is empty, so a state loaded from
            // settings is kept.
            if ((sender as System.Windows.Controls.ComboBox).IsEnabled && (sender as System.Windows.Controls.ComboBox).Text == string.Empty) { (sender as System.Windows.Controls.ComboBox).SelectedIndex = 0; }
        }


    }
}
