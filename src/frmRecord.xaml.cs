/*
 * Backs a window that shows lottery draw records for a chosen date range, in a per-prize count
 * grid (gridStat/tvStat) and a per-draw record grid (gridRecord/tvRecord), both filled by
 * cmdQuery_Click through clsRecord queries. Window_Loaded seeds the date range from the first and
 * last stored records and runs the query once. Deleting one or all records, and vacuuming the
 * database after a full delete, is gated behind a confirmation box and a password dialog checked
 * against App.Password. Printing a voucher maps the focused record's PrizeID to a 1-based entry in
 * MainWindow.PrizeList. The Export button writes both grids to files.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.NavBar;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using System.Data.SQLite;


namespace EggLottery
{
    /// <summary>
    /// Interaction logic for frmRecord.xaml
    /// </summary>
    public partial class frmRecord : Window
    {
        /// <summary>
        /// Static, so each of these command objects is shared by every instance of this window.
        /// </summary>
        public static RoutedCommand DeleteRecordCmd = new RoutedCommand();
        public static RoutedCommand PrintVoucherCmd = new RoutedCommand();


        public frmRecord()
        {
            InitializeComponent();
        }

        private void DeleteRecordCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A negative focused row handle means no data row is focused, so there is nothing to
            // delete.
            e.CanExecute = (tvRecord.FocusedRowHandle >= 0);
        }
      
        private void PrintVoucherCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            
            if (tvRecord.FocusedRowHandle >= 0)
            {
                int PrizeId=0;

                // The cell value is turned into a string and parsed, so the PrizeID column must
                // hold an integer.
                PrizeId = Int32.Parse(gridRecord.GetCellValue(tvRecord.FocusedRowHandle, "PrizeID").ToString());

                //check that this prize has a voucher assignedd
                //if not then cannot print voucher

                if (PrizeId > MainWindow.PrizeList.Count)
                {
                    // PrizeID is treated as a 1-based position in MainWindow.PrizeList, so an ID
                    // past the end has no prize entry to check. For example, ID 3 with a Count of
                    // 2 lands here.
                    e.CanExecute = false;
                    return;
                }
                         
                // A voucher can be printed only when the prize has a positive VoucherID. For
                // example, PrizeID 2 reads PrizeList[1].VoucherID.
                e.CanExecute = (MainWindow.PrizeList[PrizeId - 1].VoucherID > 0);
            }
            else
            {
                e.CanExecute = false;
                return;
            }
        }
        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void cmdQuery_Click(object sender, RoutedEventArgs e)
        {
            // The same clsRecord object runs both queries in turn. Each reader in DR is loaded
            // into a table and closed before the next query starts.
            clsRecord objRecord = new clsRecord();
            //get the records and display

            objRecord.GetPrizeCount((DateTime)dtStartTime.EditValue, (DateTime)dtEndTime.EditValue);

            System.Data.DataTable tableStat = new System.Data.DataTable();
            tableStat.Load(objRecord.DR);
            // The renames give the grid field names the grids read. Each source column must exist
            // in the result, or the indexer returns null and the rename fails.
            tableStat.Columns["prizeID"].ColumnName = "PrizeID";
            tableStat.Columns["prizeName"].ColumnName = "PrizeName";
            tableStat.Columns["Total"].ColumnName = "PrizeCount";
            gridStat.ItemsSource = tableStat.DefaultView;
            objRecord.CloseDataReader();
            
            objRecord.GetRecords((DateTime)dtStartTime.EditValue, (DateTime)dtEndTime.EditValue);
            
            System.Data.DataTable tableRecord = new System.Data.DataTable();
            tableRecord.Load(objRecord.DR);
            tableRecord.Columns["recordID"].ColumnName = "RecordID";
            tableRecord.Columns["prizeID"].ColumnName = "PrizeID";
            tableRecord.Columns["prizeName"].ColumnName = "PrizeName";
            tableRecord.Columns["lotteryTime"].ColumnName = "LotteryTime";
            gridRecord.ItemsSource = tableRecord.DefaultView;
            objRecord.CloseDataReader();
                    
            // Export stays disabled while the record grid shows no rows.
            if (gridRecord.VisibleRowCount > 0)
            {
                cmdExport.IsEnabled = true;
               
            }
            else
            {
                cmdExport.IsEnabled = false;                
            }


            // The Delete button follows whether a record row ended up focused after the rebind.
            if (tvRecord.FocusedRowHandle >= 0)
            {
                cmdDelete.IsEnabled = true;
            }
            else 
            {
                cmdDelete.IsEnabled = false;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            clsRecord objRecord = new clsRecord();

            // The range starts at the earliest stored draw time, or at today's midnight when there
            // are no records.
            objRecord.GetFirstRecord();

            if (objRecord.Read())
            {
                dtStartTime.EditValue = objRecord.LotteryTime;
            }
            else
            {
                dtStartTime.EditValue = DateTime.Today;
            }

            // The range ends at the latest draw time, or at the current time when the table is
            // empty.
            objRecord.GetLastRecord();

            if (objRecord.Read())
            {
                dtEndTime.EditValue = objRecord.LotteryTime;
            }
            else
            {
                dtEndTime.EditValue = DateTime.Now;
            }

            // The handler never reads its sender or event args, so null is passed for both.
            cmdQuery_Click(null, null);

            // Both buttons start hidden, the same state tabMain_SelectionChanged sets for tab
            // index 0.
            cmdDelete.Visibility = System.Windows.Visibility.Hidden;

            cmdPrintVoucher.Visibility = System.Windows.Visibility.Hidden;
        }

      

        private void cmdDeleteAll_Click(object sender, RoutedEventArgs e)
        {
            // Answering No stops here, before the password dialog is shown.
            if (MessageBox.Show("此功能将删除系统中所有开奖记录，是否确认？", App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return;
            }

            frmPassword objPassword = new frmPassword();

            objPassword.Owner = this;

            bool? passwordResult = null;

            passwordResult = objPassword.ShowDialog();

            // Closing or cancelling the password dialog gives false or null, and both abort.
            if (passwordResult != true)
            {
                return;
            }

            // The dialog stores what was typed in App.PasswordEntered. That value is compared with
            // the saved App.Password.
            if (App.PasswordEntered != App.Password)
            {
                MessageBox.Show("密码错误", App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            clsRecord objRecord = new clsRecord();

            // After the records are deleted, clsAdvancedPrize.ResetStatus is called and the grids
            // are re-queried so they show the empty table.
            objRecord.DeleteAll();

            clsAdvancedPrize obj = new clsAdvancedPrize();

            obj.ResetStatus();

            cmdQuery_Click(null, null);

            // The vacuum needs an open project connection. Without one, the records are still
            // deleted but the file is not compacted.
            if (App.ConnectionProject == null || App.ConnectionProject.State != System.Data.ConnectionState.Open)
            {
                return;
            }

            using (SQLiteCommand cmd = App.ConnectionProject.CreateCommand())
            {
                cmd.CommandText = "PRAGMA auto_vacuum=1";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "VACUUM";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Shows two save dialogs in turn: the first exports the per-prize stats view, the second
        /// the record view. Cancelling either one ends the export.
        /// </summary>
        private void cmdExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog objSave = new SaveFileDialog();

            objSave.AddExtension = true;
            objSave.DefaultExt = ".xls";
            objSave.ValidateNames = true;
            objSave.OverwritePrompt = true;

            objSave.FileName = "开奖记录";

            objSave.Title = "导出开奖记录";
            objSave.Filter = "excel文档|*.xls|文本文件|*.txt|网页文件|*.htm";

            bool? dialogResult = objSave.ShowDialog();

            if (dialogResult == false)
            {
                return;
            }

            //get extension
            string extension = Path.GetExtension(objSave.FileName);


            // The format is chosen by the chosen file's extension, matched in lower case. An
            // unmatched extension writes no stats file but still goes on to the second dialog.
            switch (extension.ToLower())
            { 
                case ".xls":
                    tvStat.ExportToXls(objSave.FileName);
                    break;
                case ".txt":
                    tvStat.ExportToText(objSave.FileName);
                    break;

                case ".htm":
                    tvStat.ExportToHtml(objSave.FileName);
                    break;

            }

            // The same dialog object is set up again and reused for the record export.
            objSave.AddExtension = true;
            objSave.DefaultExt = ".xls";
            objSave.ValidateNames = true;
            objSave.OverwritePrompt = true;

            objSave.FileName = "开奖记录";

            objSave.Title = "导出开奖记录";
            objSave.Filter = "excel文档|*.xls|文本文件|*.txt|网页文件|*.htm";

            dialogResult = objSave.ShowDialog();

            if (dialogResult == false)
            {
                return;
            }

            extension = Path.GetExtension(objSave.FileName);

            switch (extension.ToLower())
            { 
                case ".xls":
                    tvRecord.ExportToXls(objSave.FileName);
                    break;
                case ".txt":
                    tvRecord.ExportToText(objSave.FileName);
                    break;

                case ".htm":
                    tvRecord.ExportToHtml(objSave.FileName);
                    break;

                // An unmatched extension here returns before the success message is shown.
                default:
                    return;
            }

            MessageBox.Show("报表成功输出到\n" + objSave.FileName, App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        private void cmdSetPassword_Click(object sender, RoutedEventArgs e)
        {
            frmSetPassword objSetPassword = new frmSetPassword();
            objSetPassword.Owner = this;
            objSetPassword.ShowDialog();
        }

        private void cmdDelete_Click(object sender, RoutedEventArgs e)
        {
            int iRow;
            
            iRow = tvRecord.FocusedRowHandle;

            // A negative handle means no record is focused, so nothing is deleted.
            if (iRow < 0)
            {
                MessageBox.Show("数据库没有连接", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            if (MessageBox.Show("是否确认删除该开奖记录", App.Title, MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.No)
            {
                return;
            }

            frmPassword objPassword = new frmPassword();

            objPassword.Owner = this;

            bool? passwordResult = null;

            passwordResult = objPassword.ShowDialog();

            if (passwordResult != true)
            {
                return;
            }

            // The same confirm-then-password gate as the delete-all path guards single deletes.
            if (App.PasswordEntered != App.Password)
            {
                MessageBox.Show("密码错误", App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            int intRecordID;

            // The record ID comes from the focused row's RecordID cell. That cell is a renamed
            // column from cmdQuery_Click.
            intRecordID = Int32.Parse(gridRecord.GetCellValue(iRow, "RecordID").ToString());

            clsRecord objRecord = new clsRecord();

            objRecord.Delete(intRecordID);

            // The grids are re-queried so the deleted row disappears and the button states are
            // recomputed.
            cmdQuery_Click(null, null);
        }

        private void tabMain_SelectionChanged(object sender, TabControlSelectionChangedEventArgs e)
        {
            // cmdDelete is null if this runs before InitializeComponent has assigned the named
            // elements, so the handler bails out early.
            if (cmdDelete == null)
            {
                return;
            }

            // Tab index 0 hides the record-only Delete and Print Voucher buttons. Any other tab
            // shows them.
            switch (tabMain.SelectedIndex)
            {
                case 0:
                    cmdDelete.Visibility = System.Windows.Visibility.Hidden;
                    cmdPrintVoucher.Visibility = System.Windows.Visibility.Hidden;
                    break;
                default:
                    cmdDelete.Visibility = System.Windows.Visibility.Visible;
                    cmdPrintVoucher.Visibility = System.Windows.Visibility.Visible;
                    break;
            }
        }

        private void dtStartTime_Validate(object sender, ValidationEventArgs e)
        {
            // An empty date fails validation.
            if (e.Value == null)
            {
                e.IsValid = false;
                e.ErrorContent = "日期不能为空";
                return;
            }
            DateTime tryTime = DateTime.Now;
            string dateString = e.Value.ToString();

            // A value that does not parse as a date fails with the same message as an empty one.
            // The tryTime value set beforehand is overwritten by TryParse and otherwise unused.
            if (!DateTime.TryParse(dateString, out tryTime))
            {
                e.IsValid = false;
                e.ErrorContent = "日期不能为空";
                return;
            }
        }

        private void cmdPrintVoucher_Click(object sender, RoutedEventArgs e)
        {
            int PrizeId;
            int RecordID;

            // Both IDs come from the focused row. The row and the prize-to-voucher lookup are the
            // ones PrintVoucherCanExecute checked.
            RecordID = Int32.Parse(gridRecord.GetCellValue(tvRecord.FocusedRowHandle, "RecordID").ToString());
            PrizeId = Int32.Parse(gridRecord.GetCellValue(tvRecord.FocusedRowHandle, "PrizeID").ToString());

            PrintDialog objPrintDialog = new PrintDialog();

            // A PrintDialog with no PrintQueue has no printer to send to, so printing stops with a
            // message.
            if (objPrintDialog.PrintQueue == null)
            {
                MessageBox.Show("没有找到打印机,请联系卖家", App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            try
            {
                // PrizeId - 1 converts the 1-based prize ID to its index in PrizeList. For
                // example, PrizeID 1 prints PrizeList[0]'s voucher for this record.
                App.DoPrintVoucher(MainWindow.PrizeList[PrizeId - 1].VoucherID, RecordID);
            }
            catch (Exception ex)
            {
                // Any exception thrown while printing is shown to the user instead of escaping the
                // click handler.
                MessageBox.Show(ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        private void tvStat_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Marking the event handled suppresses the grid's own context menu on the stats view.
            e.Handled = true;
        }
    }
}
