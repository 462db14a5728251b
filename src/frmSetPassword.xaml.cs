using System.Windows;
using System.Windows.Controls;

namespace EggLottery
{
    /// <summary>
    /// Interaction logic for frmSetPassword.xaml
    /// </summary>
    public partial class frmSetPassword : Window
    {
        public frmSetPassword()
        {
            this.InitializeComponent();
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            MainWindow lMainWindow;

            // The old password must exactly match App.Password, case included; on a mismatch the
            // dialog stays open so the user can retry.
            if (txtOldPassword.Text != App.Password)
            {
                MessageBox.Show("Old password is not correct, please re-enter", App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // Nothing is changed unless both checks pass.
            if (txtNewPassword.Text != txtNewPasswordConfirm.Text)
            {
                MessageBox.Show("New passwords do not match, please re-enter", App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // The dialog must be shown with a MainWindow as its Owner, or this cast fails.
            lMainWindow = (MainWindow)this.Owner;
            App.Password = txtNewPassword.Text;
            // Flags the owner's data as changed, because the password was just replaced.
            lMainWindow.mblnDataChanged = true;

            this.Close();
        }
    }
}
