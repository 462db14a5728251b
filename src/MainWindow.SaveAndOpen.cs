/*
 * Writes the window's current settings and lists into the project database and opens a project
 * file from disk. Each save method first deletes all rows of its table, then inserts one new
 * record per item, so rows are rebuilt rather than updated. Prize, prize-sound, egg and text rows
 * are numbered from 1 by their list position, which keeps prize rows and their sound rows matched
 * by PrizeID. Opening swaps in a new SQLite connection on App.ConnectionProject and then loads
 * each table in a fixed order while the loading flag is set.
 */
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
        /// <summary>
        /// Builds a single project row from the settings controls and saves it; DeleteAll runs
        /// first, so the table ends up holding only this row.
        /// </summary>
        private void DoSaveProject()
        {

            clsProject data = new clsProject();
            data.DeleteAll();
            data.NewRecord = true;
            data.ProjectName = "";
            // Spinner values are cast to int here, so any fractional part is dropped, for example
            // 800.7 is stored as 800.
            data.FullScreen = (bool)chkFullScreen.IsChecked;
            data.WindowWidth = (int)sptWindowWidth.Value;
            data.WindowHeight = (int)sptWindowHeight.Value;
            data.WindowLeft = (int)sptWindowLeft.Value;
            data.WindowTop = (int)sptWindowTop.Value;
            data.BackColor = BackColor.Color.ToString();
            data.BackPicture = mpictureBack;
            data.VideoWidth = (int)sptVideoWidth.Value;
            data.VideoHeight = (int)sptVideoHeight.Value;
            data.VideoLeft = (int)sptVideoLeft.Value;
            data.VideoTop = (int)sptVideoTop.Value;
            data.BackMusicFile = mstrBackMusicFile;
            data.BackMusicLoop = true;
            data.ZadanSound = cmbZadanSound.SelectedIndex;
            data.ZadanEffect = cmbZadanEffect.SelectedIndex;
            data.ZadanTransferSpeed = tbeZadanTransferSpeed.Value;
            data.PrizePictureStayAlign = cmbPrizePictureStayAlign.SelectedIndex;
            data.HidePrizePicture = (bool)chkHidePrizePicture.IsChecked;
            data.PrizePictureMaxSize = (double)tbePrizePictureMaxSize.Value;
            data.PrizeTransferSpeed = (double)tbePrizeTransferSpeed.Value;
            data.CuiziType = cmbCuiziType.SelectedIndex;
            data.CuiziColor = CuiziColor.Color.ToString();
            data.CuiziScale = tbeCuiziScale.Value;
            // The draw-control radio buttons map to 0 (time) or 1 (key); if neither is checked,
            // DrawControlMode keeps whatever value clsProject starts with.
            if (optDrawControlTime.IsChecked == true)
            {
                data.DrawControlMode = 0;
            }
            if (optDrawControlKey.IsChecked == true)
            {
                data.DrawControlMode = 1;
            }
            data.DrawControlTime = (int)sptDrawControlTime.Value;
            data.DrawControlKey = cmbDrawControlKey.Text;
            // The reset radio buttons map to 0 (reset all), 1 (reset one) or 2 (reset manually).
            if (optResetAll.IsChecked == true)
            {
                data.ResetMode = 0;
            }
            if (optResetOne.IsChecked == true)
            {
                data.ResetMode = 1;
            }
            if (optResetManually.IsChecked == true)
            {
                data.ResetMode = 2;
            }
            data.ResetWaitAll = (int)sptResetWaitAll.Value;
            data.ResetWaitOne = (int)sptResetWaitOne.Value;
            data.ResetKey = cmbResetKey.Text;
            data.Password = App.Password;
            // The video path is stored only when it names an existing file of at most 100,000,000
            // bytes; a null or missing path is stored as an empty string.
            if (mstrVideoFile != null && File.Exists(mstrVideoFile) == true)
            {
                // FileShare.ReadWrite lets the length be read even while another handle has the
                // file open for writing.
                using (FileStream fs = new FileStream(mstrVideoFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // For example, a 150,000,000-byte file triggers the warning and stores an
                    // empty path, while a file of exactly 100,000,000 bytes is kept.
                    if (fs.Length > 100000000)
                    {
                        System.Windows.MessageBox.Show("Video size is more than 100MB, will not be save in project file!", App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                        data.VideoFile = "";
                    }
                    else
                    {
                        data.VideoFile = mstrVideoFile;
                    }
                }
            }
            else
            {
                data.VideoFile = "";
            }
            data.Save();
        }
        /// <summary>
        /// Rebuilds the egg table with one row per EggList entry, in list order.
        /// </summary>
        private void DoSaveEggs()
        {
            new clsEgg().DeleteAll();
            int intIndex;
            for(intIndex = 0; intIndex <= EggList.Count - 1; intIndex++)
            {
                clsEgg data = new clsEgg();
                data.NewRecord = true;
                data.EggID = intIndex + 1;
                data.EggLeft = EggList[intIndex].EggLeft;
                data.EggTop = EggList[intIndex].EggTop;
                data.EggWidth = EggList[intIndex].EggWidth;
                data.EggColor = EggList[intIndex].EggColor;
                // A null Text is replaced with an empty string on the list item itself, so the
                // in-memory egg changes too, not just the saved row.
                if (EggList[intIndex].Text == null)
                {
                    EggList[intIndex].Text = "";
                }
                data.Text = EggList[intIndex].Text;
                data.FontName = EggList[intIndex].mFontName;
                data.FontSize = EggList[intIndex].FontSize;
                data.FontBold = EggList[intIndex].FontBold;
                data.FontItalic = EggList[intIndex].FontItalic;
                data.TextColor = EggList[intIndex].TextColor;
                data.TextDirection = EggList[intIndex].TextDirection;
                data.Picture = EggList[intIndex].Picture;
                data.PictureLeft = EggList[intIndex].PictureLeft;
                data.PictureTop = EggList[intIndex].PictureTop;
                data.PictureScale = EggList[intIndex].PictureScale;
                data.Save();
            }
        }
        /// <summary>
        /// Rebuilds the prize table from PrizeList, but only after the licence checks below pass.
        /// </summary>
        private void DoSavePrizes()
        {
            new clsPrize().DeleteAll();
            // The table has already been cleared, so returning from either licence check leaves no
            // prize rows saved. DoSavePrizeSound does not repeat these checks.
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
                // The length test runs before Substring(27, 1), which needs at least 28
                // characters; any key shorter than 30 characters returns here before that call.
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
                data.NewRecord = true;
                data.PrizeID = intIndex + 1;
                data.PrizeName = PrizeList[intIndex].PrizeName;
                data.PrizeRatio = PrizeList[intIndex].PrizeRatio;
                data.PresentTime = PrizeList[intIndex].PresentTime;
                data.Quota = PrizeList[intIndex].Quota;
                data.Picture = PrizeList[intIndex].Picture;
                data.VoucherID = PrizeList[intIndex].VoucherID;
                data.Save();
            }
        }
        /// <summary>
        /// Writes one sound row per prize, using the same index-plus-one PrizeID that DoSavePrizes
        /// uses, so each sound lines up with the prize at the same list position.
        /// </summary>
        private void DoSavePrizeSound()
        {
            new clsPrizeSound().DeleteAll();
            int intIndex;
            for (intIndex = 0; intIndex <= PrizeList.Count - 1; intIndex++)
            {
                clsPrizeSound data = new clsPrizeSound();
                data.NewRecord = true;
                data.PrizeID = intIndex + 1;
                data.SoundType = PrizeList[intIndex].SoundType;
                data.SoundIndex = PrizeList[intIndex].SoundIndex;
                data.SoundFile = PrizeList[intIndex].SoundFile;
                data.Save();
            }
        }
        /// <summary>
        /// Rebuilds the text table from BackTextList, taking content, font, colour, angle, position
        /// and direction from each entry.
        /// </summary>
        private void DoSaveTexts()
        {
            new clsText().DeleteAll();
            int intIndex;
            for (intIndex = 0; intIndex <= BackTextList.Count - 1; intIndex++)
            {
                clsText data = new clsText();
                data.NewRecord = true;
                data.ID = intIndex + 1;
                data.Content = BackTextList[intIndex].TextContent;
                data.FontName = BackTextList[intIndex].mFontName;
                data.FontSize = BackTextList[intIndex].FontSize;
                data.FontBold = BackTextList[intIndex].FontBold;
                data.FontItalic = BackTextList[intIndex].FontItalic;
                data.Color = BackTextList[intIndex].TextColor;
                data.Angle = BackTextList[intIndex].TextAngle;
                data.Left = BackTextList[intIndex].Left;
                data.Top = BackTextList[intIndex].Top;
                data.Direction = BackTextList[intIndex].TextDirection;
                data.Save();
            }
        }
        /// <summary>
        /// Opens the project database at strFile and loads it into the window. It refuses read-only
        /// files, and it stops if the user cancels the save prompt for the current project.
        /// </summary>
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
            // mblnLoading is raised before the old project is closed and the new one loaded, and
            // it is lowered again in finally, whether loading succeeds or throws.
            mblnDataChanged = false;
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            mblnLoading = true;
            DoCloseProject();
            try
            {
                // The connection string is just the file path. The open connection replaces
                // App.ConnectionProject, which the table classes and DoGet methods share.
                App.ConnectionProject = new SQLiteConnection("Data Source=" + strFile);
                App.ConnectionProject.Open();
                // Tables are altered before any reads, so the DoGet calls below find the columns
                // they expect even in older project files.
                App.DoAlterTables();
                // Loading follows a fixed order: project settings, vouchers, prizes, prize sounds,
                // eggs, background texts, and finally the background is drawn.
                DoGetProject();
                DoGetVouchers();
                DoGetPrizes();
                DoGetPrizeSound();
                DoGetEggs();
                DoGetBackTexts();
                DoDrawBack();
                mintFocusedRowEgg = tvEgg.FocusedRowHandle;
                mintFocusedRowPrize = tvPrize.FocusedRowHandle;
                mintFocusedRowText = tvText.FocusedRowHandle;
                groupProperity.Visibility = Visibility.Visible;
                bScaleSlider.IsEnabled = true;
                // App.ProjectFile and the title are set only after every load step has succeeded,
                // so a failed open does not record the new path.
                App.ProjectFile = strFile;
                this.Title = string.Concat(App.Title, " - ", strFile);                
            }
            catch (Exception ex)
            {
                // Any exception from opening or loading ends up here as a warning, and the finally
                // block still restores the cursor and flags.
                System.Windows.MessageBox.Show("Project file is any of error, can't be open: " + ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                Mouse.OverrideCursor = null;
                mblnLoading = false;
                // Clearing the flag again after loading means the opened project is treated as
                // unchanged, whatever happened during the load.
                mblnDataChanged = false;
            }
        }
        #endregion
    }
}
