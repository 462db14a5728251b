/*
 * Lets the user edit the display and voucher options and saves them. Window_Loaded first fills the
 * controls from the App values. OK then writes the two check boxes and two offsets into
 * Properties.Settings.Default, saves, and closes. Cancel closes without writing anything.
 */
namespace EggLottery
{
    /// <summary>
    /// 参数设置
    /// </summary>
    public partial class frmOptions : System.Windows.Window
    {
        public frmOptions()
        {
            this.InitializeComponent();
        }

        private void cmdOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // 设置右键菜单状态
            bool? EnableContextMenu = this.chkRightButtonMenu.IsChecked;
            // IsChecked is a nullable bool, so a null (indeterminate) box is stored as "false",
            // the same as an unchecked one.
            if (EnableContextMenu != null &&(bool)EnableContextMenu==true)
            {
                // The flag is stored as the text "true" or "false", not as a bool, so code that
                // reads the setting must compare or parse the text.
                Properties.Settings.Default.EnableContextMenu = "true";
            }
            else
            {
                Properties.Settings.Default.EnableContextMenu = "false";
            }
            // 设置打印开关状态
            bool? PrintVoucher =this.chkPrintVoucher.IsChecked;
            if (PrintVoucher!=null &&(bool)PrintVoucher==true)
            {
                Properties.Settings.Default.PrintVoucher = "true";
            }
            else
            {
                Properties.Settings.Default.PrintVoucher = "false";
            }
            // 设置凭条X偏移量
            double offx = (double)this.sptVoucherOffsetX.Value;
            Properties.Settings.Default.VoucherOffsetX = offx;
            // 设置凭条Y偏移量
            double offy = (double)this.sptVoucherOffsetY.Value;
            Properties.Settings.Default.VoucherOffsetY = offy;

            // Save writes the new values to storage; without it the changes would last only while
            // the program runs.
            Properties.Settings.Default.Save();
            this.Close();
        }

        private void cmdCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Closes without touching Settings, so any edits made in the controls are dropped.
            this.Close();
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The controls are filled from App's values, not read from Settings here; the offsets
            // are set through EditValue, while OK reads them back through Value.
            this.chkRightButtonMenu.IsChecked = App.EnableContextMenu;
            this.sptVoucherOffsetY.EditValue = App.VoucherOffsetY;
            this.sptVoucherOffsetX.EditValue = App.VoucherOffsetX;
            this.chkPrintVoucher.IsChecked = App.PrintVoucher;
        }
    }

}
