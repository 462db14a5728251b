/*
 * Handles the window's file commands: closing, starting a new project, opening a saved one,
 * exiting, opening the help page, and a password-protected advanced prize dialog. DoQuerySave is
 * the shared gate: closing, New and Open each call it first and stop when it returns Cancel. New
 * puts every editor control, list and player back to defaults, then seeds one egg and two prizes.
 * Open picks a file and hands the loading to DoOpenProject.
 */
using DevExpress.Xpf.Bars;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EggLottery
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            switch (DoQuerySave())
            {
                case MessageBoxResult.Cancel:
                    // Setting e.Cancel keeps the window open, so unsaved edits survive a Cancel
                    // answer.
                    e.Cancel = true;
                    return;
                default:
                    break;
            }

            if (App.LicenseType() == License_Type.Shareware)
            {
                // For shareware, the encrypted current date is written only when the stored value
                // is shorter than seven characters or the product ID equals the fixed value;
                // otherwise the existing value is kept across closes.
                if (Properties.Settings.Default.Resource.Length < 7 || App.LicenseProductID == "33816")
                {
                    Properties.Settings.Default.Resource = (string)EncryptText(DateTime.Now.ToString("yyyyMMdd"));
                    Properties.Settings.Default.Save();
                }
            }
        }


        /// <summary>
        /// Returns No without asking when nothing changed. On Yes it runs the save handler, and if
        /// mblnDataChanged is still true afterwards (the save did not complete), it turns the
        /// answer into Cancel so callers abort. On No it clears the flag, so a later prompt in the
        /// same session is not repeated.
        /// </summary>
        private MessageBoxResult DoQuerySave()
        {
            MessageBoxResult result = MessageBoxResult.No;
            if (mblnDataChanged)
            {
                result = MessageBox.Show("データが変更されています。\r\nこのまま終了すると変更内容がすべて失われます。\r\n保存してから終了しますか？", App.Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    // Calls the save handler directly, passing null for the sender and event
                    // arguments.
                    bFileSave_ItemClick(null, null);
                    if (mblnDataChanged)
                    {
                        result = MessageBoxResult.Cancel;
                    }
                }
                else if (result == MessageBoxResult.No)
                {
                    mblnDataChanged = false;
                }
            }
            return result;
        }

        private void bHelpWeb_ItemClick(object sender, ItemClickEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://egglottery.example/wiki") { UseShellExecute = true });
        }

        private void bFileAdvancedPrize_ItemClick(object sender, ItemClickEventArgs e)
        {
            frmPassword mForm = new frmPassword();
            mForm.Owner = this;
            // ShowDialog returns a nullable bool, so both false and null abort here.
            var result = mForm.ShowDialog();
            if (result != true)
            {
                return;
            }
            // The dialog leaves the typed text in App.PasswordEntered, and it is compared with
            // App.Password.
            if (App.PasswordEntered != App.Password)
            {
                MessageBox.Show("パスワードが正しくありません。", App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            frmAdvancedPrize mForm2 = new frmAdvancedPrize();
            mForm2.Owner = this;
            mForm2.ShowDialog();
        }

        private void bFileExit_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Close();
        }

        private void bFileNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (DoQuerySave() == MessageBoxResult.Cancel)
            {
                return;
            }
            // An empty path marks the project as never saved.
            App.ProjectFile = "";

            this.Title = App.Title;

            mpictureBack = null;
            mstrBackMusicFile = "";
            BackMusicFile.Text = "（指定なし）";
            cmbZadanSound.SelectedIndex = 1;
            cmbZadanEffect.SelectedIndex = 0;
            this.mmediaPlayer.Stop();
            this.mmediaPlayer.Close();
            mstrVideoFile = "";
            this.mvideoPlayer.Stop();
            this.mvideoPlayer.Close();
            this.imgBack.Source = null;
            groupProperity.Visibility = Visibility.Visible;
            bScaleSlider.IsEnabled = true;

            optResetAll.IsChecked = true;
            sptResetWaitAll.Value = 5;
            sptResetWaitOne.Value = 5;
            cmbResetKey.SelectedIndex = 0;

            chkFullScreen.IsChecked = true;
            sptWindowLeft.Value = 0;
            sptWindowTop.Value = 0;
            // The default window size is the primary monitor's size, and cmdApplyCanvasSize_Click
            // then applies these values to the canvas.
            var s = System.Windows.Forms.SystemInformation.PrimaryMonitorSize;
            sptWindowWidth.Value = s.Width;
            sptWindowHeight.Value = s.Height;
            cmdApplyCanvasSize_Click(null, null);

            BackColor.Color = Colors.White;
            cvBack.Background = Brushes.White;

            sptVideoLeft.Value = 0;
            sptVideoTop.Value = 0;
            sptVideoWidth.Value = 640;
            sptVideoHeight.Value = 480;

            // Starting at index 0 removes every egg image added to the canvas.
            DoRemoveAddedImageControl(0);

            EggList.Clear();
            BackTextList.Clear();
            PrizeList.Clear();

            // -1 means no row is focused in any of the three grids.
            mintFocusedRowPrize = -1;
            mintFocusedRowText = -1;
            mintFocusedRowEgg = -1;

            tbeZadanTransferSpeed.Value = 1;
            tbePrizePictureMaxSize.Value = 0.8;
            tbePrizeTransferSpeed.Value = 1;

            optDrawControlTime.IsChecked = true;
            sptDrawControlTime.Value = 5;
            cmbDrawControlKey.EditValue = "Space";

            cmbPrizePictureStayAlign.SelectedIndex = 1;
            chkHidePrizePicture.IsChecked = false;
            tbeCuiziScale.Value = 0.6;

            // Adds one default egg to the freshly cleared list.
            bEggAdd_ItemClick(null, null);

            cmbCuiziType.SelectedIndex = 0;
            CuiziColor.Color = (Color)ColorConverter.ConvertFromString("#FFFF00"); // 黄色
            DoDrawCuizi(cmbCuiziType.SelectedIndex, tbeCuiziScale.Value);
            // Centres the 200-pixel preview using the canvas's last laid-out size; for example, a
            // width of 1920 gives a left of 860.
            imgCuiziPreview.SetValue(Canvas.LeftProperty, (cvBack.ActualWidth - 200) / 2);
            imgCuiziPreview.SetValue(Canvas.TopProperty, (cvBack.ActualHeight - 200) / 2);

            // One BitmapImage is shared by both default prizes.
            BitmapImage prizePicture = new BitmapImage(new Uri("pack://application:,,,/Resources/Prize.png"));
            // Creates two prizes with IDs 1 and 2, named 賞品1 and 賞品2, each with a ratio of 100.
            for (int i = 0; i < 2; i++)
            {
                PrizeData prize = new PrizeData();
                prize.PrizeID = i + 1;
                prize.PrizeName = "賞品" + (i + 1).ToString();
                prize.PrizeRatio = 100;
                prize.PresentTime = DateTime.Now;
                prize.Quota = false;
                prize.Picture = prizePicture;
                prize.SoundType = 0;
                prize.SoundFileTitle = "";
                prize.SoundFile = "";
                prize.SoundIndex = 0;
                prize.VoucherID = 0;
                prize.VoucherSelectedIndex = 0;
                PrizeList.Add(prize);
            }

            gridEgg.RefreshData();
            gridPrize.RefreshData();
            gridText.RefreshData();

            tabGroup.SelectedTabIndex = 0;
            DoDrawBack();
            // The new project counts as changed, so closing or opening another file will prompt to
            // save it.
            mblnDataChanged = true;
        }

        /// <summary>
        /// Removes images named imgEgg{n} from intFromIndex upwards, stopping at the first name not
        /// found or after index 99. For example, from 0 with imgEgg0 to imgEgg2 registered, three
        /// are removed and the loop stops at imgEgg3. Each name is also unregistered so it can be
        /// registered again later.
        /// </summary>
        private void DoRemoveAddedImageControl(int intFromIndex)
        {
            int intPictureControlIndex = intFromIndex;
            while (intPictureControlIndex < 100)
            {
                var ctrl = cvBack.FindName("imgEgg" + intPictureControlIndex.ToString());
                if (ctrl is Image)
                {
                    this.cvBack.Children.Remove((Image)ctrl); //画像のコントロール削除
                    cvBack.UnregisterName("imgEgg" + intPictureControlIndex.ToString());
                }
                else
                {
                    break;
                }
                intPictureControlIndex++;
            }
        }

        private void bFileOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (DoQuerySave() == MessageBoxResult.Cancel)
            {
                return;
            }
            string FileName = "";
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "開くファイルを選択してください";
            ofd.DefaultExt = "egg";
            ofd.Filter = "抽選機プロジェクトファイル(*.egg)|*.egg";
            var result = ofd.ShowDialog();
            if (result == false)
            {
                return;
            }
            FileName = ofd.FileName;
            DoOpenProject(FileName);
            // Once loading is done, the current target is set back to eggs.
            destObj = DestObj.Egg;
        }

    }
}
