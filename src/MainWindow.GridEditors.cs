/*
 * Handles the main window's editors for the prize and text grids, the add-egg toolbar button, and
 * loading of four embedded sound resources into pinned byte arrays. Most editor handlers follow
 * one sequence: they return while mblnLoading is set, return when the focused row index is below
 * zero, then refresh the affected grid row or re-render the texts, and finally set
 * mblnDataChanged. Several prize handlers also ignore a change whose old value is null. Adding an
 * egg appends its data, creates a named Image on cvBack, draws it, places it and then updates all
 * eggs.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using System;
using System.IO;
using System.IO.Compression;
using System.Printing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EggLottery
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Reads four pack resources into whole byte arrays and pins each one with a GCHandle. A
        /// pinned handle keeps its array from being moved or collected until Free is called on it.
        /// The fourth resource, TouchSound, goes into the bytPrizeSound4 / gcPrizeHandle4 slot.
        /// </summary>
        private void DoLoadPrizeSoundStream()
        {
            byte[] bytes;
            Stream stmFile;

            stmFile = Application.GetResourceStream(new Uri("pack://application:,,,/Resources/PrizeSound1.wma")).Stream;
            // The using block disposes the resource stream once its bytes are copied, so only the
            // array is kept.
            using (stmFile)
            {
                bytes = new byte[stmFile.Length];
                stmFile.Read(bytes, 0, (int)stmFile.Length);
            }
            bytPrizeSound1 = bytes;
            // The handle is taken on the array just stored in the field, so the field and the
            // handle refer to the same fixed buffer.
            gcPrizeHandle1 = GCHandle.Alloc(bytPrizeSound1, GCHandleType.Pinned);

            stmFile = Application.GetResourceStream(new Uri("pack://application:,,,/Resources/PrizeSound2.wma")).Stream;
            using (stmFile)
            {
                bytes = new byte[stmFile.Length];
                stmFile.Read(bytes, 0, (int)stmFile.Length);
            }
            bytPrizeSound2 = bytes;
            gcPrizeHandle2 = GCHandle.Alloc(bytPrizeSound2, GCHandleType.Pinned);

            stmFile = Application.GetResourceStream(new Uri("pack://application:,,,/Resources/PrizeSound3.wma")).Stream;
            using (stmFile)
            {
                bytes = new byte[stmFile.Length];
                stmFile.Read(bytes, 0, (int)stmFile.Length);
            }
            bytPrizeSound3 = bytes;
            gcPrizeHandle3 = GCHandle.Alloc(bytPrizeSound3, GCHandleType.Pinned);

            stmFile = Application.GetResourceStream(new Uri("pack://application:,,,/Resources/TouchSound.wma")).Stream;
            using (stmFile)
            {
                bytes = new byte[stmFile.Length];
                stmFile.Read(bytes, 0, (int)stmFile.Length);
            }
            bytPrizeSound4 = bytes;
            gcPrizeHandle4 = GCHandle.Alloc(bytPrizeSound4, GCHandleType.Pinned);
        }
        /// <summary>
        /// Lets the user pick an image file for the focused prize row and rejects images larger
        /// than 3840x2160.
        /// </summary>
        private void cmdPrizePicture_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog;
            BitmapImage bitmapImage;
            bool? blnResult;

            // With no prize row focused there is no target for the picture, so the dialog is never
            // opened.
            if (mintFocusedRowPrize < 0)
            {
                return;
            }

            openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "选择奖品图片";
            openFileDialog.DefaultExt = ".jpg";
            openFileDialog.Filter = "RGB bitmap images|*.jpg;*.png;*.bmp";
            blnResult = openFileDialog.ShowDialog();
            if (blnResult == false)
            {
                return;
            }

            // Decodes the file once to read its pixel size. For example, 4000x3000 fails the check
            // and shows the warning, while 3840x2160 passes.
            bitmapImage = new BitmapImage(new Uri(openFileDialog.FileName));
            if (bitmapImage.PixelWidth <= 3840 && bitmapImage.PixelHeight <= 2160)
            {
                // The row gets a new BitmapImage built from the same path, and the row is redrawn
                // so the grid shows it.
                PrizeList[mintFocusedRowPrize].Picture = new BitmapImage(new Uri(openFileDialog.FileName));
                gridPrize.RefreshRow(mintFocusedRowPrize);
                mblnDataChanged = true;
            }
            else
            {
                MessageBox.Show("图片" + bitmapImage.PixelWidth.ToString() + "x" + bitmapImage.PixelHeight.ToString() + "太大了，竖图尺寸不可大于3840x2160", App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Marks the data as changed when the focused prize's time editor changes. A change away
        /// from a null old value is not counted as an edit.
        /// </summary>
        private void dtPresentTime_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (mblnLoading)
            {
                return;
            }
            if (e.OldValue == null)
            {
                return;
            }
            if (mintFocusedRowPrize < 0)
            {
                return;
            }
            gridPrize.RefreshRow(mintFocusedRowPrize);
            this.mblnDataChanged = true;
        }
        /// <summary>
        /// Re-renders the texts through DoUpdateTexts when the font size of the focused text row
        /// changes. The same steps run for direction and content edits.
        /// </summary>
        private void FontSize_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (this.mblnLoading)
            {
                return;
            }
            if (MainWindow.mintFocusedRowText < 0)
            {
                return;
            }
            DoUpdateTexts();
            this.mblnDataChanged = true;
        }
        private void TextDirection_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (this.mblnLoading)
            {
                return;
            }
            if (MainWindow.mintFocusedRowText < 0)
            {
                return;
            }
            DoUpdateTexts();
            this.mblnDataChanged = true;
        }
        /// <summary>
        /// Flags a null or empty text as invalid, so the editor shows the error content instead of
        /// accepting it.
        /// </summary>
        private void txtContent_Validate(object sender, DevExpress.Xpf.Editors.ValidationEventArgs e)
        {
            if (e.Value == null || e.Value.ToString().Length == 0)
            {
                e.IsValid = false;
                e.ErrorContent = "修改无效";
            }
        }
        private void txtContent_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (this.mblnLoading)
            {
                return;
            }
            if (MainWindow.mintFocusedRowText < 0)
            {
                return;
            }
            DoUpdateTexts();
            this.mblnDataChanged = true;
        }
        /// <summary>
        /// Stores the chosen WAV file on the focused prize row. This handler assumes a prize row is
        /// focused because, unlike the picture button, it does not test the index first.
        /// </summary>
        private void txtCustomerSound_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog;
            bool? blnResult;

            openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "选择奖品声音";
            openFileDialog.DefaultExt = ".wav";
            openFileDialog.Filter = "WAV audio files|*.wav";
            blnResult = openFileDialog.ShowDialog();
            if (blnResult == false)
            {
                return;
            }
            // SoundFile keeps the full path, and SoundFileTitle keeps only the file name for
            // display.
            PrizeList[mintFocusedRowPrize].SoundFile = openFileDialog.FileName;
            PrizeList[mintFocusedRowPrize].SoundFileTitle = openFileDialog.SafeFileName;

            mblnDataChanged = true;
            gridPrize.RefreshRow(mintFocusedRowPrize);
        }
        /// <summary>
        /// A prize name must be non-empty. A null or zero-length value is rejected with an error
        /// message.
        /// </summary>
        private void txtPrizeName_Validate(object sender, DevExpress.Xpf.Editors.ValidationEventArgs e)
        {
            if (e.Value == null || e.Value.ToString().Length == 0)
            {
                e.IsValid = false;
                e.ErrorContent = "奖品名不能空";
            }
        }
        private void txtPrizeName_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (mblnLoading)
            {
                return;
            }
            if (e.OldValue == null)
            {
                return;
            }
            if (MainWindow.mintFocusedRowPrize < 0)
            {
                return;
            }
            gridPrize.RefreshRow(MainWindow.mintFocusedRowPrize);
            this.mblnDataChanged = true;
        }
        /// <summary>
        /// Clamps a negative prize ratio to zero, for example -5 becomes 0. It then refreshes the
        /// whole grid instead of a single row.
        /// </summary>
        private void sptPrizeRatio_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (this.mblnLoading)
            {
                return;
            }
            if (e.OldValue == null)
            {
                return;
            }
            if (MainWindow.mintFocusedRowPrize < 0)
            {
                return;
            }
            if ((PrizeList[mintFocusedRowPrize].PrizeRatio < 0))
            {
                PrizeList[mintFocusedRowPrize].PrizeRatio = 0;
            }
            gridPrize.RefreshData();
            this.mblnDataChanged = true;
        }

        /// <summary>
        /// Adds a new egg at the top-left of cvBack, up to a maximum of 100 eggs.
        /// </summary>
        private void bEggAdd_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            Image imaEgg;

            if (EggList.Count == 100)
            {
                MessageBox.Show("扭蛋数量不能大于100", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // EggID is computed before Add, so it is one-based. The first egg gets ID 1 but list
            // index 0.
            EggList.Add(new EggData
            {
                EggID = EggList.Count + 1,
                EggLeft = 10,
                EggTop = 10,
                EggWidth = 200.0,
                EggColor = Colors.Orange.ToString(),
                Text = "",
                mFontName = "Microsoft YaHei",
                FontSize = 24,
                FontItalic = false,
                FontBold = false,
                TextColor = Brushes.Black.ToString(),
                brushTextColor = Brushes.Black,
                TextDirection = 1,
                Picture = null,
                PictureLeft = 60,
                PictureTop = 80,
                PictureScale = 1
            });

            imaEgg = new Image();
            // The image name uses the new egg's zero-based index, for example imgEgg0.
            // RegisterName makes that name findable through cvBack.
            imaEgg.Name = "imgEgg" + (EggList.Count - 1).ToString();
            cvBack.Children.Add(imaEgg);
            cvBack.RegisterName(imaEgg.Name, imaEgg);

            // Draws the egg at its index after its data and Image both exist.
            DoDrawEgg(EggList.Count - 1);

            // The position 10,10 matches the EggLeft and EggTop defaults set above.
            Canvas.SetLeft(imaEgg, 10);
            Canvas.SetTop(imaEgg, 10);
            // Z-order falls as the index rises. The egg at index 0 gets 100 and the egg at index
            // 99 gets 1, so newer eggs sit beneath older ones.
            Panel.SetZIndex(imaEgg, 100 - (EggList.Count - 1));

            DoUpdateEggs();

            mblnDataChanged = true;
        }
    }
}
