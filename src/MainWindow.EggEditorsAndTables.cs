/*
 * Event handlers for the egg editor and the setup of the project database. Each edit handler
 * writes a value into the focused entry of EggList (chosen by mintFocusedRowEgg), redraws that egg
 * with DoDrawEgg and sets mblnDataChanged; the slider handlers also call DoUpdateEggs first and
 * ignore changes while mblnLoading is set. DoExportEgg renders the first egg's image into a PNG
 * file. DoCreateTables makes sure every project table exists on App.ConnectionProject and adds the
 * voucher tables and, for the special license, the special tables.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress;
using System.Data.SQLite;
using DevExpress.Xpf.Layout.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors.Settings;
using System.Windows.Threading;
using System.Management;
using Microsoft.Win32;
using System.Printing;

namespace EggLottery
{
    public partial class MainWindow : Window
    {
        private void txtContentEgg_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // Reuses the font-size handler with a null sender and null args, so a content change
            // follows the same path as a font-size change; that handler must not dereference
            // either argument.
            EggTextFontSize_EditValueChanged(null, null);
        }

        /// <summary>
        /// Lets the user choose an image file for the focused egg and accepts it only if it fits
        /// within 3840x2160 pixels.
        /// </summary>
        private void cmdEggPicture_Click(object sender, RoutedEventArgs e)
        {
            // 输入蛋糕图片. 
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.FileName = "所有文件";
            // Each filter entry holds one extension, so the user sees one image type at a time and
            // must switch the filter to see the others.
            dialog.Filter = "JPEG格式文件(*.jpg)|*.jpg|PNG格式文件(*.png)|*.png|GIF格式文件(*.gif)|*.gif";

            if (dialog.ShowDialog() == true)
            {
                // This image is loaded only to read its pixel size before the file is accepted.
                BitmapImage bitmapImage = new BitmapImage(new Uri(dialog.FileName));

                // Both limits are inclusive: 3840x2160 passes, but 4000x2000 fails because its
                // width is too large.
                if (bitmapImage.PixelWidth <= 3840 && bitmapImage.PixelHeight <= 2160)
                {
                    // A second BitmapImage is built from the same file for the egg. The egg is
                    // redrawn, and the project is marked changed.
                    EggList[mintFocusedRowEgg].Picture = new BitmapImage(new Uri(dialog.FileName));
                    DoDrawEgg(mintFocusedRowEgg);
                    mblnDataChanged = true;
                }
                else
                {
                    // The message shows the rejected image's actual width and height.
                    MessageBox.Show("图片尺寸过大, 不能超过3840x2160象素. (\n" + "Width:" + bitmapImage.PixelWidth.ToString() + "; Height:" + bitmapImage.PixelHeight.ToString() + ")", App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }
        private void cmdDeleteEggPicture_Click(object sender, RoutedEventArgs e)
        {
            // Removing the picture follows the same order as adding one: update the model, redraw,
            // then mark the data changed.
            EggList[mintFocusedRowEgg].Picture = null;
            DoDrawEgg(mintFocusedRowEgg);
            mblnDataChanged = true;
        }

        private void tbeEggPictureScale_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // Skips changes that happen while mblnLoading is set, so values set by code are not
            // written back and do not mark the project changed.
            if (mblnLoading) return;
            // A negative index means no egg row is focused, and indexing EggList with it would
            // fail.
            if (mintFocusedRowEgg < 0) return;
            TrackBarEdit tbeSender = (TrackBarEdit)sender;
            // The slider value is stored before DoUpdateEggs and DoDrawEgg run, so both see the
            // new value.
            EggList[mintFocusedRowEgg].PictureScale = tbeSender.Value;
            DoUpdateEggs();
            DoDrawEgg(mintFocusedRowEgg);
            mblnDataChanged = true;
        }
        private void tbeEggPictureLeft_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (mblnLoading) return;
            if (mintFocusedRowEgg < 0) return;
            TrackBarEdit tbeSender = (TrackBarEdit)sender;
            EggList[mintFocusedRowEgg].PictureLeft = tbeSender.Value;
            DoUpdateEggs();
            DoDrawEgg(mintFocusedRowEgg);
            mblnDataChanged = true;
        }
        private void tbeEggPictureTop_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (mblnLoading) return;
            if (mintFocusedRowEgg < 0) return;
            TrackBarEdit tbeSender = (TrackBarEdit)sender;
            EggList[mintFocusedRowEgg].PictureTop = tbeSender.Value;
            DoUpdateEggs();
            DoDrawEgg(mintFocusedRowEgg);
            mblnDataChanged = true;
        }
        private void tbeEggWidth_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (mblnLoading) return;
            if (mintFocusedRowEgg < 0) return;
            TrackBarEdit tbeSender = (TrackBarEdit)sender;
            // This handler does not store the slider value in the egg; it only runs DoUpdateEggs
            // and then redraws.
            DoUpdateEggs();
            DoDrawEgg(mintFocusedRowEgg);
            mblnDataChanged = true;
        }

        /// <summary>
        /// The bitmap size comes from the first egg's width and 93% of its height. Since _length
        /// and the DPI are both 96, pixels equal those units: width 200 and height 250 give
        /// 200x232, because 232.5 is truncated.
        /// </summary>
        private void DoExportEgg(string pngFile)
        {
            double _length = 96;
            double _width = EggList[0].EggWidth;
            double _height = EggList[0].EggHeight * 0.93;

            RenderTargetBitmap rbmp = new RenderTargetBitmap((int)(_width / _length * 96), (int)(_height / _length * 96), 96, 96, PixelFormats.Default);
            DrawingVisual dv = new DrawingVisual();
            using (DrawingContext dc = dv.RenderOpen())
            {
                // The Image named imgEgg0 on cvBack is painted through a VisualBrush that
                // stretches it over the whole target rectangle.
                var vb = new VisualBrush(cvBack.FindName("imgEgg0") as Image);
                dc.DrawRectangle(vb, null, new Rect(new Point(), new Size(_width, _height)));
            }

            // Rendering happens after the using block closes the drawing context, which is when
            // the drawing content is committed.
            rbmp.Render(dv);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(rbmp));

            // FileMode.Create replaces any existing file at pngFile.
            using (System.IO.FileStream file = new System.IO.FileStream(pngFile, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
            {
                // 保存图片文件. 
                encoder.Save(file);
            }
        }

        /// <summary>
        /// Each statement uses IF NOT EXISTS, so calling this again leaves existing tables and
        /// their columns as they are.
        /// </summary>
        private void DoCreateTables()
        {
            string strSQL = "CREATE TABLE IF NOT EXISTS [Project] ([NewRecord] INTEGER DEFAULT 0, [ProjectName] NVARCHAR(200), [DeleteRecordPassword] NVARCHAR(256), [WindowLeft] INTEGER, [WindowTop] INTEGER, [WindowWidth] INTEGER, [WindowHeight] INTEGER, [FullScreen] INTEGER, [BackColor] NVARCHAR(16), [BackPicture] BLOB, [BackMusicFile] NVARCHAR(256), [BackMusic] BLOB, [BackMusicLoop] INTEGER, [VideoFile] NVARCHAR(256), [VideoPath] BLOB, [VideoLeft] INTEGER, [VideoTop] INTEGER, [VideoWidth] INTEGER, [VideoHeight] INTEGER, [ZadanEffect] INTEGER, [ZadanSound] INTEGER, [ZadanTransferSpeed] DOUBLE, [PrizePictureMaxSize] DOUBLE, [PrizeTransferSpeed] DOUBLE, [HidePrizePicture] INTEGER, [PrizePictureStayAlign] INTEGER, [DrawControlMode] INTEGER, [DrawControlTime] INTEGER, [DrawControlKey] NVARCHAR(16), [CuiziType] INTEGER, [CuiziColor] NVARCHAR(16), [CuiziScale] DOUBLE, [ResetMode] INTEGER, [ResetWaitAll] INTEGER, [ResetWaitOne] INTEGER, [ResetKey] NVARCHAR(64));";
            // One command object is reused for every statement, which requires
            // App.ConnectionProject to be open.
            SQLiteCommand sqlCmd = new SQLiteCommand(App.ConnectionProject);
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            strSQL = "CREATE TABLE IF NOT EXISTS [Prizes] ([PrizeID] INTEGER, [PrizeName] NVARCHAR(200), [PrizeRatio] DOUBLE, [PresentTime] DATETIME, [Quota] INTEGER, [VoucherID] INTEGER, [Picture] BLOB);";
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            strSQL = "CREATE TABLE IF NOT EXISTS [tblEgg] ([EggID] INTEGER, [EggLeft] DOUBLE, [EggTop] DOUBLE, [EggWidth] DOUBLE, [EggColor] NVARCHAR(16), [Text] NVARCHAR(64), [FontName] NVARCHAR(64), [FontSize] DOUBLE, [FontItalic] INTEGER, [FontBold] INTEGER, [TextColor] NVARCHAR(16), [TextDirection] INTEGER, [Picture] BLOB, [PictureLeft] DOUBLE, [PictureTop] DOUBLE, [PictureScale] DOUBLE);";
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            strSQL = "CREATE TABLE IF NOT EXISTS [Texts] ([id] INTEGER, [TextContent] NVARCHAR(256), [FontName] NVARCHAR(64), [FontSize] DOUBLE, [FontItalic] INTEGER, [FontBold] INTEGER, [Color] NVARCHAR(16), [Left] DOUBLE, [Top] DOUBLE, [Angle] DOUBLE, [TextDirection] INTEGER);";
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            strSQL = "CREATE TABLE IF NOT EXISTS [prizesound] ([prizeid] INTEGER, [soundtype] INTEGER, [soundindex] INTEGER, [soundfile] NVARCHAR(256), [soundfl] BLOB);";
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            // In SQLite, an INTEGER PRIMARY KEY column aliases the rowid, so recordID is assigned
            // automatically when an insert leaves it out.
            strSQL = "CREATE TABLE IF NOT EXISTS [Record] ([recordID] INTEGER PRIMARY KEY, [lotteryTime] DATETIME, [prizeID] INTEGER, [prizeName] NVARCHAR(200));";
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            strSQL = "CREATE TABLE IF NOT EXISTS [tblAdvOfficerPrize] ([AdvPrizeID] INTEGER, [PrizeID] INTEGER, [PresentTime] DATETIME, [Status] INTEGER);";
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            App.DoCreateVoucherTables();

            // Special tables are created only for the special license type, and only when a table
            // named Special does not already exist.
            if (App.IsSpecialLicenseType())
            {
                if (!App.DoTableExist("Special"))
                {
                    App.DoCreateSpecialTables();
                }
            }
        }
    }
}
