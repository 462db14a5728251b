/*
 * Prompts for a password and hands it to the caller through the shared App.PasswordEntered field,
 * cleared on each load so it stays empty unless OK is pressed; the OK or Cancel choice comes back
 * through DialogResult.
 */
using System.Windows;
using System.Windows.Controls;

namespace EggLottery
{
    /// <summary>
    /// Interaction logic for frmPassword.xaml
    /// </summary>
    public partial class frmPassword : Window
    {
        public frmPassword()
        {
            InitializeComponent();
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            // Stored before DialogResult is set, so the value is in place when the caller resumes
            // after the dialog closes.
            App.PasswordEntered = txtPassword.Text;
            this.DialogResult = true;
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Clears any value left by an earlier prompt.
            App.PasswordEntered = "";
            txtPassword.Focus();
        }
    }
}
