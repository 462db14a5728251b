/*
 * Handlers for the window's media, settings, tab and axis controls. They clear or loop the
 * background music and video, play in-memory sounds, and set the mblnDataChanged dirty flag after
 * user edits. mblnLoading stops that flag from being set while values are filled in by code. A tab
 * change hides the axis panels, may ask for a password, and sets destObj, which tells the X/Y
 * track-bar handlers whether to move or rotate the focused egg or text row. The text toolbar adds
 * rows with default values and deletes the focused row after asking for confirmation.
 */
using System;
using System.Management; // 需添加对System.Management的引用
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Forms;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.Settings.Extension;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.NavBar;
using DevExpress.Data;

using System.Data.SQLite;
using System.Windows.Media.TextFormatting;

using Color = System.Drawing.Color;


namespace EggLottery
{
    public partial class MainWindow : Window
    {
        void cmdDeleteMusic_Click(object sender, RoutedEventArgs e)
        {
            // An empty path fails the Length > 2 check in cmdMusicPlay_Click, so play does nothing
            // until a new file is chosen.
            mstrBackMusicFile = "";
            BackMusicFile.Text = "";
            mblnDataChanged = true;
        }

        void cmdDeletePicture_Click(object sender, RoutedEventArgs e)
        {
            // DoDrawBack runs after the field is cleared, so the redraw already sees no picture.
            mpictureBack = null;
            DoDrawBack();
            mblnDataChanged = true;
        }

        void cmdDeleteVideo_Click(object sender, RoutedEventArgs e)
        {
            mstrVideoFile = "";
            // Stop and then Close release the loaded video before the background is redrawn.
            mvideoPlayer.Stop();
            mvideoPlayer.Close();
            DoDrawBack();
            mblnDataChanged = true;
        }

