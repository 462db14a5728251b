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
            EggTextFontSize_EditValueChanged(null, null);
        }

        private void cmdEggPicture_Click(object sender, RoutedEventArgs e)
        {
            // 输入蛋糕图片. 
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.FileName = "所有文件";
            dialog.Filter = "JPEG格式文件(*.jpg)|*.jpg|PNG格式文件(*.png)|*.png|GIF格式文件(*.gif)|*.gif";

            if (dialog.ShowDialog() == true)
            {
                BitmapImage bitmapImage = new BitmapImage(new Uri(dialog.FileName));

                if (bitmapImage.Width <= 3840 && bitmapImage.Height <= 2160)
                {
                    EggList[mintFocusedRowEgg].Picture = new BitmapImage(new Uri(dialog.FileName));
                    DoDrawEgg(mintFocusedRowEgg);
                    mblnDataChanged = true;
                }
                else
                {
                    MessageBox.Show("图片尺寸过大, 不能超过3840x2160象素. (\n" + "Width:" + bitmapImage.Width.ToString() + "; Height:" + bitmapImage.Height.ToString() + ")", App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }
        private void cmdDeleteEggPicture_Click(object sender, RoutedEventArgs e)
        {
            EggList[mintFocusedRowEgg].Picture = null;
            DoDrawEgg(mintFocusedRowEgg);
            mblnDataChanged = true;
        }

        private void tbeEggPictureScale_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (mblnLoading) return;
            if (mintFocusedRowEgg < 0) return;
            TrackBarEdit tbeSender = (TrackBarEdit)sender;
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
            DoUpdateEggs();
            DoDrawEgg(mintFocusedRowEgg);
            mblnDataChanged = true;
        }

        private void DoExportEgg(string pngFile)
        {
            double _length = 96;
            double _width = EggList[0].EggWidth;
            double _height = EggList[0].EggHeight * 0.93;

            RenderTargetBitmap rbmp = new RenderTargetBitmap((int)(_width / _length * 96), (int)(_height / _length * 96), 96, 96, PixelFormats.Default);
            DrawingVisual dv = new DrawingVisual();
            using (DrawingContext dc = dv.RenderOpen())
            {
                var vb = new VisualBrush(cvBack.FindName("imgEgg0") as Image);
                dc.DrawRectangle(vb, null, new Rect(new Point(), new Size(_width, _height)));
            }

            rbmp.Render(dv);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(rbmp));

            using (System.IO.FileStream file = new System.IO.FileStream(pngFile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
            {
                // 保存图片文件. 
                encoder.Save(file);
            }
        }

        private void DoCreateTables()
        {
            string strSQL = "";
            SQLiteCommand sqlCmd = new SQLiteCommand(App.ConnectionProject);
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            strSQL = "";
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            strSQL = "";
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            strSQL = "";
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            strSQL = "";
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            strSQL = "";
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            strSQL = "";
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            strSQL = "";
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            strSQL = "";
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

            strSQL = "";
            sqlCmd.CommandText = strSQL;
            sqlCmd.ExecuteNonQuery();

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
