/*
 * Draws and positions the egg images on the cvBack canvas, renders rotated background text
 * samples, looks up prize names, and handles the file pickers for background music, picture and
 * video. DoDrawEgg reads one EggList entry and builds an egg-shaped outline filled with a radial
 * gradient. It overlays an optional picture and text, clips the result to an ellipse, and stores
 * it both on the canvas image named "imgEgg" plus the index and back in EggList, then refreshes
 * that gridEgg row. DoMoveEgg only repositions an image that already exists. The picker handlers
 * record the chosen path, set mblnDataChanged, and the picture and video handlers then call
 * DoDrawBack to redraw.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Printing;
using System.Globalization;
using System.Management;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;


namespace EggLottery
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Finds the canvas element named "imgEgg" plus the index and moves it to the entry's
        /// EggLeft/EggTop. If no such element exists or it is not an Image, nothing happens.
        /// </summary>
        private void DoMoveEgg(Int32 eggIndex)
        {
            dynamic eggObj;
            eggObj = cvBack.FindName("imgEgg" + eggIndex);
            if (eggObj is Image)
            {
                Canvas.SetLeft(eggObj as Image, EggList[eggIndex].EggLeft);
                Canvas.SetTop(eggObj as Image, EggList[eggIndex].EggTop);
            }
        }

        private void DoDrawEgg(Int32 eggIndex)
        {
            DrawingVisual visual;
            StreamGeometry geometryStream;
            DrawingGroup drawingGroup;
            EllipseGeometry geometryEgg;
            System.Windows.Media.Color eggColor;
            RadialGradientBrush gradient;
            object imgEGG;

            // A negative index draws nothing, so callers can pass -1 for "no egg".
            if (eggIndex < 0)
            {
                return;
            }

            visual = new DrawingVisual();
            geometryStream = new StreamGeometry();

            using (StreamGeometryContext context = geometryStream.Open())
            {
                //楕円の始端
                System.Windows.Point startPoint = new System.Windows.Point(EggList[eggIndex].EggWidth / 2, 0);
                //右端
                System.Windows.Point rightPoint = new System.Windows.Point(EggList[eggIndex].EggWidth, EggList[eggIndex].EggHeight / 2);
                //下端
                System.Windows.Point endPoint = new System.Windows.Point(EggList[eggIndex].EggWidth / 2, EggList[eggIndex].EggHeight * .93);
                //左端
                System.Windows.Point leftPoint = new System.Windows.Point(0, EggList[eggIndex].EggHeight / 2);
                //上側のサイズ
                System.Windows.Size radiusSize = new System.Windows.Size(EggList[eggIndex].EggWidth / 2, EggList[eggIndex].EggHeight / 2);
                //下側のサイズ
                System.Windows.Size radiusSize2 = new System.Windows.Size(EggList[eggIndex].EggWidth / 2, EggList[eggIndex].EggHeight * 0.93 / 2);

                // The outline starts at the top centre and runs clockwise through four arcs. The
                // upper arcs use radii of half the width and half the height, and the lower ones
                // use half the width and 0.93 of half the height. For a 100x120 egg: start (50,0),
                // right (100,60), bottom (50,111.6), left (0,60), upper radii 50x60, lower radii
                // 50x55.8. The figure is filled and closed.
                context.BeginFigure(startPoint, true, true);
                //右上を描く
                context.ArcTo(rightPoint, radiusSize, 0, false, SweepDirection.Clockwise, true, true);
                //下半分を描く
                context.ArcTo(endPoint, radiusSize2, 0, false, SweepDirection.Clockwise, true, true);
                // The lower half is two arcs that meet at the bottom point, which sits at 0.93 of
                // the height, so the bottom of the egg ends above the full EggHeight.
                context.ArcTo(leftPoint, radiusSize2, 0, false, SweepDirection.Clockwise, true, true);
                //左上を描く
                context.ArcTo(startPoint, radiusSize, 0, false, SweepDirection.Clockwise, true, true);
                context.Close();
            }
            // Freezing makes the geometry read-only before it is used in the drawing.
            geometryStream.Freeze();

            drawingGroup = new DrawingGroup();
            // The clip ellipse is centred at (width/2, 0.93*height/2) with the same radii as the
            // lower arcs, spanning y 0 to 0.93*height. With 100x120 that is centre (50,55.8) and
            // radii 50 and 55.8. Anything drawn outside it, including picture or text overflow, is
            // hidden.
            geometryEgg = new EllipseGeometry(new Point(EggList[eggIndex].EggWidth / 2, EggList[eggIndex].EggHeight * 0.93 / 2), EggList[eggIndex].EggWidth / 2, EggList[eggIndex].EggHeight * 0.93 / 2);

            // EggColor is a string that ColorConverter must be able to parse, for example a color
            // name or a hex value.
            eggColor = (System.Windows.Media.Color)ColorConverter.ConvertFromString(EggList[eggIndex].EggColor);
            // The lighter colour from LightenColor with factor 1.8 is at the gradient centre and
            // the base colour at the edge. An origin of 0.25,0.25 in bounding-box units puts the
            // highlight toward the top-left.
            gradient = new RadialGradientBrush(LightenColor(eggColor, 1.8f), eggColor);
            gradient.GradientOrigin = new Point(0.25d, 0.25d);

            using (DrawingContext eggContext = visual.RenderOpen())
            {
                //図形
                eggContext.DrawGeometry(gradient, null, geometryStream);

                //ビットマップ画像
                if (EggList[eggIndex].Picture != null)
                {
                    ScaleTransform scale;
                    scale = new ScaleTransform(EggList[eggIndex].PictureScale, EggList[eggIndex].PictureScale);
                    // The offsets are divided by the scale so that, once scaled, the picture's
                    // top-left lands exactly at PictureLeft/PictureTop. With scale 0.5 and
                    // PictureLeft 20, the rect x is 40, which scales back to 20. The drawn size is
                    // the pixel size times the scale.
                    eggContext.PushTransform(scale);

                    eggContext.DrawImage(EggList[eggIndex].Picture, new Rect(EggList[eggIndex].PictureLeft / EggList[eggIndex].PictureScale, EggList[eggIndex].PictureTop / EggList[eggIndex].PictureScale, EggList[eggIndex].Picture.PixelWidth, EggList[eggIndex].Picture.PixelHeight));
                    // Popping the scale here keeps the text that follows unscaled.
                    eggContext.Pop();
                }

                //テキスト
                FormattedText formattedEggNo;

                // A null text, or one that is empty or only whitespace, draws no text.
                if (EggList[eggIndex].Text != null)
                {
                    if (EggList[eggIndex].Text.Trim().Length > 0)
                    {
                        string text;
                        text = EggList[eggIndex].Text;
                        //縦書き
                        if (EggList[eggIndex].TextDirection == 0)
                        {
                            // TextDirection 0 marks vertical writing, so the text is converted
                            // first.
                            text = (string)ConvertToVerticalText(text);
                        }
                        // The size 32 passed here is replaced straight away by SetFontSize with
                        // the entry's own size.
                        formattedEggNo = new FormattedText(text, CultureInfo.GetCultureInfo("ja-jp"), System.Windows.FlowDirection.LeftToRight
                            , new Typeface(EggList[eggIndex].mFontName), 32, EggList[eggIndex].brushTextColor);
                        formattedEggNo.SetFontSize(EggList[eggIndex].FontSize);
                        if (EggList[eggIndex].FontBold)
                        {
                            formattedEggNo.SetFontWeight(FontWeights.Bold);
                        }
                        if (EggList[eggIndex].FontItalic)
                        {
                            formattedEggNo.SetFontStyle(FontStyles.Italic);
                        }
                        double m;
                        double n;
                        // Centres the text inside the egg's drawn height of 0.93*height and clamps
                        // at 0. A 60-wide text on a 100-wide egg starts at 20. A 130-wide text
                        // would give -15, so it starts at 0 and the right side is clipped.
                        m = (EggList[eggIndex].EggWidth - formattedEggNo.Width) / 2;
                        if (m < 0)
                        {
                            m = 0;
                        }
                        n = (EggList[eggIndex].EggHeight * 0.93 - formattedEggNo.Height) / 2;
                        if (n < 0)
                        {
                            n = 0;
                        }
                        eggContext.DrawText(formattedEggNo, new Point(m, n));
                    }
                }
                eggContext.Close();
            }

            // The finished drawing is frozen before it joins the clipped group.
            visual.Drawing.Freeze();
            drawingGroup.Children.Add(visual.Drawing);
            drawingGroup.ClipGeometry = geometryEgg;

            imgEGG = cvBack.FindName("imgEgg" + eggIndex);

            // The canvas image is updated only if it exists. The EggList copy and the grid row are
            // updated either way.
            if (imgEGG is Image)
            {
                (imgEGG as Image).Source = new DrawingImage(drawingGroup);
            }
            EggList[eggIndex].Egg = new DrawingImage(drawingGroup);
            gridEgg.RefreshRow(eggIndex);
        }

        /// <summary>
        /// Builds an image of one BackTextList entry's text, rotated by TextAngle degrees around
        /// its own Left/Top point, so the text turns about its top-left anchor. The caller decides
        /// where to show the returned image.
        /// </summary>
        private DrawingImage DoDrawSampleText(Int32 TextListIndex)
        {
            DrawingVisual visual;

            FormattedText formattedText;
            string text;
            text = BackTextList[TextListIndex].TextContent;
            //縦書き
            if (BackTextList[TextListIndex].TextDirection == 0)
            {
                text = (string)ConvertToVerticalText(text);
            }
            visual = new DrawingVisual();
            formattedText = new FormattedText(text, CultureInfo.GetCultureInfo("ja-jp"), System.Windows.FlowDirection.LeftToRight
                            , new Typeface(BackTextList[TextListIndex].mFontName), 32, BackTextList[TextListIndex].brushTextColor);
            formattedText.SetFontSize(BackTextList[TextListIndex].FontSize);
            if (BackTextList[TextListIndex].FontBold)
            {
                formattedText.SetFontWeight(FontWeights.Bold);
            }
            if (BackTextList[TextListIndex].FontItalic)
            {
                formattedText.SetFontStyle(FontStyles.Italic);
            }
            RotateTransform rotate;
            rotate = new RotateTransform(BackTextList[TextListIndex].TextAngle, BackTextList[TextListIndex].Left, BackTextList[TextListIndex].Top);

            using (DrawingContext context = visual.RenderOpen())
            {
                context.PushTransform(rotate);
                context.DrawText(formattedText, new Point(BackTextList[TextListIndex].Left, BackTextList[TextListIndex].Top));
                context.Pop();
            }
            return new DrawingImage(visual.Drawing);
        }
        

        /// <summary>
        /// prizeID is one-based, so ID 1 returns PrizeList[0]. Zero, negative values and IDs above
        /// the count return an empty string.
        /// </summary>
        public static String DoGetPrizeName(Int32 prizeID)
        {
            if (prizeID > 0 && prizeID <= PrizeList.Count)
            {
                return PrizeList[prizeID - 1].PrizeName;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Redraws the background with the current settings.
        /// </summary>
        private void cmdApplyVideoSize_Click(object sender, RoutedEventArgs e)
        {
            DoDrawBack();
        }

        private void cmdBackMusic_Click(object sender, RoutedEventArgs e)
        {
            // Only stores the chosen music file. The text box shows the file name alone, while
            // mstrBackMusicFile keeps the full path. Cancelling leaves everything unchanged.
            OpenFileDialog openFileDialog;
            openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "背景曲を選択";
            openFileDialog.DefaultExt = "";
            openFileDialog.Filter = "MP3ファイル|*.mp3|WAVファイル|*.wav|すべてのファイル|*.*";

            bool? result;
            result = openFileDialog.ShowDialog();
            if (result == false)
            {
                return;
            }
            BackMusicFile.Text = openFileDialog.SafeFileName;
            mstrBackMusicFile = openFileDialog.FileName;
            mblnDataChanged = true;
        }

        private void cmdBackPicture_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog;
            openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "背景にする絵の選択";
            openFileDialog.DefaultExt = "";
            openFileDialog.Filter = "JPGファイル|*.jpg;*.jpe;*.jpeg|PNGファイル|*.png|すべてのファイル|*.*";

            bool? result;
            BitmapImage bitmap;
            result = openFileDialog.ShowDialog();
            if (result == false)
            {
                return;
            }
            // The picture is loaded first just to check its size. Anything wider than 3840 or
            // taller than 2160 gets a warning and keeps the current background.
            bitmap = new BitmapImage(new Uri(openFileDialog.FileName));
            if (bitmap.PixelWidth > 3840 || bitmap.PixelHeight > 2160)
            {
                MessageBox.Show("サイズを下げてください。\n現在は " + bitmap.PixelWidth + "x" + bitmap.PixelHeight + " 、\n幅は3840以下、縦は2160を上限に設定してください。", App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // The picture is loaded again from the same path as the new background, marked as
            // changed, and drawn.
            mpictureBack = new BitmapImage(new Uri(openFileDialog.FileName));
            mblnDataChanged = true;

            DoDrawBack();
        }

        private void cmdBackVideo_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog;
            openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "背景にする動画の選択";
            openFileDialog.DefaultExt = "";
            openFileDialog.Filter = "MP4ファイル|*.mp4*|WindowsMediaファイル|*.wmv|すべてのファイル|*.*";

            bool? result;
            result = openFileDialog.ShowDialog();
            if (result == false)
            {
                return;
            }
            // Stores the full video path, marks the data as changed and redraws the background.
            mstrVideoFile = openFileDialog.FileName;
            mblnDataChanged = true;

            DoDrawBack();
        }
    }
}