        public void cmdMusicPlay_Click(object sender, RoutedEventArgs e)
        {
            // The length guard skips playback for an empty path, such as after
            // cmdDeleteMusic_Click.
            if (mstrBackMusicFile.Length > 2)
            {
                try
                {
                    // Removing the handler before adding it keeps a single subscription, so
                    // repeated Play clicks do not make mediaPlayer_MediaEnded run several times
                    // each time the music ends.
                    mmediaPlayer.MediaEnded -= mediaPlayer_MediaEnded;
                    mmediaPlayer.MediaEnded += mediaPlayer_MediaEnded;
                    // A malformed or relative path makes the Uri constructor throw; the catch
                    // below shows the message and nothing plays.
                    mmediaPlayer.Open(new Uri(mstrBackMusicFile));
                    mmediaPlayer.Play();
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(
                        "操作歌词文件出现错误：" + ex.Message, App.Title,
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        void mediaPlayer_MediaEnded(object sender, EventArgs e)
        {
            // Rewinding to zero and playing again loops the music until cmdMusicStop_Click stops
            // it.
            mmediaPlayer.Position = new TimeSpan(0, 0, 0);
            mmediaPlayer.Play();
        }

        void videoPlayer_MediaEnded(object sender, EventArgs e)
        {
            // The video loops the same way as the music.
            mvideoPlayer.Position = new TimeSpan(0, 0, 0);
            mvideoPlayer.Play();
        }

        void cmdMusicStop_Click(object sender, RoutedEventArgs e)
        {
            // Only playback stops; the file stays open and MediaEnded stays subscribed until the
            // next play click re-registers it.
            mmediaPlayer.Stop();
        }

        public void cmdSoundPlay_Click(object sender, RoutedEventArgs e)
        {
            SoundFlags Flags;
            // SND_ASYNC returns at once, and SND_MEMORY makes the first argument a pointer to a
            // sound image in memory, here the address of a pinned buffer.
            Flags = SoundFlags.SND_ASYNC | SoundFlags.SND_MEMORY;
            // Index 0, or any index above 4, matches no case, so nothing plays.
            switch (cmbZadanSound.SelectedIndex)
            {
                case (1):
                    PlaySound(gcHandle1.Value.AddrOfPinnedObject(), UIntPtr.Zero, (uint)Flags);
                    break;
                case (2):
                    PlaySound(gcHandle2.Value.AddrOfPinnedObject(), UIntPtr.Zero, (uint)Flags);
                    break;
                case (3):
                    PlaySound(gcHandle3.Value.AddrOfPinnedObject(), UIntPtr.Zero, (uint)Flags);
                    break;
                case (4):
                    PlaySound(gcHandle4.Value.AddrOfPinnedObject(), UIntPtr.Zero, (uint)Flags);
                    break;
            }
        }

        void cmdSoundStop_Click(object sender, RoutedEventArgs e)
        {
            // A null sound with flags 0 stops any sound PlaySound is currently playing.
            PlaySound(null, UIntPtr.Zero, 0);
        }

        void ComboBoxEdit_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // While fields are loaded by code, selection changes must not mark the data as
            // changed.
            if (mblnLoading == true)
            {
                return;
            }
            mblnDataChanged = true;
        }

        void ResetRadioButton_Click(object sender, RoutedEventArgs e)
        {
            // Each checked option enables its own control and disables the other two: All enables
            // sptResetWaitAll, One enables sptResetWaitOne, Manually enables cmbResetKey.
            bool? IsChecked;
            IsChecked = optResetAll.IsChecked;
            if (IsChecked.Value == true)
            {
                sptResetWaitAll.IsEnabled = true;
                sptResetWaitOne.IsEnabled = false;
                cmbResetKey.IsEnabled = false;
            }
            IsChecked = optResetOne.IsChecked;
            if (IsChecked.Value == true)
            {
                sptResetWaitAll.IsEnabled = false;
                sptResetWaitOne.IsEnabled = true;
                cmbResetKey.IsEnabled = false;
            }
            IsChecked = optResetManually.IsChecked;
            if (IsChecked.Value == true)
            {
                sptResetWaitAll.IsEnabled = false;
                sptResetWaitOne.IsEnabled = false;
                cmbResetKey.IsEnabled = true;
            }
            // Enable states update even while loading, so loaded settings show the right controls,
            // but the dirty flag is set only for user clicks.
            if (mblnLoading == false)
            {
                mblnDataChanged = true;
            }
        }

        void SpinEdit_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (mblnLoading == true)
            {
                return;
            }
            mblnDataChanged = true;
        }

        void tabGroup_SelectedItemChanged(object sender, DevExpress.Xpf.Docking.Base.SelectedItemChangedEventArgs e)
        {
            bool? IsChecked;
            string strName;
            // The axis panels are hidden on every tab change, even when the method returns early
            // below.
            DoHideAxis();
            if (e.Item == null)
            {
                return;
            }
            // With no previous item, such as on the first selection, the password check and the
            // destObj update are both skipped.
            if (e.OldItem == null)
            {
                return;
            }
            // Tab 1 needs the password only when a project file is open; the panels stay disabled
            // while the dialog is shown.
            if (tabGroup.SelectedTabIndex == 1
                && App.ProjectFile.Length > 0)
            {
                this.panelEgg.IsEnabled = false;
                this.panelText.IsEnabled = false;
                this.panelMusic.IsEnabled = false;
                this.panelBackground.IsEnabled = false;
                this.panelOther.IsEnabled = false;
                frmPassword frm = new frmPassword();
                frm.Owner = this;
                IsChecked = frm.ShowDialog();
                if (IsChecked == true)
                {
                    // On a wrong password the selection moves away and the method returns before
                    // destObj is updated.
                    if (App.PasswordEntered != App.Password)
                    {
                        tabGroup.SelectedTabIndex = 0;
                        System.Windows.MessageBox.Show((string)BoxInt(27722), App.Title,
                            MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        tabGroup.SelectedTabIndex = 5;
                        return;
                    }
                }
                else
                {
                    // On cancel the selection moves to tab 5, but execution continues using
                    // e.Item.
                    tabGroup.SelectedTabIndex = 5;
                }
            }

            // The panel name chooses the target of the axis edits; any other panel gives None,
            // which the axis handlers ignore.
            strName = e.Item.Name;
            if (strName == "panelText")
            {
                destObj = DestObj.Text;
            }
            else if (strName == "panelEgg")
            {
                destObj = DestObj.Egg;
            }
            else
            {
                destObj = DestObj.None;
            }
            this.panelEgg.IsEnabled = true;
            this.panelText.IsEnabled = true;
            this.panelMusic.IsEnabled = true;
            this.panelBackground.IsEnabled = true;
            this.panelOther.IsEnabled = true;
        }

        void DoHideAxis()
        {
            panMode.Visibility = System.Windows.Visibility.Collapsed;
            panXAxis.Visibility = Visibility.Collapsed;
            panYAxis.Visibility = Visibility.Collapsed;
        }

        void tbeXAxis_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (axisMode == AxisMode.Move)
            {
                if (destObj == DestObj.Egg)
                {
                    // The X value is used directly as the egg's left position; the egg is then
                    // moved and the egg display refreshed.
                    EggList[mintFocusedRowEgg].EggLeft = (double)e.NewValue;
                    DoMoveEgg(mintFocusedRowEgg);
                    DoUpdateEggs();
                    mblnDataChanged = true;
                }
                if (destObj == DestObj.Text)
                {
                    BackTextList[mintFocusedRowText].Left = (double)e.NewValue;
                    DoUpdateTexts();
                    mblnDataChanged = true;
                }
            }
            else if (axisMode == AxisMode.Rotate)
            {
                if (destObj == DestObj.Text)
                {
                    // The track value is divided by 10, so 450 gives an angle of 45. In rotate
                    // mode only text is changed.
                    BackTextList[mintFocusedRowText].TextAngle = (double)e.NewValue / 10;
                    DoUpdateTexts();
                    mblnDataChanged = true;
                }
            }
        }

        void tbeYAxis_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (axisMode == AxisMode.Move)
            {
                if (destObj == DestObj.Egg)
                {
                    // Y is inverted so the bar's top end means a small Top. For example, Maximum
                    // 600 and value 100 give Top 500.
                    EggList[mintFocusedRowEgg].EggTop = tbeYAxis.Maximum - (double)e.NewValue;
                    DoMoveEgg(mintFocusedRowEgg);
                    DoUpdateEggs();
                    mblnDataChanged = true;
                }
                if (destObj == DestObj.Text)
                {
                    BackTextList[mintFocusedRowText].Top = tbeYAxis.Maximum - (double)e.NewValue;
                    DoUpdateTexts();
                    mblnDataChanged = true;
                }
            }
        }

        void bTextAdd_ItemClick(object sender, ItemClickEventArgs e)
        {
            // 一、增加一行
            BackTextData Row = new BackTextData();
            // The ID is the next number after the row count, so 3 rows give ID 4.
            Row.TextID = BackTextList.Count + 1;
            Row.TextContent = "要显示的文字";
            Row.mFontName = "微软雅黑";
            Row.FontSize = 32;

            Row.FontBold = false;
            Row.FontItalic = false;
            // The colour is stored both as a string and as a brush, so the saved value and the
            // drawn text match.
            Row.TextColor = Brushes.Black.ToString();
            Row.brushTextColor = Brushes.Black;

            Row.TextAngle = 0;
            Row.Left = 2;
            Row.Top = 2;
            Row.TextDirection = 1;

            BackTextList.Add(Row);
            DoUpdateTexts();
            mblnDataChanged = true;
        }

        void bTexteDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A negative handle means no data row is focused, so an information message is shown
            // instead.
            if (tvText.FocusedRowHandle >= 0)
            {
                if (System.Windows.MessageBox.Show("确定要删除当前这一行文字吗？", App.Title,
                    MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    return;
                }

                // mblnLoading is set during the delete and refresh, so handlers fired by the grid
                // do not mark changes part-way through; the flag is set once at the end.
                mblnLoading = true;

                // 一、删除一行
                tvText.DeleteRow(tvText.FocusedRowHandle);

                // 二、重新排现行号
                DoReOrderText();

                // 三、刷新界面
                gridText.RefreshData();
                mblnLoading = false;
                DoHideAxis();
                // After the refresh, the current column is reset to the text content column.
                tvText.DataControl.CurrentColumn = gridText.Columns["TextContent"];
                DoUpdateTexts();
                mblnDataChanged = true;
            }
            else
            {
                System.Windows.MessageBox.Show("表格中已经没有一行数据，请注意不能再删除数据了", App.Title,
                    MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }
    }
}
