/*
 * Draws a two-part vector figure in one of two styles and shows it in two image controls.
 * DoDrawCuizi builds up to three frozen StreamGeometry outlines in a fixed design space of about
 * 200 by 200 units. It fills them with brushes derived from CuiziColor, then renders them through
 * a DrawingVisual under a scale and a rotation. The resulting DrawingImage goes to imgCuizi and is
 * shared with imgCuiziPreview. The combo box handler redraws with the selected style and the scale
 * from tbeCuiziScale, unless mblnLoading is set, and then sets mblnDataChanged.
 */
using System.Data.SQLite;
using System.Windows;
using System.Windows.Media;

using System.Printing;
using System.Windows.Media.Effects;


using System.Management; //加入命名空間
using System.Windows.Controls;
using System.Printing.Interop;
using DevExpress.Xpf.Layout.Core;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Editors.Settings;
using System.Runtime.CompilerServices;
using System.Windows.Automation.Peers;
using DevExpress.Utils;

namespace EggLottery
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoDrawCuizi(int cuiziType, double cuiziScale)
        {
            DrawingVisual drawingVisual;
            StreamGeometry geometry1, geometry2, geometry3;
            SolidColorBrush penSolid;
            LinearGradientBrush brushColor;

            drawingVisual = new DrawingVisual();
            geometry1 = new StreamGeometry();
            geometry2 = new StreamGeometry();
            geometry3 = new StreamGeometry();

            // Type 1 draws straight-edged outlines and type 0 rounded ones. Any other value builds
            // nothing new, yet the preview is still updated from whatever imgCuizi already holds.
            if (cuiziType == 1)
            {
                //绘制Geometry1外围图对应的图像
                using (StreamGeometryContext ctx = geometry1.Open())
                {
                    // A tall bar 35 units wide (x 75 to 110) and 200 high.
                    Point p1 = new Point(75, 0), p2, p3, p4;
                    p2 = new Point(110, 0);
                    p3 = new Point(110, 200);
                    p4 = new Point(75, 200);
                    ctx.BeginFigure(p1, true, true);
                    ctx.LineTo(p2, true, true);
                    ctx.LineTo(p3, true, true);
                    ctx.LineTo(p4, true, true);
                    ctx.LineTo(p1, true, true);
                    // The context is closed before Freeze so the figure is committed before the
                    // geometry becomes read-only.
                    ctx.Close();
                    geometry1.Freeze();
                }

                //绘制Geometry2外围的图像
                using (StreamGeometryContext ctx2 = geometry2.Open())
                {
                    // A bar across the top from x 30 to 170 and y 12 to 60, with its upper right
                    // corner cut off between (130,12) and (170,28).
                    Point p1 = new Point(30, 12), p2, p3, p4, p5;
                    p2 = new Point(130, 12);
                    p3 = new Point(170, 28);
                    p4 = new Point(170, 60);
                    p5 = new Point(30, 60);
                    ctx2.BeginFigure(p1, true, true);
                    ctx2.LineTo(p2, true, true);
                    ctx2.LineTo(p3, true, true);
                    ctx2.LineTo(p4, true, true);
                    ctx2.LineTo(p5, true, true);
                    ctx2.LineTo(p1, true, true);
                    ctx2.Close();
                    geometry2.Freeze();
                }

                Color cuizicolor = CuiziColor.Color;
                penSolid = new SolidColorBrush(CuiziColor.Color);
                // The second gradient stop is LightenColor applied to the base colour with factor
                // 1.5.
                Color EndColor = LightenColor(cuizicolor, 1.5f);
                brushColor = new LinearGradientBrush(cuizicolor, EndColor, 0.0);

                brushColor.StartPoint = new Point(0, 0);
                // The EndPoint is relative to the shape's bounding box, so the gradient reaches
                // EndColor at half the width. Reflect then mirrors it, giving base colour at both
                // edges and the lighter shade in the middle.
                brushColor.EndPoint = new Point(0.5, 0);

                //define the spread method 
                brushColor.SpreadMethod = GradientSpreadMethod.Reflect;

                using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                {
                    var myScaleTransform = new ScaleTransform(cuiziScale, cuiziScale);
                    // Rotates by -20 degrees about (100,100), the middle of the design space.
                    var myRotateTransform = new RotateTransform(-20, 100, 100);
                    // The scale is pushed first, so the rotation acts in unscaled coordinates and
                    // the whole result is then scaled. With cuiziScale 0.5 the pivot lands at
                    // (50,50), and the 2-unit pens shrink to 1.
                    drawingContext.PushTransform(myScaleTransform);
                    drawingContext.PushTransform(myRotateTransform);
                    drawingContext.DrawGeometry(brushColor, new Pen(penSolid, 2), geometry1);
                    drawingContext.DrawGeometry(penSolid, new Pen(penSolid, 2), geometry2);
                    // One Pop for each of the two pushed transforms.
                    drawingContext.Pop();
                    drawingContext.Pop();
                    drawingContext.Close();
                }
                imgCuizi.Source = new DrawingImage(drawingVisual.Drawing);
            }
            else if (cuiziType == 0)
            {
                // Arcs of radius 20 cap the 20-unit-wide bar, so each end bulges only about 2.7
                // units (20 minus the square root of 300).
                Size sizeShell = new Size(20, 20);
                using (StreamGeometryContext ctx = geometry1.Open())
                {
                    Point p1 = new Point(90, 5), p2, p3, p4;
                    p2 = new Point(110, 5);
                    p3 = new Point(110, 195);
                    p4 = new Point(90, 195);
                    ctx.BeginFigure(p1, true, true);
                    ctx.ArcTo(p2, sizeShell, 0, false, SweepDirection.Clockwise, true, true);
                    ctx.LineTo(p3, true, true);
                    ctx.ArcTo(p4, sizeShell, 0, false, SweepDirection.Clockwise, true, true);
                    ctx.LineTo(p1, true, true);
                    ctx.Close();
                    geometry1.Freeze();
                }

                // Radius 100 over the 68-unit sides of the 120 by 68 head gives arcs that bulge
                // about 6 units (100 minus the square root of 8844).
                Size size = new Size(100, 100);
                using (StreamGeometryContext ctx2 = geometry2.Open())
                {
                    Point p1 = new Point(40, 12), p2, p3, p4;
                    p2 = new Point(160, 12);
                    p3 = new Point(160, 80);
                    p4 = new Point(40, 80);
                    ctx2.BeginFigure(p1, true, true);
                    ctx2.LineTo(p2, true, true);
                    ctx2.ArcTo(p3, size, 0, false, SweepDirection.Clockwise, true, true);
                    ctx2.LineTo(p4, true, true);
                    ctx2.ArcTo(p1, size, 0, false, SweepDirection.Clockwise, true, true);
                    ctx2.ArcTo(p4, size, 0, false, SweepDirection.Clockwise, true, true);
                    ctx2.ArcTo(p1, size, 0, false, SweepDirection.Clockwise, true, true);
                    ctx2.Close();
                    geometry2.Freeze();
                }

                // A lens between (40,12) and (40,80) made of two arcs. It is drawn last with a
                // solid brush, so it sits over the left end of the head.
                using (StreamGeometryContext ctx3 = geometry3.Open())
                {
                    Point p1 = new Point(40, 12), p2;
                    p2 = new Point(40, 80);
                    ctx3.BeginFigure(p1, true, true);
                    ctx3.ArcTo(p2, size, 0, false, SweepDirection.Clockwise, true, true);
                    ctx3.ArcTo(p1, size, 0, false, SweepDirection.Clockwise, true, true);
                    ctx3.Close();
                    geometry3.Freeze();
                }

                Color cuizicolor = CuiziColor.Color;
                Pen pen = new Pen(new SolidColorBrush(cuizicolor), 2);
                Color EndColor = LightenColor(cuizicolor, 1.5f);

                LinearGradientBrush brushGradientReflectedLR = new LinearGradientBrush(cuizicolor, EndColor, 0.0);

                //define the start point
                brushGradientReflectedLR.StartPoint = new Point(0, 0);
                // This gradient runs across the width, for the bar.
                brushGradientReflectedLR.EndPoint = new Point(0.5, 0);

                //define the spread method 
                brushGradientReflectedLR.SpreadMethod = GradientSpreadMethod.Reflect;

                LinearGradientBrush brushGradientReflectedTB = new LinearGradientBrush(cuizicolor, EndColor, 0.0);

                //define the start point
                brushGradientReflectedTB.StartPoint = new Point(0, 0);
                // This one runs down the height, shading the head from top to bottom and mirroring
                // at half height.
                brushGradientReflectedTB.EndPoint = new Point(0, 0.5);

                //define the spread method 
                brushGradientReflectedTB.SpreadMethod = GradientSpreadMethod.Reflect;

                using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                {
                    var myScaleTransform = new ScaleTransform(cuiziScale, cuiziScale);
                    var myRotateTransform = new RotateTransform(-20, 100, 100);
                    drawingContext.PushTransform(myScaleTransform);
                    drawingContext.PushTransform(myRotateTransform);
                    drawingContext.DrawGeometry(brushGradientReflectedLR, pen, geometry1);
                    drawingContext.DrawGeometry(brushGradientReflectedTB, pen, geometry2);
                    drawingContext.DrawGeometry(new SolidColorBrush(cuizicolor), pen, geometry3);
                    drawingContext.Pop();
                    drawingContext.Pop();
                    drawingContext.Close();
                }
                imgCuizi.Source = new DrawingImage(drawingVisual.Drawing);
            }

            // The same DrawingImage instance is assigned to both controls.
            imgCuiziPreview.Source = imgCuizi.Source;
            // A ZIndex of 500 lifts the preview above siblings in its panel that have a lower
            // ZIndex.
            Panel.SetZIndex(imgCuiziPreview, 500);
        }

        private void cmbCuiziType_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // This skips redrawing and change tracking while mblnLoading is set.
            if (mblnLoading)
            {
                return;
            }
            // The selected index is passed straight through as cuiziType, so index 0 draws the
            // rounded style and 1 the straight one.
            DoDrawCuizi(cmbCuiziType.SelectedIndex, tbeCuiziScale.Value);
            // The flag is set only after the redraw has run.
            mblnDataChanged = true;
        }
    }
}
