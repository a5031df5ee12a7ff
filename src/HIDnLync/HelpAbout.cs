/*
 * Fills in the About window's version line after its XAML loads, closes the window from the OK
 * handler, opens clicked links through the shell, and focuses button1 once loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using System.Diagnostics;
using System.Reflection;

namespace HIDnLync
{
    /// <summary>
    /// Interaction logic for HelpAbout.xaml
    /// </summary>
    public partial class HelpAbout : Window
    {
            
        public HelpAbout()
        {
            InitializeComponent();
            // GetCallingAssembly gives the assembly of the code that constructed this window, so
            // that assembly's version is shown.
            string version = Assembly.GetCallingAssembly().GetName().Version.ToString();
            textBlock1.Inlines.Add(new Run("Version " + version));
        }

        private void HelpAboutOK(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The link's URI is passed to the shell to open with its default handler.
            Process.Start(e.Uri.ToString());
        }

        private void HelpAboutDlgBox_Loaded(object sender, RoutedEventArgs e)
        {
            button1.Focus(); 
        }
    }
}
