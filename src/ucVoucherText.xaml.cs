/*
 * A user control that keeps a list of text items for one voucher. It shows them in a grid, edits
 * them through form controls, saves them to and loads them from storage through clsVoucherText,
 * and draws them into a DrawingVisual. DoGetVoucherText fills TextList, and focusing a grid row
 * copies that item into the editors. The Add, Apply, Copy, Delete and Move handlers change
 * TextList, keep each TextID equal to the item's 1-based position, refresh the grid and raise the
 * bubbling DataChanged event. tvText.FocusedRowHandle is used directly as the index into TextList,
 * and a negative handle means no row is focused.
 */
namespace EggLottery
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;

    public partial class ucVoucherText : System.Windows.Controls.UserControl
    {
        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent DataChangedEvent = EventManager.RegisterRoutedEvent(
            "DataChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ucVoucherText));

        // Provide CLR accessors for the event
        public event RoutedEventHandler DataChanged
        {
            // Handlers are stored on this control's routed event, and because the event bubbles,
            // handlers on ancestor elements are reached too.
            add { AddHandler(DataChangedEvent, value); }
            remove { RemoveHandler(DataChangedEvent, value); }
        }

        // This method raises the DataChanged event
        void DoEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Both arguments are ignored, so the editing handlers call this with nulls after every
            // change to the list to tell the parent.
            RoutedEventArgs newEventArgs = new RoutedEventArgs();
            newEventArgs.RoutedEvent = ucVoucherText.DataChangedEvent;
            RaiseEvent(newEventArgs);
        }

        //宣告 “記錄集資料清單"
        private System.ComponentModel.BindingList<VoucherTextData> TextList;

        /// <summary>
        /// These commands are static, so every instance of the control shares them; the CanExecute
        /// handlers below decide when each is enabled.
        /// </summary>
        public static RoutedCommand AddCmd = new RoutedCommand();
        public static RoutedCommand MoveUpCmd = new RoutedCommand();
        public static RoutedCommand MoveDownCmd = new RoutedCommand();
        public static RoutedCommand DeleteCmd = new RoutedCommand();
        public static RoutedCommand ApplyCmd = new RoutedCommand();
        public static RoutedCommand CopyCmd = new RoutedCommand();

        public ucVoucherText()
        {
            // gridText only exists after InitializeComponent, so the list can be bound to it only
            // after this call; a BindingList lets the grid see added and removed items.
            InitializeComponent();
            //宣告 “記錄集資料清單", 綁定 XAML 裏 [gridText] 變量
            TextList = new BindingList<VoucherTextData>();
            //將這個 [記錄集]的實際記錄，宣告成 [表格的數據來源]
            gridText.ItemsSource = TextList;
        }

        #region 指令及權限控制
        private void AddCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The cap of 100 is checked only here and in CopyCanExecute, so 99 items still allow
            // Add while 100 disable it; loading from storage is not limited.
            e.CanExecute = (TextList.Count < 100);
        }

        private void MoveUpCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Row 0 has nothing above it and a negative handle means no focused row, so only
            // handles of 1 or more allow moving up.
            e.CanExecute = (tvText.FocusedRowHandle > 0);
        }

        private void MoveDownCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // With 3 items, handles 0 and 1 enable moving down while handle 2, the last row, does
            // not.
            e.CanExecute = (tvText.FocusedRowHandle >= 0 && tvText.FocusedRowHandle < TextList.Count - 1);
        }

        private void DeleteCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Deleting needs a focused row to remove.
            e.CanExecute = (tvText.FocusedRowHandle >= 0);
        }

        private void ApplyCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Applying writes into the focused item, so a row must be focused.
            e.CanExecute = (tvText.FocusedRowHandle >= 0);
        }

        private void CopyCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copying needs a source row and room for one more item below the cap.
            e.CanExecute = (tvText.FocusedRowHandle >= 0 && TextList.Count < 100);
        }
        #endregion

        #region 檢查
        private void cmbFontSize_Validate(object sender, DevExpress.Xpf.Editors.ValidationEventArgs e)
        {
            // A null value becomes an empty string, which double.Parse rejects, so it ends in the
            // catch branch and is marked invalid.
            string s = e.Value == null ? string.Empty : e.Value.ToString();
            try
            {
                // Any parsed size below 1, such as 0.5 or a negative number, is rejected; text
                // that does not parse is rejected by the catch.
                if (double.Parse(s) < 1)
                {
                    e.IsValid = false;
                    e.ErrorContent = "LBL-FontSizeWrong";
                }
            }
            catch
            {
                e.IsValid = false;
                e.ErrorContent = "LBL-FontSizeWrong";
            }
        }
        private void txtContent_Validate(object sender, DevExpress.Xpf.Editors.ValidationEventArgs e)
        {
            // Null and zero-length content are both invalid; only the length is checked, so
            // content made only of spaces passes.
            if (e.Value != null)
            {
                if (e.Value.ToString().Length==0)
                {
                    e.IsValid = false;
                    e.ErrorContent = "请输入文字内容";
                }
            }
            else
            {
                e.IsValid = false;
                e.ErrorContent = "请输入文字内容";
            }
        }

        #endregion

        #region 文字資料存檔
        /// <summary>
        /// All stored rows for the voucher are deleted first and then every list item is written
        /// again, so an empty list leaves the voucher with no text rows. Each TextID comes from the
        /// item's position (1 to n), and HasWildcard is worked out again from the text.
        /// </summary>
        public void DoSaveVoucherText(int voucherID)
        {
            //清除舊數據
            int intCount = new clsVoucherText().DeleteVoucherText(voucherID);
            for (int i = 0; i < TextList.Count; i++)
            {
                // A fresh object is made for each row and marked as a new record before Save.
                clsVoucherText VoucherText = new clsVoucherText();
                //文字記錄存檔
                VoucherText.NewRecord = true;
                VoucherText.VoucherID = voucherID;
                VoucherText.TextID = i + 1;
                VoucherText.Text = TextList[i].Text;
                VoucherText.FontName = TextList[i].FontName;
                VoucherText.FontSize = TextList[i].FontSize;
                VoucherText.FontBold = TextList[i].FontBold;
                VoucherText.FontItalic = TextList[i].FontItalic;
                VoucherText.Color = TextList[i].Color;
                VoucherText.Left = TextList[i].Left;
                VoucherText.Top = TextList[i].Top;
                VoucherText.Direction = TextList[i].Direction;
                VoucherText.Angle = TextList[i].Angle;
                VoucherText.HasWildcard = App.DoWildcardExist(TextList[i].Text);
                VoucherText.Save();
            }
        }
        #endregion

        #region 文字資料讀取
        //文字記錄讀取(參數傳入：glngSetupVoucherID)
        public void DoGetVoucherText(int voucherID)
        {
            clsVoucherText VoucherText;
            //清空主表格
            TextList.Clear();
            // Existing items are cleared first so loading never appends to an older list;
            // Direction 0 gets the horizontal label and any other value gets the vertical one.
            VoucherText = new clsVoucherText();
            //根據參數 voucherID 讀取某中獎圖檔的所用文字，不讀取其它。
            VoucherText.GetVoucherTexts(voucherID);
            //由數據庫將記錄讀入到主表格各欄位；
            while (VoucherText.Read())
            {
                //为該表 “记录集资料清单" 增加一笔记录
                TextList.Add(new VoucherTextData() {
                    TextID = VoucherText.TextID,
                    Text = VoucherText.Text,
                    FontName = VoucherText.FontName,
                    FontSize = VoucherText.FontSize,
                    FontItalic = VoucherText.FontItalic,
                    FontBold = VoucherText.FontBold,
                    Color = VoucherText.Color,
                    Left = VoucherText.Left,
                    Top = VoucherText.Top,
                    Direction = VoucherText.Direction,
                    Angle = VoucherText.Angle,
                    DirectionText = VoucherText.Direction == 0 ? "HORIZONTALT" : "VERTICALT",
                    HasWildcard = VoucherText.HasWildcard,
                });
            }
            // The reader is closed only after the loop has read every row, and then the grid is
            // refreshed to show the new list.
            VoucherText.CloseDataReader();
            gridText.RefreshData();
        }
        #endregion

        #region 文字欄位排序
        //根據記錄的先後次序，重新設定每條記錄的TextID(目的是删除或移動記錄後重新排序)。
        private void DoReOrderText()
        {
            // Renumbers items 1-based by list order; after the middle item of TextIDs 1,2,3 is
            // deleted, the remaining two become 1 and 2.
            for (int i = 0; i < TextList.Count; i++)
            {
                TextList[i].TextID = i + 1;
            }
        }
        #endregion

        #region 文字編輯
        //新增一記錄
        private void cmdAdd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The new item takes all values from the current editors; empty content shows a
            // warning and returns focus to the content box instead of adding.
            if (txtContent.Text.Length > 0)
            {
                // TextID is set to Count + 1 before the add, so with 3 items the new one gets 4,
                // which matches its position.
                TextList.Add(new VoucherTextData
                {
                    TextID = TextList.Count + 1,
                    Text = txtContent.Text,
                    FontName = cmbFontName.Text,
                    FontSize = double.Parse(cmbFontSize.EditValue.ToString()),
                    FontItalic = (bool)chkItalic.IsChecked,
                    FontBold = (bool)chkBold.IsChecked,
                    Color = pupColor.Color.ToString(),
                    Left = (double)sptLeft.Value,
                    Top = (double)sptTop.Value,
                    Direction = cmbDirection.SelectedIndex,
                    Angle = (double)sptAngle.Value,
                    DirectionText = cmbDirection.Text,
                    HasWildcard = App.DoWildcardExist(txtContent.Text),
                });
                gridText.RefreshData();
                // Focus moves to the newly added last row.
                tvText.FocusedRowHandle = TextList.Count - 1;
                DoEditValueChanged(null, null);
            }
            else
            {
                MessageBox.Show("请输入文字内容", App.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                txtContent.Focus();
            }
        }
        //刪除一記錄
        private void cmdDelete_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            //	如果已经没有记录可删除，显示提示讯息，并且结束删除作业。
            if (tvText.FocusedRowHandle >= 0)
            {
                // The item is removed only after the user answers Yes; the list is then renumbered
                // so the TextIDs stay in sequence.
                if (MessageBox.Show("确定删除选择的文字?",App.Title, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    //删除目前指标所指向的记录
                    TextList.RemoveAt(tvText.FocusedRowHandle);
                    //更新主表格 “TextID" 欄位值
                    DoReOrderText();
                    gridText.RefreshData();
                    DoEditValueChanged(null, null);
                }
            }
            else
            {
                MessageBox.Show("请选择文字", App.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                return;
            }
        }

        /// <summary>
        /// Swaps the focused item with the one above it; with focus on index 2, indices 1 and 2
        /// trade places, the list is renumbered and focus follows to index 1.
        /// </summary>
        private void cmdUp_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            //上移
            int intTextID = tvText.FocusedRowHandle;
            if (intTextID > 0)
            {
                //暫存上面textID數據
                VoucherTextData VoucherText = TextList[intTextID - 1];
                //我的所在前移
                TextList[intTextID - 1] = TextList[intTextID];
                //前個放回我所在
                TextList[intTextID] = VoucherText;
                //調整序號
                DoReOrderText();
                gridText.RefreshData();
                // Focus follows the moved item so that pressing again keeps moving the same text.
                tvText.FocusedRowHandle = intTextID - 1;
            }
            else if (intTextID == 0)
            {
                MessageBox.Show("此文字已在最前面", App.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                return;
            }
            else
            {
                MessageBox.Show("请选择文字", App.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                return;
            }
            // This line is reached only after a swap, because the first-row branch and the
            // no-selection branch both return early.
            DoEditValueChanged(null, null);
        }

        private void cmdDown_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            //下移    
            int intTextID = tvText.FocusedRowHandle;
            // Mirrors cmdUp_Click, with the last row taking the place of row 0 as the case that
            // cannot move.
            if (intTextID >= 0)
            {
                //如果已是最後一個記錄，顯示錯誤訊息則結束。
                if (intTextID == TextList.Count - 1)
                {
                    MessageBox.Show("此文字已在最后面", App.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
                else
                {
                    //暫存下面TextID數據
                    VoucherTextData VoucherText = TextList[intTextID + 1];
                    //我的位置讓給下一個
                    TextList[intTextID + 1] = TextList[intTextID];
                    //我的原位置放回我所原來在下一個的數據
                    TextList[intTextID] = VoucherText;
                    //調整序號
                    DoReOrderText();
                    gridText.RefreshData();
                    // Focus follows the item down to its new index.
                    tvText.FocusedRowHandle = intTextID + 1;
                }
            }
                    
            else
            {
                MessageBox.Show("请选择文字", App.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                return;
            }
            // Reached only after a swap, since the other branches return early.
            DoEditValueChanged(null, null);
        }

        private void cmdCopy_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The copy command is enabled only with a focused row and fewer than 100 items, as set
            // in CopyCanExecute.
            int intTextID = tvText.FocusedRowHandle;
            // The duplicate is appended at the end with the next TextID, so the original keeps its
            // place and its number.
            TextList.Add(new VoucherTextData
            {
                TextID = TextList.Count + 1,
                Text = TextList[intTextID].Text,
                FontName = TextList[intTextID].FontName,
                FontSize = TextList[intTextID].FontSize,
                FontBold = TextList[intTextID].FontBold,
                FontItalic = TextList[intTextID].FontItalic,
                Color = TextList[intTextID].Color,
                Left = TextList[intTextID].Left,
                Top = TextList[intTextID].Top,
                Angle = TextList[intTextID].Angle,
                Direction = TextList[intTextID].Direction,
                DirectionText = TextList[intTextID].DirectionText,
                HasWildcard = TextList[intTextID].HasWildcard,
            });
            //更新表格連結的數據
            gridText.RefreshData();
            //通知數據已變更。
            DoEditValueChanged(null, null);
        }

        private void cmdApply_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Overwrites every field of the focused item with the editor values; this is the
            // reverse of gridText_CurrentItemChanged.
            int intTextID = tvText.FocusedRowHandle;
            TextList[intTextID].Direction = cmbDirection.SelectedIndex;
            TextList[intTextID].FontSize = double.Parse(cmbFontSize.EditValue.ToString());
            TextList[intTextID].Top = (double)sptTop.Value;
            TextList[intTextID].HasWildcard = App.DoWildcardExist(txtContent.Text);
            TextList[intTextID].Left = (double)sptLeft.Value;
            TextList[intTextID].FontName = cmbFontName.Text;
            TextList[intTextID].Text = txtContent.Text;
            TextList[intTextID].FontBold = (bool)chkBold.IsChecked;
            TextList[intTextID].FontItalic = (bool)chkItalic.IsChecked;
            // The label is derived the same way as in DoGetVoucherText, so index 0 is horizontal
            // and any other index is vertical.
            TextList[intTextID].DirectionText = cmbDirection.SelectedIndex == 0 ? "HORIZONTALT" : "VERTICALT";
            TextList[intTextID].Angle = (double)sptAngle.Value;
            Color myColor = pupColor.Color;
            // The colour is stored as its string form, such as #FFFF0000, and is parsed back with
            // ColorConverter when drawing and when a row is focused.
            TextList[intTextID].Color = myColor.ToString();
            //更新表格連結數據
            gridText.RefreshData();
            //通知數據已變更
            DoEditValueChanged(null, null);
        }



        #endregion

        #region 繪製數據
        //绘出图档中的文字【出力】
        public System.Windows.Media.DrawingVisual DoDrawText(int intPrizeID, string strPrizeName, double dblOffsetX = 0, double dblOffsetY =0)                                              //一次绘出一中奖记录中的所有文字。
        {
            // Items are drawn from last to first, so the item with TextID 1 is drawn last and
            // appears on top of the others.
            System.Windows.Media.DrawingVisual drawingVisual =new System.Windows.Media.DrawingVisual();
            System.Windows.Media.DrawingContext drawingContext = drawingVisual.RenderOpen();
            try
            {
                for (int i = TextList.Count - 1; i >= 0; i -= 1)
                {
                    string strText = TextList[i].Text;
                    // For text with wildcards, the time is replaced with the current time. A
                    // negative prize ID is replaced with 1, and an empty prize name falls back to
                    // the first entry of MainWindow.PrizeList or to empty text if that list is
                    // empty. The record ID is always replaced with 1234.
                    if (TextList[i].HasWildcard)
                    {
                        strText = App.DoReplaceVoucherTime(strText, DateTime.Now);
                        if (intPrizeID >= 0)
                        {
                            strText = App.DoReplaceVoucherPrizeID(strText, intPrizeID);
                        }
                        else
                        {
                            strText = App.DoReplaceVoucherPrizeID(strText, 1);
                        }
                        if (strPrizeName.Length > 0)
                        {
                            strText = App.DoReplaceVoucherPrizeName(strText, strPrizeName);
                        }
                        else
                        {
                            strText = App.DoReplaceVoucherPrizeName(strText, MainWindow.PrizeList.Count > 0 ? MainWindow.PrizeList[0].PrizeName : "");
                        }
                        strText = App.DoReplaceVoucherRecordID(strText, 1234);
                    }
                    // Only a Direction of exactly 1 turns the text vertical; any other value is
                    // drawn unchanged.
                    if (TextList[i].Direction == 1)
                            {
                            strText= App.DoVerticalText(strText);
                        }
                    // The text is laid out with a fixed culture and left-to-right flow; the
                    // initial size given here is replaced by the item's own size on the next
                    // statement.
                    System.Windows.Media.FormattedText ft =new System.Windows.Media.FormattedText(
                            strText,
                            System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                            System.Windows.FlowDirection.LeftToRight,
                            new System.Windows.Media.Typeface(TextList[i].FontName),
                            32,
                            new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(TextList[i].Color)));

                    //還原字型大小
                        ft.SetFontSize (TextList[i].FontSize);
                        if (TextList[i].FontItalic == true)
                        {
                            ft.SetFontStyle(System.Windows.FontStyles.Italic);
                        }
                        if (TextList[i].FontBold)
                        {
                            ft.SetFontWeight(System.Windows.FontWeights.Bold);
                        }
                        // The offsets are added in the same units as Left and Top and then divided
                        // by App.MMperPixel; for example, Left 10 with an X offset of 5 gives 15 /
                        // App.MMperPixel. The rotation pivots on the text's own start point, so
                        // the angle turns the text around its top-left corner.
                        System.Windows.Media.RotateTransform transform = new System.Windows.Media.RotateTransform(TextList[i].Angle, (TextList[i].Left + dblOffsetX) / App.MMperPixel, (TextList[i].Top + dblOffsetY) / App.MMperPixel);
                        // The push and pop pair limits the rotation to this one item, so later
                        // items are not turned by earlier angles.
                        drawingContext.PushTransform(transform);
                        drawingContext.DrawText(ft, new System.Windows.Point((TextList[i].Left + dblOffsetX) / App.MMperPixel, (TextList[i].Top + dblOffsetY) / App.MMperPixel));
                        drawingContext.Pop();
                    }
            }
            // 明确释放，导致所有数据被写入DrawingVisual中
            finally
            {
                // Disposing the context commits what was drawn into the visual; it sits in finally
                // so the context is closed even if an item throws, for example on a colour string
                // that cannot be parsed.
                if (drawingContext != null)
                    ((System.IDisposable)drawingContext).Dispose();
            }
            return drawingVisual;
        }
        #endregion

        #region 聯動
        private void gridText_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            
            // The bounds check skips the update when no row is focused (a negative handle) or when
            // the handle falls outside the list.
            int intTextID = tvText.FocusedRowHandle;
            if (intTextID >= 0 && intTextID < TextList.Count)
            {
                txtContent.Text = TextList[intTextID].Text;
                cmbFontName.EditValue = TextList[intTextID].FontName;
                // The size is written as a string because Add and Apply read it back through
                // ToString and double.Parse.
                cmbFontSize.EditValue = TextList[intTextID].FontSize.ToString();
                pupColor.Color = (Color)ColorConverter.ConvertFromString(TextList[intTextID].Color);
                chkItalic.IsChecked = TextList[intTextID].FontItalic;
                chkBold.IsChecked = TextList[intTextID].FontBold;
                sptLeft.Value = Convert.ToDecimal(TextList[intTextID].Left);
                sptTop.Value = Convert.ToDecimal(TextList[intTextID].Top);
                sptAngle.Value = Convert.ToDecimal(TextList[intTextID].Angle);
                cmbDirection.SelectedIndex = TextList[intTextID].Direction;
            }
        }
        #endregion

        #region 右鍵菜單檢查
        private void ContextMenuPasteCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Paste is disabled and the event marked handled only when the check comes from the
            // table view; other senders leave the event untouched.
            if (sender is TableView)
            {
                e.CanExecute = false;
                e.Handled = true;
            }
        }

        #endregion
    }


}
