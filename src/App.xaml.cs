using System.Collections.Generic;
using System.Windows;
using HIDnLync.Properties;

namespace HIDnLync
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        // the ten hotkey action sets, as the Setup dialog and the main window index them (0 to 9)
        public static List<ActionSet> ActionSetList = new List<ActionSet>();

        protected override void OnStartup(StartupEventArgs e)
        {
            // carry the user settings of a previous version over, once
            if (Settings.Default.LoadPreviousSettings)
            {
                Settings.Default.Upgrade();
                Settings.Default.LoadPreviousSettings = false;
                Settings.Default.Save();
            }

            // read the action sets from the user settings before the main window opens
            for (int c = 0; c < 10; c++)
            {
                ActionSetList.Add(new ActionSet((string)Settings.Default["ActionSet" + c]));
            }

            base.OnStartup(e);
        }
    }
}
