/*
 * Handles the Help and Prize menu commands of the main window: license activation, the purchase
 * and help links, and editing of the prize grid bound to PrizeList. Activation opens a dialog for
 * the current license type, reloads the license through Shareware, checks it against this
 * machine's hardware ID and exits the application on success. The prize commands add, delete, copy
 * or swap entries in PrizeList and then refresh gridPrize. After any change to the order,
 * DoReOrderPrize renumbers PrizeID to match list positions, and every edit sets mblnDataChanged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;
using System.Diagnostics;
using System.Reflection;

using DevExpress.Xpf.Grid;

namespace EggLottery
{
    public partial class MainWindow : Window
    {
        #region Licensing module ...
        /// <summary>
        /// Two separate checks pick the flow: Shareware licenses use frmActivate and hire licenses
        /// use frmActivateHR. GetLicenseType is queried again for the second check.
        /// </summary>
        private void bHelpActivate_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            if (Shareware.GetLicenseType() == License_Type.Shareware)
            {
                frmActivate dlgA = new frmActivate();
                dlgA.Owner = this;
                Boolean? resultA = dlgA.ShowDialog();

                // A cancelled or closed dialog returns false or null, so nothing further happens.
                if (resultA == true)
                {
                    // When App.OfflineActivation is set, no new license is loaded; the user is
                    // told it is already registered and the application exits.
                    if (App.OfflineActivation == true)
                    {
                        MessageBox.Show("You already registered this application.<br/>This software was offline registered based on a previously generated Hardware ID.", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        bFileExit_ItemClick(null, null);
                    }
                    else
                    {
                        // The checks below read App.LicenseProductID, App.LicenseHardwareID and
                        // App.ActivationCode after this load.
                        Shareware.LoadLicense();

                        if (App.LicenseProductID == "26928") App.Registered = true;
                        else App.Registered = false;

                        if (App.LicenseHardwareID == Shareware.GetHardwareID(true, true, false, false)) App.Registered = true;
                        else App.Registered = false;

                        // A code shorter than 16 characters is rejected whatever value
                        // App.Registered got above.
                        if (App.ActivationCode.Length < 16)
                        {
                            MessageBox.Show("Invalid Activation Code.", App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }

                        // On success the Activate item is hidden and the application exits, so the
                        // new license takes effect on restart.
                        if (App.Registered == true)
                        {
                            bHelpActivate.IsVisible = false;
                            MessageBox.Show("Activation completed. Please restart the application.", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            bFileExit_ItemClick(null, null);
                        }
                        else
                        {
                            MessageBox.Show("Invalid Activation Code.", App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                    }
                }
            }

            if ((Shareware.GetLicenseType() == License_Type.Hire) || (Shareware.GetLicenseType() == License_Type.HireSpecial))
            {
                frmActivateHR dlg = new frmActivateHR();
                dlg.Owner = this;
                Boolean? result = dlg.ShowDialog();
                // Anything other than an OK result from the hire dialog stops here.
                if (result != true) return;

                Shareware.LoadHireLicense();
                int intCounter = Shareware.GetLicenseCounter();
                int intLevel = Shareware.GetLicenseLevel();

                // This guard keeps Substring(26, 1) below in range, since that call needs at least
                // 27 characters; a 29-character license is still rejected here.
                if (App.ActivationLicense.Length < 30)
                {
                    MessageBox.Show("You already registered this application.<br/>Got license hardware ID error.", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                // All three must hold: the flag character at index 26 is "1", the stored hardware
                // ID matches this machine, and the counter is at least the level.
                if ((App.ActivationLicense.Substring(26, 1) == "1") && (App.LicenseHardwareID == Shareware.GetHardwareID(true, true, false, false)) && (intCounter >= intLevel))
                {
                    MessageBox.Show("Activation completed. Please restart the application.", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    bFileExit_ItemClick(null, null);
                    return;
                }

                // Any failed condition above ends here with the same hardware ID message.
                MessageBox.Show("You already registered this application.<br/>Got license hardware ID error.", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void bHelpPurchase_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // UseShellExecute lets the default browser open the URL.
            Process.Start(new ProcessStartInfo("http://www.vendor.example/purchase/?strProdId=26928") { UseShellExecute = true });
        }

        private void bHelpContents_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            string strUri = "";

            // The folder is taken from the assembly's CodeBase URI, and the product query string
            // is appended to it.
            strUri = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);

            strUri = string.Concat(strUri, "/?strProdId=26928");

            // A failure to launch is ignored, so the menu item simply does nothing.
            try
            {
                Process.Start(new ProcessStartInfo(strUri) { UseShellExecute = true });
            }
            catch
            {
            }
        }
        #endregion

        #region Prize Listing ...
        /// <summary>
        /// New prizes go to the end with PrizeID = Count + 1, so five existing prizes give the new
        /// one ID 6 and no renumbering is needed.
        /// </summary>
        private void bPrizeAdd_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            BitmapImage Image = null;

            if (PrizeList.Count != 100)
            {
                // Each new prize starts with the built-in Prize.png picture and no sound or
                // voucher.
                Image = new BitmapImage(new Uri("pack://application:,,,/Resources/Prize.png"));
                PrizeList.Add(new PrizeData { PrizeID = (PrizeList.Count + 1), PrizeName = "New Prize", PrizeRatio = 100d, PresentTime = DateTime.Now, Quota = false, Picture = Image, SoundType = 0, SoundFileTitle = "", SoundFile = "", SoundIndex = 0, VoucherID = 0, VoucherSelectedIndex = 0 });
                mblnDataChanged = true;
            }
            else MessageBox.Show("Maximum 100 prizes is allowed.", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        private void bPrizeDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Deletion is refused when exactly two prizes remain.
            if (PrizeList.Count == 2)
            {
                MessageBox.Show("At least 2 prizes are required.", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            // A negative handle means no data row has focus.
            if (tvPrize.FocusedRowHandle < 0)
            {
                MessageBox.Show("No row in-focus.", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            if (MessageBox.Show("Sure to delete the selected prize?", App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Deleting leaves a gap in the IDs; DoReOrderPrize closes it, so deleting ID 2
                // from 1, 2, 3, 4 leaves 1, 2, 3.
                tvPrize.DeleteRow(tvPrize.FocusedRowHandle);

                DoReOrderPrize();

                gridPrize.RefreshData();
                // The current column is moved to PrizeName between two grid refreshes.
                tvPrize.DataControl.CurrentColumn = gridPrize.Columns["PrizeName"];
                gridPrize.RefreshData();

                mblnDataChanged = true;
            }
        }

        /// <summary>
        /// The focused prize is appended as a new entry with the next ID. Picture is a reference,
        /// so the copy shares the same BitmapImage object.
        /// </summary>
        private void bPrizeCopy_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            PrizeList.Add(new PrizeData
            {
                PrizeID = PrizeList.Count + 1,
                PrizeName = PrizeList[tvPrize.FocusedRowHandle].PrizeName,
                PrizeRatio = PrizeList[tvPrize.FocusedRowHandle].PrizeRatio,
                PresentTime = PrizeList[tvPrize.FocusedRowHandle].PresentTime,
                Quota = PrizeList[tvPrize.FocusedRowHandle].Quota,
                Picture = PrizeList[tvPrize.FocusedRowHandle].Picture,
                SoundFile = PrizeList[tvPrize.FocusedRowHandle].SoundFile,
                SoundFileTitle = PrizeList[tvPrize.FocusedRowHandle].SoundFileTitle,
                SoundIndex = PrizeList[tvPrize.FocusedRowHandle].SoundIndex,
                SoundType = PrizeList[tvPrize.FocusedRowHandle].SoundType,
                VoucherID = PrizeList[tvPrize.FocusedRowHandle].VoucherID,
                VoucherSelectedIndex = PrizeList[tvPrize.FocusedRowHandle].VoucherSelectedIndex
            });

            gridPrize.RefreshData();

            mblnDataChanged = true;
        }

        /// <summary>
        /// Swaps the focused prize with the one above it, then renumbers. With focus on index 3,
        /// rows 2 and 3 trade places.
        /// </summary>
        private void bPrizeUp_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            int i = tvPrize.FocusedRowHandle;
            PrizeData tmpRow;
            if (i < 0)
            {
                MessageBox.Show("No row in-focus.", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (i == 0)
            {
                MessageBox.Show("Already at top most.", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            tvPrize.DataControl.CurrentColumn = gridPrize.Columns["PrizeName"];

            tmpRow = PrizeList[i - 1];
            // mblnLoading is held true only while the two list slots are reassigned and
            // mintFocusedRowPrize is set.
            mblnLoading = true;
            PrizeList[i - 1] = PrizeList[i];
            PrizeList[i] = tmpRow;

            // Records the index the moved row now occupies.
            mintFocusedRowPrize = i - 1;
            mblnLoading = false;

            // After the swap the IDs read, for example, 1, 3, 2; renumbering restores 1, 2, 3 in
            // the new order.
            DoReOrderPrize();

            gridPrize.RefreshData();

            mblnDataChanged = true;
        }

        /// <summary>
        /// Mirrors bPrizeUp_ItemClick, swapping with the next row instead. The last row is refused
        /// because index Count is out of range.
        /// </summary>
        private void bPrizeDown_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            int i = tvPrize.FocusedRowHandle;
            PrizeData tmpRow;
            if (i < 0)
            {
                MessageBox.Show("No row in-focus.", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (i == (PrizeList.Count - 1))
            {
                MessageBox.Show("Already at bottom.", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            tvPrize.DataControl.CurrentColumn = gridPrize.Columns["PrizeName"];

            tmpRow = PrizeList[i + 1];
            mblnLoading = true;
            PrizeList[i + 1] = PrizeList[i];
            PrizeList[i] = tmpRow;

            mintFocusedRowPrize = i + 1;
            mblnLoading = false;

            DoReOrderPrize();

            gridPrize.RefreshData();

            mblnDataChanged = true;
        }

        /// <summary>
        /// Sets each PrizeID to its one-based list position. Delete and the move commands call it
        /// because they change positions; add and copy append with Count + 1 and do not need it.
        /// </summary>
        private void DoReOrderPrize()
        {
            for (int i = 0; i < PrizeList.Count; i++)
            {
                PrizeList[i].PrizeID = i + 1;
            }
        }

        /// <summary>
        /// Unlike bHelpContents_ItemClick, this opens the help through WinForms Help.ShowHelp with
        /// the keyword "strDocId=14", and no exception is caught.
        /// </summary>
        private void bPrizeHelp_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            string strUri = "";

            strUri = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);

            strUri = string.Concat(strUri, "/?strProdId=26928");
            System.Windows.Forms.Help.ShowHelp(null, strUri, "strDocId=14");
        }
        #endregion
    }
}
