/*
 * Loads the prize, prize-sound, egg and background-text records through their reader classes into
 * the window's lists, and draws one canvas image per egg. It also marks the project as changed
 * when two editors change, and closes a project. DoGetPrizeSound fills sound fields on entries
 * that DoGetPrizes has already put in PrizeList, so it only has an effect after DoGetPrizes. Each
 * loader follows the same sequence: query, read each row, close the reader. Closing resets the UI,
 * stops both media players, clears the MainText table and closes the project connection.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Management;
using System.Printing;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Layout.Core;
using DevExpress.Xpf.NavBar;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Docking;

namespace EggLottery
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public void DoGetPrizes()
        {
            clsPrize lrcPrize;
            int intPrizeOrder, intLicenseCounter, intLicenseLevel;

            // The list is cleared before the license checks, so any failed check below returns
            // with PrizeList empty and no prizes loaded.
            PrizeList.Clear();

            if (GetLicenseType() == License_Type.HASP || GetLicenseType() == License_Type.HASPSpecial)
            {
                if (new clsHASP().HASPCheckLicense(17) != 83)
                    return;
            }
            else if (GetLicenseType() == License_Type.Hire || GetLicenseType() == License_Type.HireSpecial)
            {
                // Only the Hire types read the counter and level; other license types skip every
                // check and load prizes directly.
                intLicenseCounter = GetLicenseCounter();
                intLicenseLevel = GetLicenseLevel();

                if (App.ActivationLicense.Length < 30)
                    return;

                if (App.ActivationLicense.Substring(28, 1) != "1E1C")
                    return;

                if (App.LicenseHardwareID != GetLicenseStatus(true, true, false, false))
                    return;

                // A level of 0 or above the counter stops loading, for example level 5 with
                // counter 3.
                if (intLicenseLevel == 0 || intLicenseLevel > intLicenseCounter)
                    return;
            }

            lrcPrize = new clsPrize();
            lrcPrize.GetPrizes();

            while (lrcPrize.Read())
            {
                // Defaults to 0 when the prize's voucher is not in VoucherIDList, which gives the
                // same index as a match on the first entry.
                intPrizeOrder = 0;

                // Finds the voucher's position in VoucherIDList, for example list [5, 9, 12] and
                // VoucherID 9 give index 1.
                for (int indvoucher = 0; indvoucher < VoucherIDList.Count; indvoucher++)
                {
                    if (VoucherIDList[indvoucher] == lrcPrize.VoucherID)
                    {
                        intPrizeOrder = indvoucher;
                        break;
                    }
                }

                // Sound fields start as 0 and empty strings and are filled in later by
                // DoGetPrizeSound.
                PrizeList.Add(new PrizeData() { PrizeID = lrcPrize.PrizeID, PrizeName = lrcPrize.PrizeName, PrizeRatio = lrcPrize.PrizeRatio, PresentTime = lrcPrize.PresentTime, Quota = lrcPrize.Quota, Picture = lrcPrize.Picture, SoundType = 0, SoundIndex = 0, SoundFile = "", SoundFileTitle = "", VoucherID = lrcPrize.VoucherID, VoucherSelectedIndex = intPrizeOrder });
            }

            lrcPrize.CloseDataReader();
        }

        public void DoGetPrizeSound()
        {
            clsPrizeSound lrcPrizeSound;

            lrcPrizeSound = new clsPrizeSound();
            lrcPrizeSound.GetPrizeSound();
            
            while (lrcPrizeSound.Read())
            {
                // PrizeID is used as a 1-based position in PrizeList, so PrizeID 3 updates
                // PrizeList[2]; rows whose PrizeID is above the list's count are skipped.
                if (lrcPrizeSound.PrizeID <= PrizeList.Count)
                {
                    PrizeList[lrcPrizeSound.PrizeID - 1].SoundType = lrcPrizeSound.SoundType;
                    PrizeList[lrcPrizeSound.PrizeID - 1].SoundIndex = lrcPrizeSound.SoundIndex;
                    // SoundFile takes the temporary copy's path, while SoundFileTitle shows only
                    // the file name of the stored path.
                    PrizeList[lrcPrizeSound.PrizeID - 1].SoundFile = lrcPrizeSound.TempSoundFile;
                    PrizeList[lrcPrizeSound.PrizeID - 1].SoundFileTitle = Path.GetFileName(lrcPrizeSound.SoundFile);
                }
            }

            lrcPrizeSound.CloseDataReader();
        }

        public void DoGetEggs()
        {
            clsEgg lrcEgg;
            SolidColorBrush mobjShapeBrush;
            int indx;
            Image imgForNameLabel;

            EggList.Clear();

            lrcEgg = new clsEgg();
            lrcEgg.GetEggs();

            while (lrcEgg.Read())
            {
                // The stored color text, such as "#FF0000" or a named color, is turned into a
                // brush once per egg; text it cannot parse throws here.
                mobjShapeBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(lrcEgg.TextColor));

                EggList.Add(new EggData() { EggID = lrcEgg.EggID, EggColor = lrcEgg.EggColor, EggLeft = lrcEgg.EggLeft, EggTop = lrcEgg.EggTop, EggWidth = lrcEgg.EggWidth, Text = lrcEgg.Text, mFontName = lrcEgg.FontName, FontSize = lrcEgg.FontSize, FontBold = lrcEgg.FontBold, FontItalic = lrcEgg.FontItalic, TextColor = lrcEgg.TextColor, brushTextColor = mobjShapeBrush, TextDirection = lrcEgg.TextDirection, Picture = lrcEgg.Picture, PictureLeft = lrcEgg.PictureLeft, PictureTop = lrcEgg.PictureTop, PictureScale = lrcEgg.PictureScale });
            }

            lrcEgg.CloseDataReader();

            // Runs after the reader is closed, so EggList is complete before any image is created.
            for (indx = 0; indx < EggList.Count; indx++)
            {
                imgForNameLabel = new Image();
                // Each image is named imgEgg plus its list index and is registered in the canvas
                // name scope under that name.
                imgForNameLabel.Name = "imgEgg" + indx.ToString();
                cvBack.Children.Add(imgForNameLabel);
                cvBack.RegisterName(imgForNameLabel.Name, imgForNameLabel);
                DoDrawEgg(indx);
                Canvas.SetLeft(imgForNameLabel, EggList[indx].EggLeft);
                Canvas.SetTop(imgForNameLabel, EggList[indx].EggTop);
                // Earlier eggs sit on top, for example egg 0 gets z-index 100 and egg 3 gets 97.
                Panel.SetZIndex(imgForNameLabel, 100 - indx);
            }
        }

        public void DoGetBackTexts()
        {
            clsText lrcText;
            SolidColorBrush mobjTextBrush;

            BackTextList.Clear();

            lrcText = new clsText();
            lrcText.GetTexts();
            
            while (lrcText.Read())
            {
                mobjTextBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(lrcText.Color));

                BackTextList.Add(new BackTextData() { TextID = lrcText.ID, TextContent = lrcText.Content, mFontName = lrcText.FontName, FontSize = lrcText.FontSize, FontItalic = lrcText.FontItalic, FontBold = lrcText.FontBold, TextColor = lrcText.Color, TextAngle = lrcText.Angle, Left = lrcText.Left, Top = lrcText.Top, TextDirection = lrcText.Direction, brushTextColor = mobjTextBrush });
            }

            lrcText.CloseDataReader();
        }

        private void txtPictureWidth_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Changes made while data is being loaded do not mark the project as changed.
            if (mblnLoading)
                return;

            mblnDataChanged = true;
        }

        private void tbeCuiziScale_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (mblnLoading)
                return;

            // Redraws with the current type selection and the new scale before setting the changed
            // flag.
            DoDrawCuizi(cmbCuiziType.SelectedIndex, tbeCuiziScale.Value);

            mblnDataChanged = true;
        }

        private void DoCloseProject()
        {
            SQLiteCommand lcmdCommand;

            bScaleSlider.EditValue = 1;

            tabGroup.SelectedTabIndex = 0;

            this.Title = App.Title;

            // -1 marks that no row is focused in the egg, prize and text grids.
            mintFocusedRowEgg = -1;
            mintFocusedRowPrize = -1;
            mintFocusedRowText = -1;

            gridEgg.SelectedItem = null;
            gridPrize.SelectedItem = null;
            gridText.SelectedItem = null;

            imgBack.Source = null;

            mpictureBack = null;

            DoRemoveAddedImageControl(0);

            mstrBackMusicFile = "";
            mstrVideoFile = "";

            BackMusicFile.Text = "";
            cmbZadanEffect.SelectedIndex = 0;
            cmbZadanSound.SelectedIndex = 0;

            // Each player is stopped and then closed, which releases its current media.
            mmediaPlayer.Stop();
            mmediaPlayer.Close();
            mvideoPlayer.Stop();
            mvideoPlayer.Close();

            if (App.ConnectionProject != null && App.ConnectionProject.State == ConnectionState.Open)
            {
                lcmdCommand = App.ConnectionProject.CreateCommand();
                // Any exception from the delete is swallowed, so the connection below is still
                // closed.
                try
                {
                    lcmdCommand.CommandText = "DELETE FROM MainText";
                    lcmdCommand.ExecuteNonQuery();
                }
                catch
                {
                }
                finally
                {
                    if (lcmdCommand != null)
                        lcmdCommand.Dispose();
                }

                // Runs only when the connection exists and is open; App.ProjectFile is cleared in
                // every case.
                App.ConnectionProject.Close();
            }

            App.ProjectFile = "";
        }
    }
}
