/*
 * Redraws one egg as two cracked halves and animates them apart. Each half is a closed
 * StreamGeometry that runs down a shared zigzag crack and then back up the shell along two
 * elliptical arcs. Both halves are filled with radial gradients made from the egg's colour, drawn
 * under their left and right rotate transforms, and set as the Source of the matching imgEgg Image
 * on cvBack. A storyboard then slides that image in X and Y while the two transforms swing to -30
 * and +30 degrees, and daZadan_Completed runs when the X slide ends.
 */
#pragma warning disable CS1591

namespace EggLottery
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    public partial class frmLottery : Window
    {
        /// <summary>
        /// 绘制金蛋
        /// </summary>
        /// <param name="eggIndex">鸡蛋序号</param>
        void DoDrawEggCraze(int eggIndex)
        {
            // A negative index draws nothing and starts no animation; an index past the end of
            // EggList is not checked here.
            if (eggIndex < 0)
            {
                return;
            }

            DrawingVisual dv = new DrawingVisual();
            StreamGeometry streamGeometryInner = new StreamGeometry();
            StreamGeometry streamGeometryCenterInner = new StreamGeometry();

            // The crack spans 93% of the egg height in 20 steps; for example, height 200 gives
            // dblPixel 9.3, so the crack ends at y=186 and swings 9.3 either side of the centre.
            double dblPixel = EggList[eggIndex].EggHeight * 0.93 / 20d;
            double cx = EggList[eggIndex].EggWidth / 2d;
            double crackLeft = EggList[eggIndex].EggWidth / 2d - dblPixel;
            double crackRight = EggList[eggIndex].EggWidth / 2d + dblPixel;

            // left half: zigzag crack down the middle, then the left outline
            using (StreamGeometryContext inner_ctx = streamGeometryInner.Open())
            {
                System.Windows.Point pointTop = new System.Windows.Point(cx, 0d);
                System.Windows.Point pointBottom = new System.Windows.Point(cx, dblPixel * 20d);
                System.Windows.Point pointSide = new System.Windows.Point(0d, EggList[eggIndex].EggHeight / 2d);
                Size sizeOuter = new Size(EggList[eggIndex].EggWidth / 2d, EggList[eggIndex].EggHeight / 2d);
                Size sizeInner = new Size(EggList[eggIndex].EggWidth / 2d, EggList[eggIndex].EggHeight * 0.93 / 2d);

                inner_ctx.BeginFigure(pointTop, true, true);
                // Odd steps 1, 3, …, 19 alternate: step%4==1 (1, 5, 9, 13, 17) goes left and the
                // rest go right, which gives ten zigzag points before the straight drop to
                // pointBottom.
                for (int step = 1; step < 20; step += 2)
                {
                    double x = (step % 4 == 1) ? crackLeft : crackRight;
                    inner_ctx.LineTo(new System.Windows.Point(x, dblPixel * step), true, true);
                }
                inner_ctx.LineTo(pointBottom, true, true);
                // The first arc uses the 93% radius so it starts from the crack bottom, and the
                // second uses the full half-height to return to the top; a clockwise sweep traces
                // the left side.
                inner_ctx.ArcTo(pointSide, sizeInner, 0d, false, SweepDirection.Clockwise, true, true);
                inner_ctx.ArcTo(pointTop, sizeOuter, 0d, false, SweepDirection.Clockwise, true, true);
                inner_ctx.Close();
            }
            streamGeometryInner.Freeze();

            // right half: same crack, then the right outline
            using (StreamGeometryContext center_inner_ctx = streamGeometryCenterInner.Open())
            {
                System.Windows.Point pointTop = new System.Windows.Point(cx, 0d);
                System.Windows.Point pointBottom = new System.Windows.Point(cx, dblPixel * 20d);
                System.Windows.Point pointSide = new System.Windows.Point(EggList[eggIndex].EggWidth, EggList[eggIndex].EggHeight / 2d);
                Size sizeOuter = new Size(EggList[eggIndex].EggWidth / 2d, EggList[eggIndex].EggHeight / 2d);
                Size sizeInner = new Size(EggList[eggIndex].EggWidth / 2d, EggList[eggIndex].EggHeight * 0.93 / 2d);

                center_inner_ctx.BeginFigure(pointTop, true, true);
                for (int step = 1; step < 20; step += 2)
                {
                    double x = (step % 4 == 1) ? crackLeft : crackRight;
                    center_inner_ctx.LineTo(new System.Windows.Point(x, dblPixel * step), true, true);
                }
                center_inner_ctx.LineTo(pointBottom, true, true);
                // The counterclockwise sweep mirrors the left half, so these arcs bulge to the
                // right.
                center_inner_ctx.ArcTo(pointSide, sizeInner, 0d, false, SweepDirection.Counterclockwise, true, true);
                center_inner_ctx.ArcTo(pointTop, sizeOuter, 0d, false, SweepDirection.Counterclockwise, true, true);
                center_inner_ctx.Close();
            }
            streamGeometryCenterInner.Freeze();

            DrawingGroup imgGroup = new DrawingGroup();

            Color baseColor, lightColor;
            RadialGradientBrush brushInner;
            RadialGradientBrush centerBrushInner;

            // EggColor must be a string that ColorConverter accepts; otherwise this line throws
            // before anything is drawn.
            baseColor = (Color)ColorConverter.ConvertFromString(EggList[eggIndex].EggColor);
            lightColor = LightenColor(baseColor, 1.8f);
            Color centerColor = LightenColor(baseColor, 1.3f);

            brushInner = new RadialGradientBrush(lightColor, baseColor);
            brushInner.GradientOrigin = new System.Windows.Point(0.5, 0.25);
            centerBrushInner = new RadialGradientBrush(centerColor, baseColor);
            // The left half's highlight sits at the top centre, while an origin of x=0 puts the
            // right half's highlight on its crack edge.
            centerBrushInner.GradientOrigin = new System.Windows.Point(0.0, 0.25);

            using (DrawingContext dc = dv.RenderOpen())
            {
                // Each half is drawn under the RotateTransform objects that are animated at the
                // end, so changing their angles moves the halves of this drawing.
                dc.PushTransform((RotateTransform)GetRotateTransformLeft(EggList[eggIndex]));
                dc.DrawGeometry(brushInner, null, streamGeometryInner);
                dc.Pop();
                dc.PushTransform((RotateTransform)GetRotateTransformRight(EggList[eggIndex]));
                dc.DrawGeometry(centerBrushInner, null, streamGeometryCenterInner);
                dc.Pop();
            }
            imgGroup.Children.Add(dv.Drawing);

            // The target Image is found by name; for example, index 3 looks up imgEgg3.
            var tempImg = cvBack.FindName("imgEgg" + eggIndex.ToString()) as Image;
            if (tempImg != null)
            {
                tempImg.Source = new DrawingImage(imgGroup);
            }

            Duration duration = new Duration(TimeSpan.FromSeconds(mdblZadanTransferSpeed));
            DoubleAnimation daRotateLeft = new DoubleAnimation(0d, -30d, duration);
            DoubleAnimation daRotateRight = new DoubleAnimation(0d, 30d, duration);

            // X moves left by 0.93·height·sin(30°) times a further sine factor, and sin(π/6)=0.5
            // matches the 30-degree swing; height 200 gives 93 times that factor.
            DoubleAnimation daTranslateX = new DoubleAnimation(GetEggDataLeft(EggList[eggIndex]),
                GetEggDataLeft(EggList[eggIndex]) - EggList[eggIndex].EggHeight * 0.93 * Math.Sin(Math.PI / 6) * Math.Sin(0.5585053606381855), duration);
            daTranslateX.Completed += new EventHandler(daZadan_Completed);

            // Y moves down by 0.93·height·(1−cos 30°), which is about 24.9 for height 200, less a
            // term scaled by 30% of the width.
            DoubleAnimation daTranslateY = new DoubleAnimation(GetEggDataTop(EggList[eggIndex]),
                GetEggDataTop(EggList[eggIndex]) + EggList[eggIndex].EggHeight * 0.93 * (1d - Math.Cos(Math.PI / 6)) - EggList[eggIndex].EggWidth * 0.3 * Math.Sin(0.19198621771937624), duration);
            // An AccelerationRatio of 1 makes the drop start slowly and speed up over the whole
            // duration.
            daTranslateY.AccelerationRatio = 1d;

            Storyboard sbTranslate = new Storyboard();
            sbTranslate.Children.Add(daTranslateX);
            sbTranslate.Children.Add(daTranslateY);

            Storyboard.SetTarget(daTranslateX, tempImg);
            Storyboard.SetTarget(daTranslateY, tempImg);
            Storyboard.SetTargetProperty(daTranslateX, new PropertyPath((string)GetResourceObject(26184)));
            Storyboard.SetTargetProperty(daTranslateY, new PropertyPath((string)GetResourceObject(26214)));

            // The slide and both rotations start back to back with the same duration, so they run
            // together.
            sbTranslate.Begin();

            ((RotateTransform)GetRotateTransformLeft(EggList[eggIndex])).BeginAnimation(RotateTransform.AngleProperty, daRotateLeft);
            ((RotateTransform)GetRotateTransformRight(EggList[eggIndex])).BeginAnimation(RotateTransform.AngleProperty, daRotateRight);
        }
    }
}
#pragma warning restore CS1591
