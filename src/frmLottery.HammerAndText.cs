/*
 * Builds the pieces of the lottery window that follow the pointer. One helper stacks text one
 * character per line. DoDrawCuizi draws one of two vector shapes into imgCuizi. The mouse-move
 * handler keeps imgCuizi next to the pointer. Each draw builds a new DrawingVisual and wraps its
 * drawing in a DrawingImage, so a later call replaces the image's source instead of editing the
 * old one.
 */
namespace EggLottery
{
    using System.Data.OleDb;
    using System.Data.SQLite;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;

    public partial class frmLottery : Window
    {
        /// <summary>
        /// Builds the result by appending each character followed by a newline, so "abc" becomes
        /// "a\nb\nc\n" with a trailing newline. An empty string returns "", and a null argument
        /// throws when Length is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string DoVerticalText(string txtSrc)
        {
            string str = "";
            for (int i = 0; i < txtSrc.Length; i++)
            {
                // Substring(i, 1) takes one UTF-16 unit, so a character made of a surrogate pair
                // is split across two lines.
                str = str + txtSrc.Substring(i, 1) + "\n";
            }
            return str;
        }

        /// <summary>
        /// Draws in a 200 by 200 design space, rotates the result by -20 degrees about (100, 100),
        /// then scales it by cuiziScale. A cuiziType other than 0 or 1 draws nothing and leaves the
        /// current image in place, but the z-index is still set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoDrawCuizi(int cuiziType, double cuiziScale, Color cuiziColor)
        {
            DrawingVisual visual = new DrawingVisual();
            StreamGeometry sg = new StreamGeometry();
            StreamGeometry geometry2 = new StreamGeometry();
            StreamGeometry geometry3 = new StreamGeometry();
            if (cuiziType == 1)
            {
                using (StreamGeometryContext context = sg.Open())
                {
                    // Type 1 uses a plain rectangle from x 75 to 110 over the full height of 200.
                    context.BeginFigure(new Point(75.0, 0.0), true, true);
                    context.LineTo(new Point(110.0, 0.0), true, true);
                    context.LineTo(new Point(110.0, 200.0), true, true);
                    context.LineTo(new Point(75.0, 200.0), true, true);
                    context.LineTo(new Point(75.0, 0.0), true, true);
                    context.Close();
                }
                sg.Freeze();
                using (StreamGeometryContext context3 = geometry2.Open())
                {
                    // This is a five-sided head with one corner cut on a slant, from (130, 12)
                    // down to (170, 28).
                    context3.BeginFigure(new Point(30.0, 12.0), true, true);
                    context3.LineTo(new Point(130.0, 12.0), true, true);
                    context3.LineTo(new Point(170.0, 28.0), true, true);
                    context3.LineTo(new Point(170.0, 60.0), true, true);
                    context3.LineTo(new Point(30.0, 60.0), true, true);
                    context3.LineTo(new Point(30.0, 12.0), true, true);
                    context3.Close();
                }
                geometry2.Freeze();
                SolidColorBrush brush = new SolidColorBrush(cuiziColor);
                Color lightColor = LightenColor(cuiziColor, 1.5f);
                // The offset 0.5 together with Reflect shades from cuiziColor at the left edge, to
                // the lightened color at the middle, back to cuiziColor at the right edge. These
                // points are relative to the shape's bounding box.
                LinearGradientBrush brush2 = new LinearGradientBrush(cuiziColor, lightColor, 0.0);
                brush2.StartPoint = new Point(0.0, 0.0);
                brush2.EndPoint = new Point(0.5, 0.0);
                brush2.SpreadMethod = GradientSpreadMethod.Reflect;
                using (DrawingContext context2 = visual.RenderOpen())
                {
                    ScaleTransform parameter = new ScaleTransform(cuiziScale, cuiziScale);
                    RotateTransform transform2 = new RotateTransform(-20.0, 100.0, 100.0);
                    // Scale is pushed before rotate, so the rotation applies to the raw
                    // coordinates first. The pivot (100, 100) is therefore in design units: with a
                    // scale of 0.5 it lands at (50, 50).
                    context2.PushTransform(parameter);
                    context2.PushTransform(transform2);
                    context2.DrawGeometry(brush2, new Pen(brush, 2.0), sg);
                    context2.DrawGeometry(brush, new Pen(brush, 2.0), geometry2);
                    // There are two pops to match the two pushes, which leaves the context's
                    // transform stack balanced before it closes.
                    context2.Pop();
                    context2.Pop();
                    context2.Close();
                }
                this.imgCuizi.Source = new DrawingImage(visual.Drawing);
            }
            else if (cuiziType == 0)
            {
                Size size2 = new Size(20.0, 20.0);
                using (StreamGeometryContext context4 = sg.Open())
                {
                    // Type 0 uses a narrower bar, from x 90 to 110. Arcs of radius 20 across its
                    // 20-unit width slightly round both ends.
                    context4.BeginFigure(new Point(90.0, 5.0), true, true);
                    context4.ArcTo(new Point(110.0, 5.0), size2, 0.0, false, SweepDirection.Clockwise, true, true);
                    context4.LineTo(new Point(110.0, 195.0), true, true);
                    context4.ArcTo(new Point(90.0, 195.0), size2, 0.0, false, SweepDirection.Clockwise, true, true);
                    context4.LineTo(new Point(90.0, 5.0), true, true);
                    context4.Close();
                }
                sg.Freeze();
                Size size = new Size(100.0, 100.0);
                using (StreamGeometryContext context5 = geometry2.Open())
                {
                    // The head spans x 40 to 160 and y 12 to 80. Its ends are arcs of radius 100,
                    // and the extra arcs trace a second loop at the left end.
                    context5.BeginFigure(new Point(40.0, 12.0), true, true);
                    context5.LineTo(new Point(160.0, 12.0), true, true);
                    context5.ArcTo(new Point(160.0, 80.0), size, 0.0, false, SweepDirection.Clockwise, true, true);
                    context5.LineTo(new Point(40.0, 80.0), true, true);
                    context5.ArcTo(new Point(40.0, 12.0), size, 0.0, false, SweepDirection.Clockwise, true, true);
                    context5.ArcTo(new Point(40.0, 80.0), size, 0.0, false, SweepDirection.Clockwise, true, true);
                    context5.ArcTo(new Point(40.0, 12.0), size, 0.0, false, SweepDirection.Clockwise, true, true);
                    context5.Close();
                }
                geometry2.Freeze();
                // This is a lens over the head's left end. It is drawn last with a solid brush, so
                // that face covers the gradient beneath it.
                using (StreamGeometryContext context6 = geometry3.Open())
                {
                    context6.BeginFigure(new Point(40.0, 12.0), true, true);
                    context6.ArcTo(new Point(40.0, 80.0), size, 0.0, false, SweepDirection.Clockwise, true, true);
                    context6.ArcTo(new Point(40.0, 12.0), size, 0.0, false, SweepDirection.Clockwise, true, true);
                    context6.Close();
                }
                geometry3.Freeze();
                Pen pen = new Pen(new SolidColorBrush(cuiziColor), 2.0);
                Color lightColor2 = LightenColor(cuiziColor, 1.5f);
                LinearGradientBrush brush3 = new LinearGradientBrush(cuiziColor, lightColor2, 0.0);
                brush3.StartPoint = new Point(0.0, 0.0);
                brush3.EndPoint = new Point(0.5, 0.0);
                brush3.SpreadMethod = GradientSpreadMethod.Reflect;
                // This brush matches brush3 but runs vertically, so the head's shading reflects
                // from top to bottom instead of left to right.
                LinearGradientBrush brush4 = new LinearGradientBrush(cuiziColor, lightColor2, 0.0);
                brush4.StartPoint = new Point(0.0, 0.0);
                brush4.EndPoint = new Point(0.0, 0.5);
                brush4.SpreadMethod = GradientSpreadMethod.Reflect;
                using (DrawingContext context7 = visual.RenderOpen())
                {
                    ScaleTransform transform3 = new ScaleTransform(cuiziScale, cuiziScale);
                    RotateTransform transform4 = new RotateTransform(-20.0, 100.0, 100.0);
                    context7.PushTransform(transform3);
                    context7.PushTransform(transform4);
                    context7.DrawGeometry(brush3, pen, sg);
                    context7.DrawGeometry(brush4, pen, geometry2);
                    context7.DrawGeometry(new SolidColorBrush(cuiziColor), pen, geometry3);
                    context7.Pop();
                    context7.Pop();
                    context7.Close();
                }
                this.imgCuizi.Source = new DrawingImage(visual.Drawing);
            }
            this.imgCuizi.Source = this.imgCuizi.Source;
            // A z-index of 500 draws the image above sibling elements in the same panel that have
            // a lower z-index.
            Panel.SetZIndex(this.imgCuizi, 500);
        }

        /// <summary>
        /// 坐标跟随鼠标
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            // The position is relative to the window. The Canvas offsets only move imgCuizi if its
            // parent is a Canvas whose origin matches the window's. The one-pixel offsets put the
            // image's top-left corner just left of and below the pointer.
            System.Windows.Point position = Mouse.GetPosition(this);
            this.imgCuizi.SetValue(Canvas.LeftProperty, position.X - 1.0);
            this.imgCuizi.SetValue(Canvas.TopProperty, position.Y + 1.0);
        }
    }
}
