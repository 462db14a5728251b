/*
 * Manages voucher templates in one window: a navigation list of saved vouchers, three docked
 * editor panels for the selected voucher, a preview image and horizontal and vertical ruler
 * images. On load the list is filled from clsVoucher. Selecting an item first offers to save
 * pending edits, then rebuilds the General, Text and Picture panels in that order, because later
 * handlers reach them by index 0, 1 and 2. Edits in any panel redraw the preview and set a dirty
 * flag that save, discard and delete clear. New, Copy and Delete change both the stored records
 * and the list, and Print draws the preview's layers shifted by the App print offsets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Grid;
using DevExpress.Data;
using System.Printing;

namespace EggLottery
{
    public partial class frmVouchers : Window
    {
        public static RoutedCommand AddCmd = new RoutedCommand();
        public static RoutedCommand SaveCmd = new RoutedCommand();
        public static RoutedCommand DeleteCmd = new RoutedCommand();
        public static RoutedCommand CopyCmd = new RoutedCommand();
        public static RoutedCommand PrintCmd = new RoutedCommand();

        /// <summary>
        /// ID of the voucher whose panels are loaded, set when a list item is selected; the change
        /// handlers and the save handler use it instead of re-reading the selection.
        /// </summary>
        int mintVoucherID;
        /// <summary>
        /// Dirty flag set by the three DataChanged handlers and cleared by save, by declining the
        /// save prompt, and by delete; it gates SaveCanExecute and DoQuerySave.
        /// </summary>
        bool mblnDataChanged;

        public frmVouchers()
        {
            InitializeComponent();
        }

        public void AddCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding is allowed only while the list holds fewer than 100 items, so at most 100
            // entries can be reached by adding.
            e.CanExecute = (navGroupVoucher.Items.Count < 100);
        }

        public void DeleteCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A selection is required because the delete handler reads the selected item's Tag
            // without a null check.
            e.CanExecute = (navGroupVoucher.SelectedItemIndex >= 0);
        }

        public void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = mblnDataChanged;
        }

        public void CopyCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copy needs both a selection, whose Tag it reads, and room under the same 100-item
            // limit as Add.
            e.CanExecute = (navGroupVoucher.SelectedItemIndex >= 0 && navGroupVoucher.Items.Count < 100);
        }

        public void PrintCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (navGroupVoucher.SelectedItemIndex >= 0);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The rulers and the list load synchronously on the UI thread, so a wait cursor is
            // shown until all three steps return.
            Mouse.OverrideCursor = Cursors.Wait;
            DoDrawChiHorizontal();
            DoDrawChiVertical();
            DoGetVouchers();
            Mouse.OverrideCursor = null;
        }

        private void bVoucherClose_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Draws the horizontal ruler into imgChiH as a frozen DrawingImage. The loop walks whole
        /// units from 0 to ten times the image's starting width. Every 10th unit gets a long tick
        /// (y 3 to 20) plus a number label, every other 5th unit a short tick (y 14 to 20), and the
        /// rest get nothing. Unit positions are divided by App.MMperPixel to get drawing
        /// coordinates, and the image is then resized to the same scaled length.
        /// </summary>
        private void DoDrawChiHorizontal()
        {
            double dcY;
            double dcY1;
            double dcY2;
            double dcWidth;

            Pen pnChi0 = new Pen(Brushes.Black, 1);
            DrawingVisual dvChi = new DrawingVisual();
            DrawingImage diChi;
            DrawingContext dc;

            dcY = 3;
            dcY1 = 14;
            dcY2 = 20;
            // The ruler length is ten times the image's current width, so this must run only once
            // per load; a second call would multiply the already resized width again.
            dcWidth = imgChiH.Width * 10;

            dc = dvChi.RenderOpen();
            try
            {
                // White backing over the whole strip, so the ruler does not show whatever lies
                // behind the image.
                dc.DrawRectangle(Brushes.White, new Pen(Brushes.White, 1), new Rect(new Point(0, 0), new Point(dcWidth, dcY2)));

                for (double dcX = 0; dcX < dcWidth; dcX++)
                {
                    // The multiple-of-10 test comes first and ends with continue, so a unit such
                    // as 20, which is also a multiple of 5, gets only the long tick and its label.
                    // For dcX = 15 the first test fails and the second draws a short tick.
                    if (dcX % 10 == 0)
                    {
                        dc.DrawLine(pnChi0, new Point((dcX / App.MMperPixel), dcY), new Point((dcX / App.MMperPixel), dcY2));

                        // Label culture and typeface names come from the string table, and the
                        // size is fixed at 9.
                        FormattedText txt = new FormattedText(dcX.ToString(), CultureInfo.GetCultureInfo(ResourceHost.StringTable.GetString(26170)), FlowDirection.LeftToRight, new Typeface(ResourceHost.StringTable.GetString(28724)), 9, Brushes.Black);

                        // The label starts one unit right of its tick so the text does not sit on
                        // the line; for dcX = 10 the tick is at 10 / MMperPixel and the text at 11
                        // / MMperPixel.
                        dc.DrawText(txt, new Point(((dcX + 1) / App.MMperPixel), dcY));
                        continue;
                    }
                    if (dcX % 5 == 0)
                    {
                        dc.DrawLine(pnChi0, new Point((dcX / App.MMperPixel), dcY1), new Point((dcX / App.MMperPixel), dcY2));
                        continue;
                    }
                }
            }
            finally
            {
                ((IDisposable)dc).Dispose();
            }
            // Freezing makes the drawing read-only before it is wrapped in a DrawingImage and
            // assigned as the image source.
            dvChi.Drawing.Freeze();

            diChi = new DrawingImage(dvChi.Drawing);
            imgChiH.Source = diChi;
            // The new width matches the drawn length in drawing units, so the image shows the
            // ruler at 1:1 instead of stretching it to the original width.
            imgChiH.Width = dcWidth / App.MMperPixel;

        }

        /// <summary>
        /// Same ruler as DoDrawChiHorizontal with the axes swapped: ticks run across x 3 to 20
        /// (short ones from 14), positions go down the image height, and labels are stacked one
        /// character per step through DoVerticalText.
        /// </summary>
        private void DoDrawChiVertical()
        {
            double dcX;
            double dcX1;
            double dcX2;
            double dcHeight;

            Pen pnChi0 = new Pen(Brushes.Black, 1);
            DrawingVisual dvChi = new DrawingVisual();
            DrawingImage diChi;
            DrawingContext dc;

            dcX = 3;
            dcX1 = 14;
            dcX2 = 20;
            // As with the horizontal ruler, the height is multiplied by 10 and reassigned at the
            // end, so this must run only once.
            dcHeight = imgChiV.Height * 10;

            dc = dvChi.RenderOpen();
            try
            {
                dc.DrawRectangle(Brushes.White, new Pen(Brushes.White, 1), new Rect(new Point(0, 0), new Point(dcX2, dcHeight)));

                for (double dcY = 0; dcY < dcHeight; dcY++)
                {
                    if (dcY % 10 == 0)
                    {
                        dc.DrawLine(pnChi0, new Point(dcX, (dcY / App.MMperPixel)), new Point(dcX2, (dcY / App.MMperPixel)));

                        FormattedText txt = new FormattedText(DoVerticalText(dcY.ToString()), CultureInfo.GetCultureInfo(ResourceHost.StringTable.GetString(26170)), FlowDirection.LeftToRight, new Typeface(ResourceHost.StringTable.GetString(28724)), 9, Brushes.Black);

                        // The label is placed one unit below its tick and starts at the long
                        // tick's left edge, x = 3.
                        dc.DrawText(txt, new Point(dcX, ((dcY + 1) / App.MMperPixel)));
                        continue;
                    }
                    if (dcY % 5 == 0)
                    {
                        dc.DrawLine(pnChi0, new Point(dcX1, (dcY / App.MMperPixel)), new Point(dcX2, (dcY / App.MMperPixel)));
                        continue;
                    }
                }
            }
            finally
            {
                ((IDisposable)dc).Dispose();
            }
            dvChi.Drawing.Freeze();

            diChi = new DrawingImage(dvChi.Drawing);
            imgChiV.Source = diChi;
            imgChiV.Height = dcHeight / App.MMperPixel;

        }

        /// <summary>
        /// Returns the input with the string-table separator appended after every character, so
        /// "20" becomes "2", separator, "0", separator; an empty input returns an empty string.
        /// </summary>
        private string DoVerticalText(string txtSrc)

        {
            string txtVertical;
            txtVertical = string.Empty;
            for (int lngI = 0; lngI < txtSrc.Length; lngI++)
            {
                txtVertical = txtVertical + txtSrc.Substring(lngI, 1) + ResourceHost.StringTable.GetString(26242);
            }
            return txtVertical;
        }

        /// <summary>
        /// Appends one list item per stored voucher, in the order the reader returns them, and then
        /// closes the reader. It does not clear the list first.
        /// </summary>
        private void DoGetVouchers()
        {
            clsVoucher vouchers = new clsVoucher();
            DevExpress.Xpf.NavBar.NavBarItem navItem;

            vouchers.GetVouchers();
            while (vouchers.Read())
            {
                navItem = new DevExpress.Xpf.NavBar.NavBarItem();
                navItem.Content = vouchers.VoucherName;
                // The selection, delete and copy handlers unbox Tag with (int), so Tag must hold a
                // boxed int.
                navItem.Tag = vouchers.VoucherID;
                // add icon image to navitem
                navItem.ImageSource = new BitmapImage(new Uri(ResourceHost.StringTable.GetString(28738), UriKind.Relative));
                navGroupVoucher.Items.Add(navItem);
            }
            vouchers.CloseDataReader();
        }

        /// <summary>
        /// Creates a voucher with ID one greater than the current maximum, a default name from the
        /// string table and a size of 86 by 54. It saves the record and appends the new list item
        /// without selecting it.
        /// </summary>
        private void bVoucherNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            int intBuffer;
            DevExpress.Xpf.NavBar.NavBarItem navItemBuffer;

            intBuffer = 0;
            // Insert new record
            clsVoucher clsVoucherBuffer = new clsVoucher();

            // The max-ID query opens a reader that is closed right away, before Save uses the same
            // object.
            intBuffer = clsVoucherBuffer.GetMaxVoucherID(); clsVoucherBuffer.CloseDataReader();
            intBuffer++;
            // NewRecord marks this object for insertion by Save rather than update.
            clsVoucherBuffer.NewRecord = true;
            clsVoucherBuffer.VoucherID = intBuffer;
            clsVoucherBuffer.VoucherName = ResourceHost.StringTable.GetString(28828);
            clsVoucherBuffer.VoucherWidth = 86;
            clsVoucherBuffer.VoucherHeight = 54;
            clsVoucherBuffer.Save();
            //
            navItemBuffer = new DevExpress.Xpf.NavBar.NavBarItem();
            navItemBuffer.Content = ResourceHost.StringTable.GetString(28828);
            navItemBuffer.Tag = intBuffer;
            navItemBuffer.ImageSource = new BitmapImage(new Uri(ResourceHost.StringTable.GetString(28738), UriKind.Relative));
            navGroupVoucher.Items.Add(navItemBuffer);
        }

        /// <summary>
        /// Rebuilds the editor area for the newly selected item. The toolbar is disabled while old
        /// panels are torn down and new ones are loaded, and the preview stays hidden until
        /// DoPreviewVoucher shows it again.
        /// </summary>
        private void NavigationPaneView_ItemSelected(object sender, DevExpress.Xpf.NavBar.NavBarItemSelectedEventArgs e)
        {
            int intBuffer;

            toolBar.IsEnabled = false;
            // Panels are removed from the last index down so that RemoveAt never shifts the
            // indexes still to be visited. Each panel's Content is cleared first to detach its
            // editor control.
            for (intBuffer = dgMain.Items.Count - 1; intBuffer >= 0; intBuffer--)
            {
                ((DevExpress.Xpf.Docking.DocumentPanel)dgMain.Items[intBuffer]).Content = null;
                dgMain.Items.RemoveAt(intBuffer);
            }
            panPreview.Visibility = Visibility.Collapsed;

            // SelectedItem can be null, for example after the last item is deleted; then the
            // editors stay empty and mintVoucherID keeps its old value.
            if (navGroupVoucher.SelectedItem != null)
            {
                mintVoucherID = (int)((DevExpress.Xpf.NavBar.NavBarItem)navGroupVoucher.SelectedItem).Tag;
                DoGetVoucher(mintVoucherID);
            }
            toolBar.IsEnabled = true;
        }

        /// <summary>
        /// Runs before the selection moves, so a save started from here still uses mintVoucherID
        /// and the panels of the voucher being left.
        /// </summary>
        private void NavigationPaneView_ItemSelecting(object sender, DevExpress.Xpf.NavBar.NavBarItemSelectingEventArgs e)
        {
            DoQuerySave();
        }

        /// <summary>
        /// Builds three locked document panels, General at index 0, Text at 1 and Picture at 2, in
        /// the order every other handler indexes them. It fills each with its editor control loaded
        /// for voucherID, sizes the preview canvas from the General editor's width and height, and
        /// draws the first preview.
        /// </summary>
        private void DoGetVoucher(int voucherID)
        {
            DevExpress.Xpf.Docking.DocumentPanel ltGeneral;
            DevExpress.Xpf.Docking.DocumentPanel ltText;
            DevExpress.Xpf.Docking.DocumentPanel ltPicture;
            ucVoucher uVoucher;
            ucVoucherText uVoucherText;
            ucVoucherPicture uVoucherPicture;

            Mouse.OverrideCursor = Cursors.Wait;
            //
            ltGeneral = new DevExpress.Xpf.Docking.DocumentPanel();
            dgMain.Items.Add(ltGeneral);
            ltGeneral.ShowCloseButton = false;
            ltGeneral.Caption = ResourceHost.StringTable.GetString(28840);
            ltGeneral.AllowFloat = false;
            ltGeneral.AllowMove = false;
            ltGeneral.AllowDrag = false;
            ltGeneral.AllowHide = false;
            ltGeneral.AllowContextMenu = false;
            ltGeneral.AllowClose = false;
            ltGeneral.CaptionImage = new BitmapImage(new Uri(ResourceHost.StringTable.GetString(28848)));
            //
            ltText = new DevExpress.Xpf.Docking.DocumentPanel();
            dgMain.Items.Add(ltText);
            ltText.ShowCloseButton = false;
            ltText.Caption = ResourceHost.StringTable.GetString(28982);
            ltText.AllowFloat = false;
            ltText.AllowMove = false;
            ltText.AllowDrag = false;
            ltText.AllowHide = false;
            ltText.AllowContextMenu = false;
            ltText.AllowClose = false;
            ltText.CaptionImage = new BitmapImage(new Uri(ResourceHost.StringTable.GetString(28990)));
            //
            ltPicture = new DevExpress.Xpf.Docking.DocumentPanel();
            dgMain.Items.Add(ltPicture);
            ltPicture.ShowCloseButton = false;
            ltPicture.Caption = ResourceHost.StringTable.GetString(29118);
            ltPicture.AllowFloat = false;
            ltPicture.AllowMove = false;
            ltPicture.AllowDrag = false;
            ltPicture.AllowHide = false;
            ltPicture.AllowContextMenu = false;
            ltPicture.AllowClose = false;
            ltPicture.CaptionImage = new BitmapImage(new Uri(ResourceHost.StringTable.GetString(29126)));
            //
            uVoucher = new ucVoucher();
            ltGeneral.Content = uVoucher;
            uVoucher.DoGetVoucher(voucherID);
            uVoucher.DoGetPrizeID();
            ltGeneral.Caption = uVoucher.txtVoucherName.Text;
            // Stored width and height are divided by App.MMperPixel, the same scaling the rulers
            // use, so the preview lines up with the ruler ticks.
            cvPreview.Width = ((double)uVoucher.sptWidth.Value) / App.MMperPixel;
            cvPreview.Height = ((double)uVoucher.sptHeight.Value) / App.MMperPixel;
            //
            uVoucherText = new ucVoucherText();
            ltText.Content = uVoucherText;
            uVoucherText.DoGetVoucherText(voucherID);
            //
            uVoucherPicture = new ucVoucherPicture();
            ltPicture.Content = uVoucherPicture;
            uVoucherPicture.DoGetVoucherPicture(voucherID);
            //
            DoPreviewVoucher(voucherID);

            // Handlers are attached only after loading, so any DataChanged the editors raise while
            // being filled does not reach this form and does not mark the voucher dirty.
            uVoucher.DataChanged += new RoutedEventHandler(uVoucher_DataChanged);
            uVoucher.PrizeChanged += new RoutedEventHandler(uVoucher_PrizeChanged);

            uVoucherText.DataChanged += new RoutedEventHandler(uVoucherText_DataChanged);
            uVoucherPicture.DataChanged += new RoutedEventHandler(uVoucherPicture_DataChanged);

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// A prize change only redraws the preview; unlike the other change handlers it leaves the
        /// dirty flag untouched.
        /// </summary>
        private void uVoucher_PrizeChanged(object sender, RoutedEventArgs e)
        {
            DoPreviewVoucher(mintVoucherID);
        }

        /// <summary>
        /// The size fields may have changed, so the canvas is resized from the General editor
        /// before the preview is redrawn at the new size.
        /// </summary>
        private void uVoucher_DataChanged(object sender, RoutedEventArgs e)
        {
            ucVoucher uvVoucher;

            // Voucher for ucVoucher
            uvVoucher = (ucVoucher)((DevExpress.Xpf.Docking.DocumentPanel)dgMain.Items[0]).Control;
            //
            cvPreview.Width = ((double)uvVoucher.sptWidth.Value) / App.MMperPixel;
            cvPreview.Height = ((double)uvVoucher.sptHeight.Value) / App.MMperPixel;
            DoPreviewVoucher(mintVoucherID);

            mblnDataChanged = true;
        }

        private void uVoucherText_DataChanged(object sender, RoutedEventArgs e)
        {
            DoPreviewVoucher(mintVoucherID);
            mblnDataChanged = true;
        }

        private void uVoucherPicture_DataChanged(object sender, RoutedEventArgs e)
        {
            DoPreviewVoucher(mintVoucherID);
            mblnDataChanged = true;
        }

        /// <summary>
        /// Composes the preview from three layers in a DrawingGroup: a white rectangle the size of
        /// cvPreview, then the Picture panel's drawing, then the Text panel's drawing, so text
        /// paints over pictures. Both layers are drawn at offset 0,0, and the text layer receives
        /// the General editor's preview prize ID and name. It depends on the panel order set up in
        /// DoGetVoucher.
        /// </summary>
        private void DoPreviewVoucher(int voucherID)
        {
            DrawingVisual dvVoucher;
            DrawingVisual dvPicture;
            DrawingVisual dvText;
            //
            int intPrizeID;
            string strPrizeName;
            ucVoucher uVoucher;
            //
            DrawingGroup dgVoucher;
            DrawingImage diVoucher;
            DrawingContext dc;
            //
            dvVoucher = new DrawingVisual();
            dvText = new DrawingVisual();
            dvPicture = new DrawingVisual();
            //
            dc = dvVoucher.RenderOpen();
            try
            {
                // The background is sized from cvPreview, so the canvas has to be resized before
                // this runs, as uVoucher_DataChanged and DoGetVoucher do.
                dc.DrawRectangle(Brushes.White, new Pen(), new Rect(0, 0, cvPreview.Width, cvPreview.Height));
            }
            finally
            {
                ((IDisposable)dc).Dispose();
            }
            //
            uVoucher = (ucVoucher)((DevExpress.Xpf.Docking.DocumentPanel)dgMain.Items[0]).Control;
            intPrizeID = uVoucher.DoGetPreviewPrizeID();
            strPrizeName = uVoucher.DoGetPreviewPrizeName();
            //
            dvPicture = ((ucVoucherPicture)((DevExpress.Xpf.Docking.DocumentPanel)dgMain.Items[2]).Control).DoDrawPicture(0, 0);
            dvText = ((ucVoucherText)((DevExpress.Xpf.Docking.DocumentPanel)dgMain.Items[1]).Control).DoDrawText(intPrizeID, strPrizeName, 0, 0);
            //
            dgVoucher = new DrawingGroup();
            //
            dvVoucher.Drawing.Freeze();
            dgVoucher.Children.Add(dvVoucher.Drawing);
            // A layer whose visual has no drawing is skipped, because adding a null child to the
            // group would throw.
            if (dvPicture.Drawing != null)
            {
                dvPicture.Drawing.Freeze();
                dgVoucher.Children.Add(dvPicture.Drawing);
            }
            if (dvText.Drawing != null)
            {
                dvText.Drawing.Freeze();
                dgVoucher.Children.Add(dvText.Drawing);
            }
            //
            diVoucher = new DrawingImage(dgVoucher);
            imgPreview.Source = diVoucher;
            //
            panPreview.Visibility = Visibility.Visible;
            // Showing the panel and enabling the scale slider here ties both to a successful
            // preview; the selection handler hides the panel again on the next selection.
            bScaleSlider.IsEnabled = true;
        }

        /// <summary>
        /// Asks whether to save only when the dirty flag is set. Answering No discards the edits by
        /// clearing the flag, so the next prompt will not repeat; Yes runs the save handler. The
        /// window can still close either way, because Window_Closing never cancels.
        /// </summary>
        private void DoQuerySave()
        {
            if (mblnDataChanged == false)
            {
                return;
            }
            if (MessageBox.Show(ResourceHost.StringTable.GetString(29260), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                mblnDataChanged = false;
                return;
            }

            // The save handler does not read sender or e, so null arguments are enough here.
            bVoucherSave_ItemClick(null, null);
        }

        /// <summary>
        /// Saves the General, Text and Picture editors under mintVoucherID, copies the edited name
        /// to the General panel caption, and then either renames and re-previews the selected list
        /// item or, with no selection, reloads the list. It finally clears the dirty flag.
        /// </summary>
        private void bVoucherSave_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            int voucherID;
            ucVoucher uVoucher;

            voucherID = mintVoucherID;
            // Save Data to Voucher
            uVoucher = (ucVoucher)((DevExpress.Xpf.Docking.DocumentPanel)dgMain.Items[0]).Control;
            uVoucher.DoSaveVoucher(voucherID);
            // The panel caption shows the voucher name, so it is refreshed from the editor after
            // saving.
            dgMain.Items[0].Caption = uVoucher.txtVoucherName.Text;
            //
            ((ucVoucherText)((DevExpress.Xpf.Docking.DocumentPanel)dgMain.Items[1]).Control).DoSaveVoucherText(voucherID);
            ((ucVoucherPicture)((DevExpress.Xpf.Docking.DocumentPanel)dgMain.Items[2]).Control).DoSaveVoucherPicture(voucherID);

            // When nothing is selected there is no list item to rename, so the list is reloaded
            // from storage instead.
            if (navGroupVoucher.SelectedItem != null)
            {
                ((DevExpress.Xpf.NavBar.NavBarItem)navGroupVoucher.SelectedItem).Content = uVoucher.txtVoucherName.Text;
                // Preview the Voucher
                DoPreviewVoucher(voucherID);
            }
            else
            {
                // Refresh the Voucher list
                DoGetVouchers();
            }
            mblnDataChanged = false;
        }

        /// <summary>
        /// After confirmation, deletes the selected voucher's record and calls the owner window's
        /// DoDeletePrizeVoucherID with its ID. It then removes the list item and selects the first
        /// remaining one.
        /// </summary>
        private void bVoucherDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            if (MessageBox.Show(ResourceHost.StringTable.GetString(29290), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }

            int intVoucherID;
            clsVoucher clsVoucherBuffer = new clsVoucher();

            intVoucherID = (int)((DevExpress.Xpf.NavBar.NavBarItem)navGroupVoucher.SelectedItem).Tag;
            clsVoucherBuffer.Delete(intVoucherID);
            // Refresh the prize voucher id
            ((MainWindow)this.Owner).DoDeletePrizeVoucherID(intVoucherID);
            //
            mblnDataChanged = false;
            // The flag is cleared before the item is removed and the selection moves, so the
            // DoQuerySave call in the selecting handler returns without offering to save the
            // deleted voucher.
            navGroupVoucher.Items.Remove(navGroupVoucher.SelectedItem);

            if (navGroupVoucher.Items.Count > 0)
            {
                navGroupVoucher.SelectedItemIndex = 0;
            }
        }

        /// <summary>
        /// Prints the current editor state without a background. It draws the Picture and then the
        /// Text layer shifted by App.VoucherOffsetX and App.VoucherOffsetY, wraps the group in a
        /// single visual, and sends it to the default print queue; no dialog is shown.
        /// </summary>
        private void bVoucherPrint_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            int intPrizeID;
            string prizeName;
            ucVoucher uVoucher;
            DrawingVisual dvVoucher;
            DrawingVisual dvPicture;
            DrawingVisual dvText;
            DrawingGroup dgVoucher;
            DrawingContext dc;
            PrintDialog printDialog;

            //
            dvVoucher = new DrawingVisual();
            dvText = new DrawingVisual();
            dvPicture = new DrawingVisual();
            //
            uVoucher = (ucVoucher)((DevExpress.Xpf.Docking.DocumentPanel)dgMain.Items[0]).Control;
            intPrizeID = uVoucher.DoGetPreviewPrizeID();
            prizeName = uVoucher.DoGetPreviewPrizeName();
            //
            dvPicture = ((ucVoucherPicture)((DevExpress.Xpf.Docking.DocumentPanel)dgMain.Items[2]).Control).DoDrawPicture(App.VoucherOffsetX, App.VoucherOffsetY);
            dvText = ((ucVoucherText)((DevExpress.Xpf.Docking.DocumentPanel)dgMain.Items[1]).Control).DoDrawText(intPrizeID, prizeName, App.VoucherOffsetX, App.VoucherOffsetY);
            //
            dgVoucher = new DrawingGroup();
            if (dvPicture.Drawing != null)
            {
                dvPicture.Drawing.Freeze();
                dgVoucher.Children.Add(dvPicture.Drawing);
            }
            if (dvText.Drawing != null)
            {
                dvText.Drawing.Freeze();
                dgVoucher.Children.Add(dvText.Drawing);
            }
            //
            dc = dvVoucher.RenderOpen();
            try
            {
                // PrintVisual needs a Visual, so the DrawingGroup is drawn into a DrawingVisual
                // rather than printed directly.
                dc.DrawDrawing(dgVoucher);
            }
            finally
            {
                ((IDisposable)dc).Dispose();
            }
            //
            printDialog = new PrintDialog();

            // A null PrintQueue means there is no queue to print to, so a warning is shown and
            // nothing is sent.
            if (printDialog.PrintQueue == null)
            {
                MessageBox.Show(ResourceHost.StringTable.GetString(26254), App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            try
            {
                printDialog.PrintVisual(dvVoucher, App.Title);
            }
            catch (Exception ex)
            {
                // A print failure is reported in a message box and not rethrown, so the window
                // stays open.
                MessageBox.Show(ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Offers to save pending edits before closing; e.Cancel is never set, so closing always
        /// goes ahead.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DoQuerySave();
        }

        /// <summary>
        /// Copies the selected voucher into a new record with ID one greater than the current
        /// maximum, along with every text and picture row, each repointed to the new ID. It then
        /// appends a list item for the copy without selecting it.
        /// </summary>
        private void bVoucherCopy_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            int voucherId;
            clsVoucher clsVoucherOriginal;
            DevExpress.Xpf.NavBar.NavBarItem navItem;
            clsVoucher clsVoucherNew;
            clsVoucherText clsVoucherTextOrigin;
            clsVoucherText clsVoucherTextCopy;
            clsVoucherPicture clsVoucherPictureOrigin;
            clsVoucherPicture clsVoucherPictureCopy;
            int intI;

            voucherId = (int)((DevExpress.Xpf.NavBar.NavBarItem)navGroupVoucher.SelectedItem).Tag;
            intI = 0;
            //
            clsVoucherOriginal = new clsVoucher();
            clsVoucherNew = null;
            clsVoucherOriginal.GetVoucher(voucherId);
            if (clsVoucherOriginal.Read() == true)
            {
                // New Template
                intI = clsVoucherOriginal.GetMaxVoucherID() + 1;
                clsVoucherNew = new clsVoucher();
                clsVoucherNew.NewRecord = true;
                clsVoucherNew.VoucherID = intI;
                // The copy suffix is added only when the name is shorter than 97 characters; a
                // name of 97 or more is reused as is.
                if (clsVoucherOriginal.VoucherName.Length < 97)
                {
                    clsVoucherNew.VoucherName = clsVoucherOriginal.VoucherName + ResourceHost.StringTable.GetString(29318);
                }
                else
                {
                    clsVoucherNew.VoucherName = clsVoucherOriginal.VoucherName;
                }
                clsVoucherNew.VoucherWidth = clsVoucherOriginal.VoucherWidth;
                clsVoucherNew.VoucherHeight = clsVoucherOriginal.VoucherHeight;
                clsVoucherNew.Save();
            }
            clsVoucherOriginal.CloseDataReader();
            //
            clsVoucherNew.GetVoucher(intI);
            if (clsVoucherNew.Read() == true)
            {
                // Template Text
                clsVoucherTextOrigin = new clsVoucherText();
                clsVoucherTextOrigin.GetVoucherTexts(voucherId);
                while (clsVoucherTextOrigin.Read() == true)
                {
                    clsVoucherTextCopy = new clsVoucherText();
                    clsVoucherTextCopy.NewRecord = true;
                    // Each child row keeps every field of the original except VoucherID, which
                    // points to the copy.
                    clsVoucherTextCopy.VoucherID = intI;
                    clsVoucherTextCopy.Angle = clsVoucherTextOrigin.Angle;
                    clsVoucherTextCopy.Color = clsVoucherTextOrigin.Color;
                    clsVoucherTextCopy.Text = clsVoucherTextOrigin.Text;
                    clsVoucherTextCopy.Direction = clsVoucherTextOrigin.Direction;
                    clsVoucherTextCopy.FontBold = clsVoucherTextOrigin.FontBold;
                    clsVoucherTextCopy.FontItalic = clsVoucherTextOrigin.FontItalic;
                    clsVoucherTextCopy.FontName = clsVoucherTextOrigin.FontName;
                    clsVoucherTextCopy.FontSize = clsVoucherTextOrigin.FontSize;
                    clsVoucherTextCopy.HasWildcard = clsVoucherTextOrigin.HasWildcard;
                    clsVoucherTextCopy.Left = clsVoucherTextOrigin.Left;
                    clsVoucherTextCopy.TextID = clsVoucherTextOrigin.TextID;
                    clsVoucherTextCopy.Top = clsVoucherTextOrigin.Top;
                    clsVoucherTextCopy.Save();
                }
                clsVoucherTextOrigin.CloseDataReader();
                // Template Picture
                clsVoucherPictureOrigin = new clsVoucherPicture();
                clsVoucherPictureOrigin.GetVoucherPictures(voucherId);
                while (clsVoucherPictureOrigin.Read() == true)
                {
                    clsVoucherPictureCopy = new clsVoucherPicture();
                    clsVoucherPictureCopy.NewRecord = true;
                    clsVoucherPictureCopy.VoucherID = intI;
                    clsVoucherPictureCopy.Left = clsVoucherPictureOrigin.Left;
                    clsVoucherPictureCopy.Top = clsVoucherPictureOrigin.Top;
                    clsVoucherPictureCopy.Width = clsVoucherPictureOrigin.Width;
                    clsVoucherPictureCopy.Height = clsVoucherPictureOrigin.Height;
                    clsVoucherPictureCopy.Picture = clsVoucherPictureOrigin.Picture;
                    clsVoucherPictureCopy.PictureID = clsVoucherPictureOrigin.PictureID;
                    clsVoucherPictureCopy.PictureName = clsVoucherPictureOrigin.PictureName;
                    clsVoucherPictureCopy.Save();
                }
                clsVoucherPictureOrigin.CloseDataReader();
            }
            clsVoucherNew.CloseDataReader();
            // add nav item
            navItem = new DevExpress.Xpf.NavBar.NavBarItem();
            // The list item takes its name and ID from clsVoucherNew, matching the record that was
            // just saved.
            navItem.Content = clsVoucherNew.VoucherName;
            navItem.Tag = clsVoucherNew.VoucherID;
            navItem.ImageSource = new BitmapImage(new Uri(ResourceHost.StringTable.GetString(28738), UriKind.Relative));
            navGroupVoucher.Items.Add(navItem);
        }
    }
}
