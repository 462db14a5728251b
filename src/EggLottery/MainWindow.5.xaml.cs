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

            PrizeList.Clear();

            if (GetLicenseType() == License_Type.HASP || GetLicenseType() == License_Type.HASPSpecial)
            {
                if (new clsHASP().HASPCheckLicense(17) != 83)
                    return;
            }
            else if (GetLicenseType() == License_Type.Hire || GetLicenseType() == License_Type.HireSpecial)
            {
                intLicenseCounter = GetLicenseCounter();
                intLicenseLevel = GetLicenseLevel();

                if (App.ActivationLicense.Length < 30)
                    return;

                if (App.ActivationLicense.Substring(28, 1) != "1E1C")
                    return;

                if (App.LicenseHardwareID != GetLicenseStatus(true, true, false, false))
                    return;

                if (intLicenseLevel == 0 || intLicenseLevel > intLicenseCounter)
                    return;
            }

            lrcPrize = new clsPrize();
            lrcPrize.Load();

            while (lrcPrize.Read())
            {
                intPrizeOrder = 0;

                for (int indvoucher = 0; indvoucher < VoucherIDList.Count; indvoucher++)
                {
                    if (VoucherIDList[indvoucher] == lrcPrize.VoucherID)
                    {
                        intPrizeOrder = indvoucher;
                        break;
                    }
                }

                PrizeList.Add(new PrizeData() { PrizeID = lrcPrize.PrizeID, PrizeName = lrcPrize.PrizeName, Ratio = lrcPrize.Ratio, PresentTime = lrcPrize.PresentTime, Quota = lrcPrize.Quota, PrizePicture = lrcPrize.PrizePicture, SoundType = 0, SoundIndex = 0, SoundFile = "", SoundFileTitle = "", VoucherID = lrcPrize.VoucherID, VoucherIndex = intPrizeOrder });
            }

            lrcPrize.Close();
        }

        public void DoGetPrizeSound()
        {
            clsPrizeSound lrcPrizeSound;

            lrcPrizeSound = new clsPrizeSound();
            lrcPrizeSound.Load();
            
            while (lrcPrizeSound.Read())
            {
                if (lrcPrizeSound.PrizeSoundID <= PrizeList.Count)
                {
                    PrizeList[lrcPrizeSound.PrizeSoundID - 1].SoundType = lrcPrizeSound.SoundType;
                    PrizeList[lrcPrizeSound.PrizeSoundID - 1].SoundIndex = lrcPrizeSound.SoundIndex;
                    PrizeList[lrcPrizeSound.PrizeSoundID - 1].SoundFile = lrcPrizeSound.TempFile;
                    PrizeList[lrcPrizeSound.PrizeSoundID - 1].SoundFileTitle = Path.GetFileName(lrcPrizeSound.SoundFile);
                }
            }

            lrcPrizeSound.Close();
        }

        public void DoGetEggs()
        {
            Egg2 lrcEgg;
            SolidColorBrush mobjShapeBrush;
            int indx;
            Image imgForNameLabel;

            EggList.Clear();

            lrcEgg = new Egg2();
            lrcEgg.Load();

            while (lrcEgg.Read())
            {
                mobjShapeBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(lrcEgg.TextColor));

                EggList.Add(new EggData() { EggID = lrcEgg.EggID, EggColor = lrcEgg.EggColor, Left = lrcEgg.Left, Top = lrcEgg.Top, Width = lrcEgg.Width, Text = lrcEgg.Text, FontName = lrcEgg.FontName, FontSize = lrcEgg.FontSize, FontBold = lrcEgg.FontBold, FontItalic = lrcEgg.FontItalic, TextColor = lrcEgg.TextColor, TextBrush = mobjShapeBrush, TextDirection = lrcEgg.TextDirection, Picture = lrcEgg.Picture, PictureLeft = lrcEgg.PictureLeft, PictureTop = lrcEgg.PictureTop, PictureScale = lrcEgg.PictureScale });
            }

            lrcEgg.Close();

            for (indx = 0; indx < EggList.Count; indx++)
            {
                imgForNameLabel = new Image();
                imgForNameLabel.Name = "ShapeImage" + indx.ToString();
                cvBack.Children.Add(imgForNameLabel);
                cvBack.RegisterName(imgForNameLabel.Name, imgForNameLabel);
                DoDrawEgg(indx);
                Canvas.SetLeft(imgForNameLabel, EggList[indx].Left);
                Canvas.SetTop(imgForNameLabel, EggList[indx].Top);
                Panel.SetZIndex(imgForNameLabel, 100 - indx);
            }
        }

        public void DoGetBackTexts()
        {
            clsText lrcText;
            SolidColorBrush mobjTextBrush;

            BackTextList.Clear();

            lrcText = new clsText();
            lrcText.Load();
            
            while (lrcText.Read())
            {
                mobjTextBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(lrcText.TextColor));

                BackTextList.Add(new BackTextData() { TextID = lrcText.TextID, TextContent = lrcText.TextContent, TextFont = lrcText.TextFont, TextSize = lrcText.TextSize, TextItalic = lrcText.TextItalic, TextBold = lrcText.TextBold, TextColor = lrcText.TextColor, TextAngle = lrcText.TextAngle, TextX = lrcText.TextX, TextY = lrcText.TextY, TextDirection = lrcText.TextDirection, TextBrush = mobjTextBrush });
            }

            lrcText.Close();
        }

        private void txtPictureWidth_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (mblnLoading)
                return;

            mblnDataChanged = true;
        }

        private void tbeCuiziScale_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (mblnLoading)
                return;

            DoDrawCuizi(cmbCuiziType.SelectedIndex, tbeCuiziScale.Value);

            mblnDataChanged = true;
        }

        private void DoCloseProject()
        {
            SQLiteCommand lcmdCommand;

            bScaleSlider.EditValue = 1;

            tabGroup.SelectedTabIndex = 0;

            this.Title = App.Title;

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

            mmediaPlayer.Stop();
            mmediaPlayer.Close();
            mvideoPlayer.Stop();
            mvideoPlayer.Close();

            if (App.ConnectionProject != null && App.ConnectionProject.State == ConnectionState.Open)
            {
                lcmdCommand = App.ConnectionProject.CreateCommand();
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

                App.ConnectionProject.Close();
            }

            App.ProjectFile = "";
        }
    }
}
