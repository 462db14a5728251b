/*
 * Renders a lottery egg as a WPF drawing and shows it in the Image named "imgEgg" plus the index
 * on cvBack. DoDrawEgg builds the egg's closed face: an arc outline with a gradient fill, an
 * optional picture and optional text, all clipped to an ellipse. DoDrawEggPrize later replaces
 * that same Image's source with the prize picture fitted into the egg. Both read the egg's
 * settings from EggList at the given index and treat 0.93 of EggHeight as the body height.
 * Negative indexes are ignored.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace EggLottery {
    /// <summary>
    /// frmLottery.xaml 的交互逻辑
    /// </summary>
    public partial class frmLottery : Window {
        //画出一个彩蛋
        void DoDrawEgg(int eggIndex) {
            if (eggIndex < 0) return;
            DrawingVisual dv = new DrawingVisual();
            StreamGeometry smgEllipseUp = new StreamGeometry();
            using (StreamGeometryContext sgcUp = smgEllipseUp.Open()) {
                // Four arcs join top, right, bottom and left points: the upper half uses radii of
                // half the width and half the height, the lower half uses half the body height.
                // For a 100x200 egg the points are (50,0), (100,100), (50,186) and (0,100), and
                // the lower radii are 50 by 93.
                Point ptTop = new Point(EggList[eggIndex].EggWidth / 2d, 0d);
                Point ptRight = new Point(EggList[eggIndex].EggWidth, EggList[eggIndex].EggHeight / 2d);
                Point ptBottom = new Point(EggList[eggIndex].EggWidth / 2d, EggList[eggIndex].EggHeight * 0.93);
                Point ptLeft = new Point(0d, EggList[eggIndex].EggHeight / 2d);
                Size sizeUp = new Size(EggList[eggIndex].EggWidth / 2d, EggList[eggIndex].EggHeight / 2d);
                Size sizeDown = new Size(EggList[eggIndex].EggWidth / 2d, EggList[eggIndex].EggHeight * 0.93 / 2d);
                sgcUp.BeginFigure(ptTop, true, true);
                sgcUp.ArcTo(ptRight, sizeUp, 0d, false, SweepDirection.Clockwise, true, true);
                sgcUp.ArcTo(ptBottom, sizeDown, 0d, false, SweepDirection.Clockwise, true, true);
                sgcUp.ArcTo(ptLeft, sizeDown, 0d, false, SweepDirection.Clockwise, true, true);
                sgcUp.ArcTo(ptTop, sizeUp, 0d, false, SweepDirection.Clockwise, true, true);
                sgcUp.Close();
            }
            // Freezing makes the geometry immutable before it is drawn.
            smgEllipseUp.Freeze();

            DrawingGroup dgEggInfo = new DrawingGroup();
            // This ellipse spans from 0 to the body height and becomes the group's clip, so
            // pictures or text that overflow are cut to it.
            var geometryUp = new EllipseGeometry(new Point(EggList[eggIndex].EggWidth / 2d, EggList[eggIndex].EggHeight * 0.93 / 2d), EggList[eggIndex].EggWidth / 2d, EggList[eggIndex].EggHeight * 0.93 / 2d);

            //画一个渐变球
            Color eggColor = (Color)ColorConverter.ConvertFromString(EggList[eggIndex].EggColor);
            // The lightened colour sits at the centre and the base colour at the rim; the 0.25
            // origin moves the highlight toward the upper-left in relative brush space.
            RadialGradientBrush eggGradientBrush = new RadialGradientBrush(LightenColor(eggColor, 1.8f), eggColor);
            eggGradientBrush.GradientOrigin = new Point(0.25, 0.25);

            using (DrawingContext dc = dv.RenderOpen()) {
                dc.DrawGeometry(eggGradientBrush, null, smgEllipseUp);
                if (EggList[eggIndex].Picture != null) {
                    double scale = EggList[eggIndex].PictureScale;
                    // Under this scale, dividing the offset by scale makes the picture land at
                    // PictureLeft/PictureTop unscaled, while its pixel size is scaled. With scale
                    // 0.5 and PictureLeft 20, X is 40 and appears at 20.
                    dc.PushTransform(new ScaleTransform(scale, scale));
                    dc.DrawImage(EggList[eggIndex].Picture, new Rect(EggList[eggIndex].PictureLeft / scale, EggList[eggIndex].PictureTop / scale,
                        EggList[eggIndex].Picture.PixelWidth, EggList[eggIndex].Picture.PixelHeight));
                    // Popping here keeps the text below unscaled.
                    dc.Pop();
                }
                // Null, empty or whitespace-only text is not drawn.
                if (EggList[eggIndex].Text != null && EggList[eggIndex].Text.Trim().Length > 0) {
                    string text = EggList[eggIndex].Text;
                    if (EggList[eggIndex].TextDirection == 0) text = DoVerticalText(text);
                    FormattedText ft = new FormattedText(text, CultureInfo.GetCultureInfo(""), FlowDirection.LeftToRight,
                        new Typeface(EggList[eggIndex].mFontName), 32, EggList[eggIndex].brushTextColor);
                    // The size of 32 passed above is replaced for the whole text by the egg's
                    // FontSize.
                    ft.SetFontSize(EggList[eggIndex].FontSize);
                    if (EggList[eggIndex].FontBold) ft.SetFontWeight(FontWeights.Bold);
                    if (EggList[eggIndex].FontItalic) ft.SetFontStyle(FontStyles.Italic);
                    // Centres the text in the egg width and body height, clamped at 0 so oversized
                    // text starts at the edge. Width 100 and text width 60 give left 20.
                    double left = (EggList[eggIndex].EggWidth - ft.Width) / 2;
                    if (left < 0) left = 0;
                    double top = (EggList[eggIndex].EggHeight * 0.93d - ft.Height) / 2;
                    if (top < 0) top = 0;
                    dc.DrawText(ft, new Point(left, top));
                }
                dc.Close();
            }
            dv.Drawing.Freeze();
            dgEggInfo.Children.Add(dv.Drawing);
            dgEggInfo.ClipGeometry = geometryUp;

            // Draw the icon onto the canvas.
            var iconImage = cvBack.FindName("imgEgg" + eggIndex.ToString()) as Image;
            // If no element has that name, the rendered drawing is discarded.
            if (iconImage != null) {
                iconImage.Source = new DrawingImage(dgEggInfo);
            }
        }

        //画出一个彩蛋里面的中奖结果
        void DoDrawEggPrize(int eggIndex) {
            if (eggIndex < 0) return;
            DrawingVisual dv = new DrawingVisual();
            using (DrawingContext dc = dv.RenderOpen()) {
                // The tiny transparent ellipse stretches the drawing's bounds to the origin, so
                // the X/Y offsets below are not trimmed when DrawingImage sizes itself to those
                // bounds.
                dc.DrawEllipse(Brushes.Transparent, new Pen(), new Point(0, 0), 1, 1);
                double pictureWidth = mbiPrizePicture.PixelWidth;
                double pictureHeight = mbiPrizePicture.PixelHeight;
                // If the picture is relatively wider than the body, it is fitted to the width and
                // aligned vertically by mintPrizePictureStayAlign: 0 top, 1 centre, 2 bottom.
                // Other values draw no picture. A 400x200 picture in a 100x200 egg is 50 high, and
                // centring gives Y = (186 - 50) / 2 = 68.
                if (pictureWidth / pictureHeight >= EggList[eggIndex].EggWidth / (EggList[eggIndex].EggHeight * 0.93)) {
                    if (mintPrizePictureStayAlign == 0) {
                        dc.DrawImage(mbiPrizePicture, new Rect() {
                            X = 0,
                            Y = 0,
                            Width = EggList[eggIndex].EggWidth,
                            Height = EggList[eggIndex].EggWidth * pictureHeight / pictureWidth
                        });
                    }
                    else if (mintPrizePictureStayAlign == 1) {
                        dc.DrawImage(mbiPrizePicture, new Rect() {
                            X = 0,
                            Y = (EggList[eggIndex].EggHeight * 0.93 - EggList[eggIndex].EggWidth * pictureHeight / pictureWidth) / 2,
                            Width = EggList[eggIndex].EggWidth,
                            Height = EggList[eggIndex].EggWidth * pictureHeight / pictureWidth
                        });
                    }
                    else if (mintPrizePictureStayAlign == 2) {
                        dc.DrawImage(mbiPrizePicture, new Rect() {
                            X = 0,
                            Y = EggList[eggIndex].EggHeight * 0.93 - EggList[eggIndex].EggWidth * pictureHeight / pictureWidth,
                            Width = EggList[eggIndex].EggWidth,
                            Height = EggList[eggIndex].EggWidth * pictureHeight / pictureWidth
                        });
                    }
                }
                else {
                    // A relatively taller picture fills the body height and is centred
                    // horizontally. A 100x400 picture in a 100x200 egg gets width 46.5 and X
                    // 26.75.
                    dc.DrawImage(mbiPrizePicture, new Rect() {
                        X = (EggList[eggIndex].EggWidth - EggList[eggIndex].EggHeight * 0.93 * pictureWidth / pictureHeight) / 2,
                        Y = 0,
                        Width = EggList[eggIndex].EggHeight * 0.93 * pictureWidth / pictureHeight,
                        Height = EggList[eggIndex].EggHeight * 0.93
                    });
                }
                dc.Close();
            }
            // No clip is applied here, unlike the egg face.
            dv.Drawing.Freeze();
            var iconImage = cvBack.FindName("imgEgg" + eggIndex.ToString()) as Image;
            if (iconImage != null) {
                iconImage.Source = new DrawingImage(dv.Drawing);
            }
        }
    }
}
