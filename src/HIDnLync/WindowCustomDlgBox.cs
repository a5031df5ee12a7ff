/*
 * Shows a two-line message window with an icon picked from a message-type string; a button handler
 * closes it, and the OK button gets focus once the window loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace HIDnLync
{
    /// <summary>
    /// Interaction logic for CustomDlgBox.xaml
    /// </summary>
    public partial class CustomDlgBox : Window
    {
        public CustomDlgBox(string Line1, string Line2, string MsgType)
        {
          
            // Must run first, because it builds the named controls from markup, so Msg1, Msg2 and
            // the three images exist before they are set.
            InitializeComponent();

            Msg1.Text = Line1;
            Msg2.Text = Line2;

            // Exactly one of the three icons is left visible; the match is case-sensitive, so
            // "error", "warning" or any other unlisted type falls to the warning icon.
            switch (MsgType )
            {

                case "Error":
                    ImageInfo.Visibility = Visibility.Hidden;
                    ImageWarn.Visibility = Visibility.Hidden;
                    ImageError.Visibility = Visibility.Visible;                 
                break;

                case "Info":
                    ImageError.Visibility = Visibility.Hidden;
                    ImageWarn.Visibility = Visibility.Hidden;
                    ImageInfo.Visibility = Visibility.Visible;
                break;

                default:
                    ImageInfo.Visibility = Visibility.Hidden;
                    ImageError.Visibility = Visibility.Hidden;
                    ImageWarn.Visibility = Visibility.Visible;
                break;
            }

         }

        private void BoxOK(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void CustomDlgBox_Loaded(object sender, RoutedEventArgs e)
        {
            OKbutton.Focus();
        }
    }
}
