using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Data.SQLite;

namespace EggLottery
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Action
        private void DoSaveProject()
        {

            clsProject data = new clsProject();
            data.DeleteAll();
            data.EnableSave = true;
            data.Name = "";
            data.FullScreen = (bool)chkFullScreen.IsChecked;
            data.Width = (int)sptWindowWidth.Value;
            data.Height = (int)sptWindowHeight.Value;
            data.Left = (int)sptWindowLeft.Value;
            data.Top = (int)sptWindowTop.Value;
            data.BackColor = BackColor.Color.ToString();
            data.BackPicture = mpictureBack;
            data.BackVideoWidth = (int)sptVideoWidth.Value;
            data.BackVideoHeight = (int)sptVideoHeight.Value;
            data.BackVideoLeft = (int)sptVideoLeft.Value;
            data.BackVideoTop = (int)sptVideoTop.Value;
            data.BackMusic = mstrBackMusicFile;
            data.BackMusicLoop = true;
            data.ZadanSound = cmbZadanSound.SelectedIndex;
            data.ZadanAction = cmbZadanEffect.SelectedIndex;
            data.ZadanSpeed = tbeZadanTransferSpeed.Value;
            data.PrizeIamgeAction = cmbPrizePictureStayAlign.SelectedIndex;
            data.PrizeIamgeHide = (bool)chkHidePrizePicture.IsChecked;
            data.PrizeIamgeSize = (double)tbePrizePictureMaxSize.Value;
            data.PrizeIamgeSpeed = (double)tbePrizeTransferSpeed.Value;
            data.CuiziType = cmbCuiziType.SelectedIndex;
            data.CuiziColor = CuiziColor.Color.ToString();
            data.CuiziScale = tbeCuiziScale.Value;
            if (optDrawControlTime.IsChecked == true)
            {
                data.DrawControl = 0;
            }
            if (optDrawControlKey.IsChecked == true)
            {
                data.DrawControl = 1;
            }
            data.DrawControlTime = (int)sptDrawControlTime.Value;
            data.DrawControlKey = cmbDrawControlKey.Text;
            if (optResetAll.IsChecked == true)
            {
                data.ResetType = 0;
            }
            if (optResetOne.IsChecked == true)
            {
                data.ResetType = 1;
            }
            if (optResetManually.IsChecked == true)
            {
                data.ResetType = 2;
            }
            data.ResetWaitTime = (int)sptResetWaitAll.Value;
            data.ResetWait = (int)sptResetWaitOne.Value;
            data.ResetKey = cmbResetKey.Text;
            data.Password = App.Password;
            if (mstrVideoFile != null && File.Exists(mstrVideoFile) == true)
            {
                using (FileStream fs = new FileStream(mstrVideoFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    if (fs.Length > 100000000)
                    {
                        System.Windows.MessageBox.Show("Video size is more than 100MB, will not be save in project file!", App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        data.BackVideo = "";
                    }
                    else
                    {
                        data.BackVideo = mstrVideoFile;
                    }
                }
            }
            else
            {
                data.BackVideo = "";
            }
            data.Save();
        }
        private void DoSaveEggs()
        {
            new Egg2().DeleteAll();
            int intIndex;
            for(intIndex = 0; intIndex <= EggList.Count - 1; intIndex++)
            {
                Egg2 data = new Egg2();
                data.EnableSave = true;
                data.No = intIndex + 1;
                data.Left = EggList[intIndex].Left;
                data.Top = EggList[intIndex].Top;
                data.SizeWidth = EggList[intIndex].SizeWidth;
                data.Color = EggList[intIndex].Color;
                if (EggList[intIndex].EggText == null)
                {
                    EggList[intIndex].EggText = "";
                }
                data.EggText = EggList[intIndex].EggText;
                data.FontName = EggList[intIndex].FontName;
                data.TextSize = EggList[intIndex].TextSize;
                data.FontBold = EggList[intIndex].FontBold;
                data.FontItalic = EggList[intIndex].FontItalic;
                data.TextColor = EggList[intIndex].TextColor;
                data.TextDirection = EggList[intIndex].TextDirection;
                data.PictureEgg = EggList[intIndex].PictureEgg;
                data.PictureLeft = EggList[intIndex].PictureLeft;
                data.PictureTop = EggList[intIndex].PictureTop;
                data.PictureScale = EggList[intIndex].PictureScale;
                data.Save();
            }
        }
        private void DoSavePrizes()
        {
            new clsPrize().DeleteAll();
            if (License_Type.HASP == DLLHasp_Data.CheckLicence() || License_Type.HASPSpecial == DLLHasp_Data.CheckLicence())
            {
                clsHASP realTimeClockHasp = new clsHASP();
                if ((((int)realTimeClockHasp.GetRealTime(16)) - 69) != 0)
                {
                    return;
                }
            }
            if (License_Type.Hire == DLLHasp_Data.CheckLicence() || License_Type.HireSpecial == DLLHasp_Data.CheckLicence())
            {
                if (App.ActivationLicense.Length < 30)
                {
                    return;
                }
                if (App.ActivationLicense.Substring(27, 1) != "~")
                {
                    return;
                }
            }
            int intIndex;
            for (intIndex = 0; intIndex <= PrizeList.Count - 1; intIndex++)
            {
                clsPrize data = new clsPrize();
                data.EnableSave = true;
                data.No = intIndex + 1;
                data.Name = PrizeList[intIndex].Name;
                data.Ratio = PrizeList[intIndex].Ratio;
                data.PresentTime = PrizeList[intIndex].PresentTime;
                data.Quota = PrizeList[intIndex].Quota;
                data.Picture = PrizeList[intIndex].Picture;
                data.VoucherID = PrizeList[intIndex].VoucherID;
                data.Save();
            }
        }
        private void DoSavePrizeSound()
        {
            new clsPrizeSound().DeleteAll();
            int intIndex;
            for (intIndex = 0; intIndex <= PrizeList.Count - 1; intIndex++)
            {
                clsPrizeSound data = new clsPrizeSound();
                data.EnableSave = true;
                data.No = intIndex + 1;
                data.SoundType = PrizeList[intIndex].SoundType;
                data.SoundIndex = PrizeList[intIndex].SoundIndex;
                data.SoundFile = PrizeList[intIndex].SoundFile;
                data.Save();
            }
        }
        private void DoSaveTexts()
        {
            new clsText().DeleteAll();
            int intIndex;
            for (intIndex = 0; intIndex <= BackTextList.Count - 1; intIndex++)
            {
                clsText data = new clsText();
                data.EnableSave = true;
                data.No = intIndex + 1;
                data.Text = BackTextList[intIndex].Text;
                data.FontFamily = BackTextList[intIndex].FontFamily;
                data.FontSize = BackTextList[intIndex].FontSize;
                data.FontBold = BackTextList[intIndex].FontBold;
                data.FontItalic = BackTextList[intIndex].FontItalic;
                data.Color = BackTextList[intIndex].Color;
                data.Angle = BackTextList[intIndex].Angle;
                data.Left = BackTextList[intIndex].Left;
                data.Top = BackTextList[intIndex].Top;
                data.Direction = BackTextList[intIndex].Direction;
                data.Save();
            }
        }
        public void DoOpenProject(string strFile)
        {
            if ((File.GetAttributes(strFile) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                System.Windows.MessageBox.Show(string.Format("File {0} is Read only, Can not be open:", strFile), App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (DoQuerySave() == System.Windows.MessageBoxResult.Cancel)
            {
                return;
            }
            mblnDataChanged = false;
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            mblnLoading = true;
            DoCloseProject();
            try
            {
                App.ConnectionProject = new SQLiteConnection("Data Source=" + strFile);
                App.ConnectionProject.Open();
                AlterTables();
                DoGetProject();
                DoGetVouchers();
                DoGetPrizes();
                DoGetPrizeSound();
                DoGetEggs();
                DoGetBackTexts();
                DoDrawBack();
                groupProperity.Visibility = Visibility.Visible;
                bScaleSlider.IsEnabled = true;
                App.ProjectFile = strFile;
                this.Title = string.Concat(App.Title, " - ", strFile);                
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Project file is any of error, can't be open: " + ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                Mouse.OverrideCursor = null;
                mblnLoading = false;
                mblnDataChanged = false;
            }
        }
        #endregion
    }
}
