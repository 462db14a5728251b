/*
 * Handlers for the main window's file and help menu commands. Saving writes the whole project into
 * a SQLite file. If no project file is set yet, it first asks for a path, replaces any existing
 * file there and creates the tables. Starting a draw runs license checks, saves unsaved changes,
 * then builds and sizes the lottery window from the current settings and shows it modally. After
 * the draw it reloads the eggs, background and sound. Other handlers open password, record,
 * voucher, sample and about windows owned by this window.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Data;
using System.Data.SQLite;
using System.Data.Odbc;
using System.IO;
using System.Media;
using Microsoft.Win32;
using DevExpress.Xpf.Docking;
using DevExpress.Data;
using System.Printing;
using System.Management;

namespace EggLottery
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window
  {
    #region private void bFileSave_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)

    private void bFileSave_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
    {
      // Check drawing parameters
      bool? blnResult;
      // The draw control key and the reset key must not be the same when both the control key
      // option and manual reset are chosen. In that case saving stops and tab 5 is selected so the
      // user can change the settings.
      if (cmbDrawControlKey.Text == cmbResetKey.Text)
      {
        blnResult = optDrawControlKey.IsChecked;
        if (blnResult == true)
        {
          blnResult = optResetManually.IsChecked;
          if (blnResult == true)
          {
            MessageBox.Show(Util.GetLanguageTextByID(35178), App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            tabGroup.SelectedTabIndex = 5;
            return;
          }
        }
      }

      // Create new project
      string strFileName = "";
      // An empty ProjectFile means the project has never been saved, so a target path is chosen
      // here.
      if (App.ProjectFile.Length == 0)
      {
        // Get project file name
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.DefaultExt = Util.GetLanguageTextByID(35112);
        saveFileDialog.Filter = Util.GetLanguageTextByID(35124);
        saveFileDialog.AddExtension = true;
        saveFileDialog.ValidateNames = true;
        saveFileDialog.FileName = Util.GetLanguageTextByID(35264);
        saveFileDialog.OverwritePrompt = true;
        saveFileDialog.Title = Util.GetLanguageTextByID(35288);
        blnResult = saveFileDialog.ShowDialog();
        if (blnResult == false) return;
        strFileName = saveFileDialog.FileName;
        try
        {
          // Disconnect the database
          if (App.ConnectionProject.State == ConnectionState.Open) App.ConnectionProject.Close();
        }
        catch (Exception) { }
        FileInfo _fi = new FileInfo(strFileName);
        // The save dialog has already asked before overwriting. The old file is deleted so the new
        // database starts empty rather than keeping old tables.
        if (_fi.Exists)
        {
          try
          {
            // Delete it if the file exists
            _fi.Delete();
          }
          catch (Exception ex)
          {
            MessageBox.Show(Util.GetLanguageTextByID(24722) + strFileName + Util.GetLanguageTextByID(25356) + ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            return;
          }
        }
      }
      try
      {
        // A new file gets a fresh connection and its tables before any save routine writes rows.
        if (App.ProjectFile.Length == 0)
        {
          // Connect to database
          App.ConnectionProject = new SQLiteConnection(Util.GetLanguageTextByID(35312) + strFileName);
          App.ConnectionProject.Open();
          //
          DoCreateTables();
        }
        Mouse.OverrideCursor = Cursors.Wait;
        // Save project
        DoSaveProject();
        DoSaveEggs();
        DoSavePrizes();
        // Sound
        DoSavePrizeSound();
        // Texts
        DoSaveTexts();
        // ProjectFile is set only after every save step has succeeded. If the first save fails, it
        // stays empty and the next save asks for a path again.
        if (App.ProjectFile.Length == 0) App.ProjectFile = strFileName;
        Mouse.OverrideCursor = null;
      }
      catch (Exception ex)
      {
        // The cursor is reset here too, so a failed save does not leave the wait cursor showing.
        Mouse.OverrideCursor = null;
        MessageBox.Show(Util.GetLanguageTextByID(35340) + ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return;
      }
      Title = App.Title + Util.GetLanguageTextByID(35382) + App.ProjectFile + Util.GetLanguageTextByID(26526);
      // The changed flag is cleared only after a save that succeeds, so the early returns above
      // keep the project marked as changed.
      mblnDataChanged = false;
    }
    #endregion
    #region private void bFileRecord_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)

    private void bFileRecord_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
    {
      // Ask for password
      frmPassword p1 = new frmPassword();
      p1.Owner = this;
      bool? blnResult = p1.ShowDialog();
      if (blnResult == true)
      {
        // The password window returning true is not enough. The record window opens only if the
        // entered password matches the stored one.
        if (App.PasswordEntered == App.Password)
        {
          frmRecord r1 = new frmRecord();
          r1.Owner = this;
          r1.ShowDialog();
        }
        else MessageBox.Show(Util.GetLanguageTextByID(27722), App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }
    }
    #endregion
    #region private void bFilePassword_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)

    private void bFilePassword_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
    {
      frmSetPassword p1 = new frmSetPassword();
      p1.Owner = this;
      p1.ShowDialog();
    }
    #endregion
    #region private void bFileSamples_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)

    private void bFileSamples_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
    {
      frmSamples s1 = new frmSamples();
      s1.Owner = this;
      // Show rather than ShowDialog, so the samples window stays modeless and the main window
      // remains usable.
      s1.Show();
    }
    #endregion
    #region private void bFileVouchers_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)

    private void bFileVouchers_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
    {
      // mblnLoading stays raised while the voucher list is reloaded and the prize voucher
      // selection is updated, and is lowered after both.
      mblnLoading = true;
      frmVouchers v1 = new frmVouchers();
      v1.Owner = this;
      v1.ShowDialog();
      DoGetVouchers();
      DoUpdatePrizeVoucherSelectedIndex();
      mblnLoading = false;
    }
    #endregion
    #region private void bFileStart_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)

    private void bFileStart_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
    {
      // Check license of hired programs
      if (GetLicenseType() == License_Type.Hire || GetLicenseType() == License_Type.HireSpecial)
      {
        // For hire licenses, any failed check ends the handler silently, without a message.
        if (IsLicenseValid() && DateTime.Now > GetLicenseDate()) return;
        int intCounter = GetLicenseCounter();
        int intLevel = GetLicenseLevel();
        if (App.ActivationLicense.Length < 30) return;
        if (App.ActivationLicense.Substring(28, 1) != Util.GetLanguageTextByID(26880)) return;
        if (App.LicenseHardwareID != GetLicenseStatus(true, true, false, false)) return;
        if (intLevel == 0) return;
        if (intLevel > intCounter) return;
      }

      // Stop sounds
      msoundPlayer.Stop();
      mmediaPlayer.Stop();

      if (mblnDataChanged == true)
      {
        // Unsaved changes are saved first only when a project path exists. Otherwise the user is
        // told to save and the draw does not start.
        if (App.ProjectFile.Length >= 4) bFileSave_ItemClick(null, null);
        else
        {
          MessageBox.Show(Util.GetLanguageTextByID(35390), App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
          return;
        }
      }
      // Start lottery...
      frmLottery lotteryWindow = new frmLottery();
      lotteryWindow.Owner = this;
      bool? blnResult = chkFullScreen.IsChecked;
      if (blnResult == true)
      {
        lotteryWindow.Left = 0;
        lotteryWindow.Top = 0;
        // Screen sizes are divided by the DPI factor to give WPF units. For example, a width of
        // 1920 with a factor of 1.25 becomes 1536.
        lotteryWindow.Width = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width / App.DpiWidthFactor;
        lotteryWindow.Height = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height / App.DpiHeightFactor;
      }
      else
      {
        lotteryWindow.Left = Convert.ToDouble(sptWindowLeft.Value) / App.DpiWidthFactor;
        lotteryWindow.Top = Convert.ToDouble(sptWindowTop.Value) / App.DpiHeightFactor;
        lotteryWindow.Width = Convert.ToDouble(sptWindowWidth.Value) / App.DpiWidthFactor;
        lotteryWindow.Height = Convert.ToDouble(sptWindowHeight.Value) / App.DpiHeightFactor;
      }
      lotteryWindow.cvBack.Width = lotteryWindow.Width;
      lotteryWindow.cvBack.Height = lotteryWindow.Height;
      // Background for lottery form
      lotteryWindow.cvBack.Background = cvBack.Background;
      lotteryWindow.imgBack.Source = imgBack.Source;
      // The slider is inverted, so a higher setting gives a smaller value. With Maximum 10, a
      // Value of 10 gives 0.1 and a Value of 0 gives 10.1. The added 0.1 keeps the result above
      // zero.
      lotteryWindow.mdblZadanTransferSpeed = tbeZadanTransferSpeed.Maximum - tbeZadanTransferSpeed.Value + 0.1;
      // The reset options are checked one after another. If none is checked, the lottery window
      // keeps its own default reset mode. Manual reset (mode 2) sets no wait time.
      blnResult = optResetAll.IsChecked;
      if (blnResult == true)
      {
        lotteryWindow.mintResetMode = 0;
        lotteryWindow.mintResetWait = Convert.ToInt32(sptResetWaitAll.Value);
      }
      blnResult = optResetOne.IsChecked;
      if (blnResult == true)
      {
        lotteryWindow.mintResetMode = 1;
        lotteryWindow.mintResetWait = Convert.ToInt32(sptResetWaitOne.Value);
      }
      blnResult = optResetManually.IsChecked;
      if (blnResult == true) lotteryWindow.mintResetMode = 2;
      // The background image has already been handed to the lottery window. It is cleared here and
      // redrawn by DoDrawBack after the draw.
      imgBack.Source = null;

      // Check dongle
      bool blnDongleValid = true;
      if (GetLicenseType() == License_Type.HASP || GetLicenseType() == License_Type.HASPSpecial)
      {
        if (ReadHaspByte(new clsHASP(), 15) != 71) blnDongleValid = false;
        else if (GetLicenseType() == License_Type.HASPSpecial && ReadHaspByte(new clsHASP(), 111) != 84) blnDongleValid = false;
      }
      // When the dongle check fails, the lottery window is still shown, but the egg controls are
      // not removed and nothing is reloaded afterwards.
      if (!blnDongleValid)
      {
        lotteryWindow.ShowDialog();
        return;
      }

      // Added egg images and the egg list are cleared before the draw. DoGetEggs rebuilds them
      // from the data once the lottery window closes.
      DoRemoveAddedImageControl(0);
      EggList.Clear();
      lotteryWindow.ShowDialog();
      // Reload eggs, background and sound
      DoGetEggs();
      DoDrawBack();
      DoGetPrizeSound();
      // The reload repopulates the controls from stored data, so the changed flag is reset rather
      // than left raised by that reload.
      mblnDataChanged = false;
      // Exit application after draw egg if necessary
      if (App.AutoExitApplication == true) bFileExit_ItemClick(null, null);
      else Show();
    }

    #endregion
    #region private void bHelpAbout_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)

    private void bHelpAbout_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
    {
      // The about window is modal and owned by this window.
      AboutWindow aboutWindow = new AboutWindow();
      aboutWindow.Owner = this;
      aboutWindow.ShowDialog();
    }
    #endregion
  }

}
