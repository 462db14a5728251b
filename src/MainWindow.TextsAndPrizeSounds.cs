/*
 * Handles the text-list and prize-sound toolbar and editor events of the main window. Text rows in
 * BackTextList are copied, swapped up or down and renumbered, then the backdrop is redrawn and the
 * grid refreshed. Prize edits refresh the prize grid, and every applied change sets
 * mblnDataChanged; the prize editor handlers skip their work while mblnLoading is set. Prize
 * sounds are played from pinned in-memory buffers through the Win32 PlaySound call or from a file
 * through msoundPlayer, and DoLoadSoundStream fills and pins those buffers.
 */
using DevExpress.Xpf.Editors;
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace EggLottery
{
    /// <summary>
    ///     MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Non-private Methods

        #region Event Handlers

        private void bTexteCopy_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            int intFocusedRow = tvText.FocusedRowHandle;
            // Needs a valid focused row; with no focus the handle is negative and the method
            // returns silently.
            if (intFocusedRow < 0 || intFocusedRow >= BackTextList.Count)
                return;

            var obj = new BackTextData();
            // The id is Count + 1, so with 3 texts the copy gets id 4, which is its 1-based
            // position once appended.
            SetBackTextId(obj, BackTextList.Count + 1);
            SetBackTextContent(obj, GetBackTextContent(BackTextList[intFocusedRow]));
            SetBackTextFontName(obj, GetBackTextFontName(BackTextList[intFocusedRow]));
            SetBackTextFontSize(obj, GetBackTextFontSize(BackTextList[intFocusedRow]));
            SetBackTextFontItalic(obj, GetBackTextFontItalic(BackTextList[intFocusedRow]));
            SetBackTextFontBold(obj, GetBackTextFontBold(BackTextList[intFocusedRow]));
            SetBackTextColor(obj, GetBackTextColor(BackTextList[intFocusedRow]));
            SetBackTextBrush(obj, GetBackTextBrush(BackTextList[intFocusedRow]));
            SetBackTextAngle(obj, GetBackTextAngle(BackTextList[intFocusedRow]));
            // Every style value is copied from the source row, but the position is reset to 2,2
            // rather than copied.
            SetBackTextLeft(obj, 2);
            SetBackTextTop(obj, 2);
            SetBackTextDirection(obj, GetBackTextDirection(BackTextList[intFocusedRow]));
            BackTextList.Add(obj);
            DoUpdateTexts();
            mblnDataChanged = true;
        }

        private void bTextUp_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            int intCurrentPos;
            // A negative handle (no focus) gets the same "already at top" message as row 0.
            if ((intCurrentPos = tvText.FocusedRowHandle) < 0 || intCurrentPos == 0)
            {
                MessageBox.Show(Strings.AlreadyAtTop, App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            tvText.DataControl.CurrentColumn = colTextID;

            // Keeps the row above so the two entries can be swapped in place.
            var tempObj = BackTextList[intCurrentPos - 1];

            // The flag is set during the swap so handlers that check mblnLoading skip their work,
            // and the finally block clears it even if the swap throws.
            mblnLoading = true;
            try
            {
                BackTextList[intCurrentPos - 1] = BackTextList[intCurrentPos];
                BackTextList[intCurrentPos] = tempObj;
                // Records the moved row's new index.
                mintFocusedRowText = intCurrentPos - 1;
            }
            finally
            {
                mblnLoading = false;
            }

            // Ids follow list order, so they are renumbered after the swap before the redraw.
            DoReOrderText();
            DoUpdateTexts();
            mblnDataChanged = true;
        }

        private void bTextDown_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            int intCurrentPos;

            // A negative handle or the last row (Count - 1) counts as already at the bottom.
            if ((intCurrentPos = tvText.FocusedRowHandle) < 0 || intCurrentPos == BackTextList.Count - 1)
            {
                MessageBox.Show(Strings.AlreadyAtBottom, App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            tvText.DataControl.CurrentColumn = colTextID;

            var tempObj = BackTextList[intCurrentPos + 1];

            mblnLoading = true;
            try
            {
                BackTextList[intCurrentPos + 1] = BackTextList[intCurrentPos];
                BackTextList[intCurrentPos] = tempObj;
                // Records the moved row's new index, one below the old one.
                mintFocusedRowText = intCurrentPos + 1;
            }
            finally
            {
                mblnLoading = false;
            }

            DoReOrderText();
            DoUpdateTexts();
            mblnDataChanged = true;
        }

        private void bTextMove_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // The mode and target are stored in fields before the shared move handler is called
            // with null arguments.
            axisMode = AxisMode.Move;
            destObj = DestObj.Text;
            bToolsMove_ItemClick(null, null);
        }

        private void bTextRotate_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // The same pattern as move: the fields are set first, then the shared rotate handler
            // runs.
            axisMode = AxisMode.Rotate;
            destObj = DestObj.Text;
            bToolsRotate_ItemClick(null, null);
        }

        /// <summary>
        /// Rewrites ids as 1..Count in list order, e.g. [A1,B2,C3] after moving C up is [A1,C3,B2]
        /// and becomes [A1,C2,B3].
        /// </summary>
        private void DoReOrderText()
        {
            for (int i = 0; i < BackTextList.Count; i++)
                SetBackTextId(BackTextList[i], i + 1);
        }

        private void DoUpdateTexts()
        {
            // Redraws the backdrop first, then refreshes the grid.
            DoDrawBack();
            gridText.RefreshData();
        }

        private void chkQuota_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (mblnLoading) return;
            if (mintFocusedRowPrize < 0) return;
            // Only the focused prize row is refreshed here, unlike the sound handlers, which
            // refresh all grid data.
            gridPrize.RefreshRow(mintFocusedRowPrize);
            mblnDataChanged = true;
        }

        private void cmbPrizeSound_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (mblnLoading)
                return;
            if (mintFocusedRowPrize >= 0)
            {
                gridPrize.RefreshData();
                mblnDataChanged = true;
            }
        }

        private void cmbPrizeSoundType_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (mblnLoading)
                return;
            if (mintFocusedRowPrize >= 0)
            {
                // The combo's SelectedIndex is stored directly as the sound type, so item order
                // must match the cases in DoPlayPrizeSound: 0 none, 1 built-in, 2 file.
                SetPrizeDataSoundType(PrizeList[mintFocusedRowPrize], (sender as ComboBoxEdit).SelectedIndex);
                gridPrize.RefreshData();
                mblnDataChanged = true;
            }
        }

        private void cmdPrizeSoundPlay_Click(object sender, RoutedEventArgs e)
        {
            if (mintFocusedRowPrize >= 0)
                DoPlayPrizeSound(mintFocusedRowPrize);
        }

        private void cmdPrizeSoundStop_Click(object sender, RoutedEventArgs e)
        {
            // Calling PlaySound with a null sound stops any waveform sound it is playing; a sound
            // started through msoundPlayer is not touched here.
            PlaySound(null, 0, 0);
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// nextPrize must be a valid index into PrizeList; a sound type other than 0, 1 or 2 plays
        /// nothing.
        /// </summary>
        public void DoPlayPrizeSound(int nextPrize)
        {
            switch (GetPrizeDataSoundType(PrizeList[nextPrize]))
            {
                case 0:
                    break;
                case 1:
                    // SND_MEMORY makes PlaySound read the sound from the address passed, and
                    // SND_ASYNC returns at once while it plays, so that buffer must stay pinned in
                    // place until playback ends.
                    SoundFlags flags = SoundFlags.SND_MEMORY | SoundFlags.SND_ASYNC;
                    GCHandle gcHandle;
                    switch (GetPrizeDataSoundIndex(PrizeList[nextPrize]))
                    {
                        case 0:
                            gcHandle = gcPrizeHandle1.Value;
                            break;
                        case 1:
                            gcHandle = gcPrizeHandle2.Value;
                            break;
                        case 2:
                            gcHandle = gcPrizeHandle3.Value;
                            break;
                        case 3:
                            gcHandle = gcPrizeHandle4.Value;
                            break;
                        // Only sound indexes 0 to 3 map to a buffer; any other index returns
                        // without playing.
                        default:
                            return;
                    }

                    // AddrOfPinnedObject works only on a pinned handle and gives the fixed address
                    // of the buffer.
                    PlaySound(gcHandle.AddrOfPinnedObject(), 0, (uint)flags);
                    break;
                case 2:
                    try
                    {
                        // A sound file that is missing or unreadable is caught below, so the prize
                        // simply plays no sound.
                        msoundPlayer.SoundLocation = GetPrizeDataSoundFile(PrizeList[nextPrize]) as string;
                        msoundPlayer.Load();
                        // Load reads the file synchronously and Play then plays it without
                        // blocking.
                        msoundPlayer.Play();
                    }
                    catch
                    {
                    }

                    break;
            }
        }

        /// <summary>
        /// Each resource is read whole into its own byte array, and the four arrays are then pinned
        /// so their addresses stay fixed for PlaySound with SND_MEMORY.
        /// </summary>
        private void DoLoadSoundStream()
        {
            System.Windows.Resources.StreamResourceInfo streamInfo;

            try
            {
                streamInfo = Application.GetResourceStream(new Uri(Strings.ZadanSound1Uri));
                // Disposing the resource stream is safe here because its bytes have already been
                // copied into the array.
                using (streamInfo.Stream)
                {
                    bytSound1 = new byte[streamInfo.Stream.Length];
                    streamInfo.Stream.Read(bytSound1, 0, (int)streamInfo.Stream.Length);
                }

                streamInfo = Application.GetResourceStream(new Uri(Strings.ZadanSound2Uri));
                using (streamInfo.Stream)
                {
                    bytSound2 = new byte[streamInfo.Stream.Length];
                    streamInfo.Stream.Read(bytSound2, 0, (int)streamInfo.Stream.Length);
                }

                streamInfo = Application.GetResourceStream(new Uri(Strings.ZadanSound3Uri));
                using (streamInfo.Stream)
                {
                    bytSound3 = new byte[streamInfo.Stream.Length];
                    streamInfo.Stream.Read(bytSound3, 0, (int)streamInfo.Stream.Length);
                }

                streamInfo = Application.GetResourceStream(new Uri(Strings.ZadanSound4Uri));
                using (streamInfo.Stream)
                {
                    bytSound4 = new byte[streamInfo.Stream.Length];
                    streamInfo.Stream.Read(bytSound4, 0, (int)streamInfo.Stream.Length);
                }

                // Pinning happens only after all four reads succeed; an exception anywhere in the
                // block is swallowed, so no handle is allocated for any buffer.
                gcHandle1 = GCHandle.Alloc(bytSound1, GCHandleType.Pinned);
                gcHandle2 = GCHandle.Alloc(bytSound2, GCHandleType.Pinned);
                gcHandle3 = GCHandle.Alloc(bytSound3, GCHandleType.Pinned);
                gcHandle4 = GCHandle.Alloc(bytSound4, GCHandleType.Pinned);
            }
            catch
            {
            }
        }

        #endregion

        #endregion
    }
}
