/*
 * Event handlers for the main window's editors, grids and toolbar buttons. Most handlers return at
 * once while mblnLoading is set; otherwise they write the new value into the focused egg, text or
 * prize record, redraw what it affects and set mblnDataChanged. The handlers share the focused-row
 * fields mintFocusedRowEgg, mintFocusedRowText and mintFocusedRowPrize, which the grid
 * CurrentItemChanged handlers keep current. The color and voucher handlers read those fields, and
 * they do nothing while the field is negative.
 */
namespace EggLottery {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window {
        
        private void chkHidePrizePicture_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e) {
            if (mblnLoading) {
                return;
            }
            bool? isChecked = chkHidePrizePicture.IsChecked;
            // The alignment combo is only usable while the prize picture is shown. Checking the
            // box disables it and unchecking enables it again.
            if (isChecked.Value) {
                cmbPrizePictureStayAlign.IsEnabled = false;
            } else {
                cmbPrizePictureStayAlign.IsEnabled = true;
            }
            mblnDataChanged = true;
        }
        
        private void tbePrizePictureMaxSize_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e) {
            if (mblnLoading) {
                return;
            }
            mblnDataChanged = true;
        }
        
        /// <summary>
        /// The special options dialog needs three things in turn: a special license type, a project
        /// file name of at least four characters, and a password dialog closed with a true result.
        /// </summary>
        private void bToolsOptionSpecial_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            if (!App.IsSpecialLicenseType()) {
                return;
            }
            if (App.ProjectFile.Length < 4) {
                return;
            }
            frmPassword passwordForm = new frmPassword();
            passwordForm.Owner = this;
            bool? result = passwordForm.ShowDialog();
            if (result != true) {
                return;
            }
            // A mismatch shows the text returned by BoxInt(27722) and stops before the options
            // form is created.
            if (App.PasswordEntered != App.Password) {
                MessageBox.Show((string)BoxInt(27722), App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            frmOptionSpecial optionForm = new frmOptionSpecial();
            optionForm.Owner = this;
            optionForm.ShowDialog();
        }
        
        private void colorChooserEgg_ColorChanged(object sender, System.Windows.RoutedEventArgs e) {
            if (mblnLoading) {
                return;
            }
            if (mintFocusedRowEgg < 0) {
                return;
            }
            // The sender is cast directly, so this handler must only be attached to a
            // PopupColorEdit.
            DevExpress.Xpf.Editors.PopupColorEdit colorEdit = (DevExpress.Xpf.Editors.PopupColorEdit)sender;
            // The color is stored as its Color.ToString() text, for example #FFFF0000 for opaque
            // red. Afterwards the egg list is updated and only the focused egg is redrawn.
            SetEggColor(EggList[mintFocusedRowEgg], colorEdit.Color.ToString());
            DoUpdateEggs();
            DoDrawEgg(mintFocusedRowEgg);
            mblnDataChanged = true;
        }
        
        private void colorChooserTextEgg_ColorChanged(object sender, System.Windows.RoutedEventArgs e) {
            if (mblnLoading) {
                return;
            }
            if (mintFocusedRowEgg < 0) {
                return;
            }
            DevExpress.Xpf.Editors.PopupColorEdit colorEdit = (DevExpress.Xpf.Editors.PopupColorEdit)sender;
            // Egg text color is kept in two forms, a string and a SolidColorBrush. Both must be
            // set, or the stored value and the drawn value will differ.
            SetEggTextColor(EggList[mintFocusedRowEgg], colorEdit.Color.ToString());
            SetEggBrushTextColor(EggList[mintFocusedRowEgg], new SolidColorBrush(colorEdit.Color));
            DoUpdateEggs();
            DoDrawEgg(mintFocusedRowEgg);
            mblnDataChanged = true;
        }
        
        private void colorChooserText_ColorChanged(object sender, System.Windows.RoutedEventArgs e) {
            if (mblnLoading) {
                return;
            }
            if (mintFocusedRowText < 0) {
                return;
            }
            DevExpress.Xpf.Editors.PopupColorEdit colorEdit = (DevExpress.Xpf.Editors.PopupColorEdit)sender;
            // Background text gets the same pair of writes, color string plus brush. No redraw
            // call follows here beyond DoUpdateTexts.
            SetBackTextColor(BackTextList[mintFocusedRowText], colorEdit.Color.ToString());
            SetBackTextBrush(BackTextList[mintFocusedRowText], new SolidColorBrush(colorEdit.Color));
            DoUpdateTexts();
            mblnDataChanged = true;
        }
        
        private void BackColor_ColorChanged(object sender, System.Windows.RoutedEventArgs e) {
            // The canvas background changes even during loading. Only the changed flag is skipped,
            // so a loaded color still appears on screen.
            cvBack.Background = new SolidColorBrush(BackColor.Color);
            if (mblnLoading) {
                return;
            }
            mblnDataChanged = true;
        }
        
        private void CuiziColor_ColorChanged(object sender, System.Windows.RoutedEventArgs e) {
            if (mblnLoading) {
                return;
            }
            // The cuizi drawing is rebuilt from the current type index and scale, so the new color
            // applies without changing those settings.
            DoDrawCuizi(cmbCuiziType.SelectedIndex, tbeCuiziScale.Value);
            mblnDataChanged = true;
        }
        
        private void cmbVoucher_SelectedIndexChanged(object sender, System.Windows.RoutedEventArgs e) {
            if (mblnLoading) {
                return;
            }
            if (mintFocusedRowPrize < 0) {
                return;
            }
            // An index of 0 or below clears the voucher to id 0. Any other index looks up the id
            // in VoucherIDList through the index stored on the prize record, not through the
            // combo's own index.
            if ((sender as DevExpress.Xpf.Editors.ComboBoxEdit).SelectedIndex <= 0) {
                SetPrizeVoucherId(PrizeList[mintFocusedRowPrize], 0);
            } else {
                SetPrizeVoucherId(PrizeList[mintFocusedRowPrize], VoucherIDList[GetPrizeVoucherSelectedIndex(PrizeList[mintFocusedRowPrize])]);
            }
            mblnDataChanged = true;
        }
        
        /// <summary>
        /// Every prize that references the deleted voucher id has its id and selected index reset
        /// to 0. For example, if prizes 1 and 3 both hold id 5, both are cleared. The grid is
        /// refreshed once for each match, and if nothing matches the changed flag stays as it was.
        /// </summary>
        public void DoDeletePrizeVoucherID(int intVoucherID) {
            for (int i = 0; i < PrizeList.Count; i++) {
                if (GetPrizeDataVoucherId(PrizeList[i]) == intVoucherID) {
                    SetPrizeVoucherId(PrizeList[i], 0);
                    SetPrizeVoucherSelectedIndex(PrizeList[i], 0);
                    gridPrize.RefreshData();
                    mblnDataChanged = true;
                }
            }
        }
        
        /// <summary>
        /// Each prize's voucher id is mapped to its position in VoucherIDList. With the list [0, 7,
        /// 9], a prize holding 9 gets index 2. A prize whose id is not in the list keeps its
        /// previous index.
        /// </summary>
        private void DoUpdatePrizeVoucherSelectedIndex() {
            for (int i = 0; i < PrizeList.Count; i++) {
                for (int j = 0; j < VoucherIDList.Count; j++) {
                    if (GetPrizeDataVoucherId(PrizeList[i]) == VoucherIDList[j]) {
                        SetPrizeVoucherSelectedIndex(PrizeList[i], j);
                        break;
                    }
                }
            }
            gridPrize.RefreshData();
            // The selection is cleared and the focused-prize field briefly set to -1. It ends up
            // equal to the view's current FocusedRowHandle.
            gridPrize.SelectedItem = null;
            mintFocusedRowPrize = -1;
            mintFocusedRowPrize = tvPrize.FocusedRowHandle;
        }
        
        private void gridEgg_CurrentItemChanged(object sender, DevExpress.Xpf.Grid.CurrentItemChangedEventArgs e) {
            if (mblnLoading) {
                return;
            }
            // Both branches reset the tools. Only a valid row, one with a handle of 0 or more,
            // switches destObj to Egg; a negative handle leaves destObj unchanged.
            mintFocusedRowEgg = tvEgg.FocusedRowHandle;
            if (mintFocusedRowEgg < 0) {
                bToolsReset_ItemClick(null, null);
                return;
            }
            bToolsReset_ItemClick(null, null);
            destObj = DestObj.Egg;
        }
        
        private void gridPrize_CurrentItemChanged(object sender, DevExpress.Xpf.Grid.CurrentItemChangedEventArgs e) {
            if (mblnLoading) {
                return;
            }
            // This is the only place besides DoUpdatePrizeVoucherSelectedIndex that sets the prize
            // row used by cmbVoucher_SelectedIndexChanged.
            mintFocusedRowPrize = tvPrize.FocusedRowHandle;
        }
        
        private void gridText_CurrentItemChanged(object sender, DevExpress.Xpf.Grid.CurrentItemChangedEventArgs e) {
            if (mblnLoading) {
                return;
            }
            // This mirrors the egg grid. A negative handle only resets the tools, while a valid
            // row also makes Text the target object.
            mintFocusedRowText = tvText.FocusedRowHandle;
            if (mintFocusedRowText < 0) {
                bToolsReset_ItemClick(null, null);
                return;
            }
            bToolsReset_ItemClick(null, null);
            destObj = DestObj.Text;
        }
        
        private void ContextMenuPasteCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            // Paste is refused only when the command comes from a grid TableView. Setting Handled
            // stops the query from routing further, while other senders fall through untouched.
            if (sender is DevExpress.Xpf.Grid.TableView) {
                e.CanExecute = false;
                e.Handled = true;
            }
        }
        
        private void cmbFontSize_Validate(object sender, DevExpress.Xpf.Editors.ValidationEventArgs e) {
            string text = e.Value.ToString();
            try {
                // A value is rejected if it parses to less than 1, such as "0.5", or if it fails
                // to parse in the current culture, such as "abc". Both cases report the same error
                // content from BoxInt(30188).
                if (double.Parse(text) < 1d) {
                    e.IsValid = false;
                    e.ErrorContent = BoxInt(30188);
                }
            } catch {
                e.IsValid = false;
                e.ErrorContent = BoxInt(30188);
            }
        }
        
        private void BarButtonNewVersion_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            string link = barButtonNewVersion.Tag as string;
            // The first four characters of the Tag text, lower-cased, must equal the string from
            // BoxInt(43286). Otherwise nothing is opened.
            if (link.Substring(0, 4).ToLower() != (string)BoxInt(43286)) {
                return;
            }
            try {
                // UseShellExecute makes the system open the link with its default handler. A
                // failure is shown as a message box, not thrown.
                Process.Start(new System.Diagnostics.ProcessStartInfo(link) { UseShellExecute = true });
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
    }
}
