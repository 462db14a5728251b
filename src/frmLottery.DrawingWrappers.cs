/*
 * Static helpers for the lottery window that each take loosely typed object arguments, cast them
 * to a concrete WPF, DevExpress or application type, and perform one call or property access on
 * it. No helper keeps state or calls another helper, so any required order comes from the caller.
 * Because every argument is typed object, passing the wrong kind of object compiles and then fails
 * at run time with an InvalidCastException at the cast. The helpers cover text drawing, geometry,
 * animation timelines, gradients, event wiring, string parsing, and the prize, priority and
 * special-draw records.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
namespace EggLottery
{
    public partial class frmLottery : Window
    {
        internal static FontStyle GetItalicFontStyle()
        {
            return FontStyles.Italic;
        }

        /// <summary>
        /// SetFontStyle with no range applies the style to every character of the formatted text,
        /// not to a sub-range.
        /// </summary>
        internal static void ApplyFormattedTextFontStyle(object formattedText, FontStyle fontStyle)
        {
            ((FormattedText)formattedText).SetFontStyle(fontStyle);
        }

        /// <summary>
        /// FormattedText.Width leaves out trailing whitespace, so "Egg " and "Egg" measure the same
        /// width here.
        /// </summary>
        internal static double GetFormattedTextWidth(object formattedText)
        {
            return ((FormattedText)formattedText).Width;
        }

        internal static double GetFormattedTextHeight(object formattedText)
        {
            return ((FormattedText)formattedText).Height;
        }

        /// <summary>
        /// The origin is the top-left corner of the text block, so centring text on a point means
        /// subtracting half of GetFormattedTextWidth and half of GetFormattedTextHeight first.
        /// </summary>
        internal static void DrawFormattedText(object drawingContext, object formattedText, Point origin)
        {
            ((DrawingContext)drawingContext).DrawText((FormattedText)formattedText, origin);
        }

        /// <summary>
        /// Content drawn into a DrawingContext is committed only when the context is closed, and
        /// the context cannot be drawn into afterwards, so this must come after every
        /// DrawFormattedText or DrawEllipseShape call on the same context.
        /// </summary>
        internal static void CloseDrawingContext(object drawingContext)
        {
            ((DrawingContext)drawingContext).Close();
        }

        internal static object GetVisualDrawing(object drawingVisual)
        {
            return ((DrawingVisual)drawingVisual).Drawing;
        }

        internal static object GetDrawingGroupChildren(object drawingGroup)
        {
            return ((DrawingGroup)drawingGroup).Children;
        }

        /// <summary>
        /// Each call adds a new entry to the collection, so adding the same drawing twice renders
        /// it twice.
        /// </summary>
        internal static void AddDrawingToCollection(object drawingCollection, object drawing)
        {
            ((DrawingCollection)drawingCollection).Add((Drawing)drawing);
        }

        internal static void SetDrawingGroupClip(object drawingGroup, object clipGeometry)
        {
            ((DrawingGroup)drawingGroup).ClipGeometry = (Geometry)clipGeometry;
        }

        /// <summary>
        /// Brushes.Transparent is a shared frozen brush, so it can be handed to many drawings but
        /// not modified.
        /// </summary>
        internal static object GetTransparentBrush()
        {
            return Brushes.Transparent;
        }

        /// <summary>
        /// The point is the ellipse centre, not its corner. With center (50,50) and both radii 20,
        /// the shape spans 30 to 70 on each axis. A null brush or a null pen skips the fill or the
        /// outline.
        /// </summary>
        internal static void DrawEllipseShape(object drawingContext, object brush, object pen, Point center, double radiusX, double radiusY)
        {
            ((DrawingContext)drawingContext).DrawEllipse((Brush)brush, (Pen)pen, center, radiusX, radiusY);
        }

        internal static double ToDoubleValue(int value)
        {
            return Convert.ToDouble(value);
        }

        /// <summary>
        /// The isStroked flag decides whether this segment is outlined when the geometry is drawn
        /// with a pen, and isSmoothJoin decides whether the join to the next segment is rounded
        /// rather than mitered.
        /// </summary>
        internal static void AddStreamLineTo(object geometryContext, Point point, bool isStroked, bool isSmoothJoin)
        {
            ((StreamGeometryContext)geometryContext).LineTo(point, isStroked, isSmoothJoin);
        }

        internal static TimeSpan SecondsToTimeSpan(double seconds)
        {
            return TimeSpan.FromSeconds(seconds);
        }

        internal static object GetRotateTransformLeft(object eggData)
        {
            return ((EggData)eggData).crazeRotateTransformLeft;
        }

        internal static object GetRotateTransformRight(object eggData)
        {
            return ((EggData)eggData).crazeRotateTransformRight;
        }

        /// <summary>
        /// Math.Sin and Math.Cos work in radians, so a 90 degree angle must arrive as about 1.5708.
        /// </summary>
        internal static double ComputeSine(double d)
        {
            return Math.Sin(d);
        }

        /// <summary>
        /// Each call adds another subscription, so registering the same handler twice makes it run
        /// twice when the timeline completes.
        /// </summary>
        internal static void AddTimelineCompletedHandler(object timeline, object handler)
        {
            ((Timeline)timeline).Completed += (EventHandler)handler;
        }

        internal static double ComputeCosine(double d)
        {
            return Math.Cos(d);
        }

        /// <summary>
        /// AccelerationRatio and DecelerationRatio must each lie in 0 to 1 and together sum to at
        /// most 1. For example, 0.3 with 0.8 is rejected by WPF when the timeline is used.
        /// </summary>
        internal static void SetTimelineAccelerationRatio(object timeline, double ratio)
        {
            ((Timeline)timeline).AccelerationRatio = ratio;
        }

        internal static object GetTimelineGroupChildren(object timelineGroup)
        {
            return ((TimelineGroup)timelineGroup).Children;
        }

        internal static void AddTimelineToCollection(object timelineCollection, object timeline)
        {
            ((TimelineCollection)timelineCollection).Add((Timeline)timeline);
        }

        /// <summary>
        /// The Storyboard target and target property are attached values that are read when the
        /// storyboard begins, so both setters must run before BeginStoryboard or
        /// BeginStoryboardOnElement.
        /// </summary>
        internal static void SetStoryboardTarget(object element, object target)
        {
            Storyboard.SetTarget((DependencyObject)element, (DependencyObject)target);
        }

        internal static void SetStoryboardTargetProperty(object element, object path)
        {
            Storyboard.SetTargetProperty((DependencyObject)element, (PropertyPath)path);
        }

        internal static void BeginStoryboard(object storyboard)
        {
            ((Storyboard)storyboard).Begin();
        }

        /// <summary>
        /// This starts an animation directly on one property without a storyboard. Passing a null
        /// animation instead removes the animations on that property.
        /// </summary>
        internal static void BeginElementAnimation(object animatable, object property, object animation)
        {
            ((Animatable)animatable).BeginAnimation((DependencyProperty)property, (AnimationTimeline)animation);
        }

        internal static double GetRandomDouble(object random)
        {
            return ((Random)random).NextDouble();
        }

        /// <summary>
        /// The upper bound is exclusive, so GetRandomInt(r, 1, 7) yields 1 to 6. A minimum above
        /// the maximum throws ArgumentOutOfRangeException.
        /// </summary>
        internal static int GetRandomInt(object random, int minValue, int maxValue)
        {
            return ((Random)random).Next(minValue, maxValue);
        }

        internal static Duration GetTimelineDuration(object timeline)
        {
            return ((Timeline)timeline).Duration;
        }

        /// <summary>
        /// Substring counts from zero, so ("ABCDEF", 2, 3) gives "CDE". A start or length running
        /// past the end throws ArgumentOutOfRangeException.
        /// </summary>
        internal static object GetSubstringRange(object text, int startIndex, int length)
        {
            return ((string)text).Substring(startIndex, length);
        }

        /// <summary>
        /// With the brush's default relative mapping, StartPoint (0,0) and EndPoint (1,0) run the
        /// gradient left to right across the painted shape's bounds.
        /// </summary>
        internal static void SetGradientStartPoint(object brush, Point point)
        {
            ((LinearGradientBrush)brush).StartPoint = point;
        }

        internal static void SetGradientEndPoint(object brush, Point point)
        {
            ((LinearGradientBrush)brush).EndPoint = point;
        }

        /// <summary>
        /// SpreadMethod decides how the area outside the start-to-end span is painted: padded with
        /// the end colours, reflected, or repeated.
        /// </summary>
        internal static void SetGradientSpreadMethod(object brush, GradientSpreadMethod spreadMethod)
        {
            ((GradientBrush)brush).SpreadMethod = spreadMethod;
        }

        internal static object GetImageSource(object image)
        {
            return ((Image)image).Source;
        }

        /// <summary>
        /// The returned point is relative to the top-left corner of the given element, not to the
        /// screen.
        /// </summary>
        internal static Point GetMousePosition(object element)
        {
            return Mouse.GetPosition((IInputElement)element);
        }

        /// <summary>
        /// Calls the main window's click handler directly, bypassing event routing, so the sender
        /// and arguments are whatever the caller supplies. A null args value passes the cast
        /// unchanged.
        /// </summary>
        internal static void InvokeSoundPlayClick(object window, object sender, object args)
        {
            ((MainWindow)window).cmdSoundPlay_Click(sender, (RoutedEventArgs)args);
        }

        internal static void SetEasingMode(object easingFunction, EasingMode easingMode)
        {
            ((EasingFunctionBase)easingFunction).EasingMode = easingMode;
        }

        internal static void SetTimelineDecelerationRatio(object timeline, double ratio)
        {
            ((Timeline)timeline).DecelerationRatio = ratio;
        }

        /// <summary>
        /// AutoReverse plays the timeline backwards after each forward pass, so a 2 second timeline
        /// takes 4 seconds per iteration.
        /// </summary>
        internal static void SetTimelineAutoReverse(object timeline, bool autoReverse)
        {
            ((Timeline)timeline).AutoReverse = autoReverse;
        }

        /// <summary>
        /// The origin is relative to the element's size, so (0.5,0.5) makes a RotateTransform set
        /// through SetElementRenderTransform spin around the element's centre.
        /// </summary>
        internal static void SetRenderTransformOrigin(object element, Point origin)
        {
            ((UIElement)element).RenderTransformOrigin = origin;
        }

        /// <summary>
        /// This replaces any transform already on the element rather than combining with it.
        /// </summary>
        internal static void SetElementRenderTransform(object element, object transform)
        {
            ((UIElement)element).RenderTransform = (Transform)transform;
        }

        /// <summary>
        /// ("ABCDEF", 4) gives "EF". A start equal to the length gives an empty string, and a start
        /// beyond it throws.
        /// </summary>
        internal static object GetSubstringFrom(object text, int startIndex)
        {
            return ((string)text).Substring(startIndex);
        }

        /// <summary>
        /// int.Parse throws FormatException on empty or non-numeric text, OverflowException outside
        /// the Int32 range, and ArgumentNullException on null.
        /// </summary>
        internal static int ParseInt(object text)
        {
            return int.Parse((string)text);
        }

        internal static void SetTimelineDuration(object timeline, Duration duration)
        {
            ((Timeline)timeline).Duration = duration;
        }

        internal static object GetPrizePicture(object prize)
        {
            return ((Prize)prize).Picture;
        }

        /// <summary>
        /// Beginning with isControllable true allows the same storyboard to be paused, resumed or
        /// stopped later by passing the same element to those calls.
        /// </summary>
        internal static void BeginStoryboardOnElement(object storyboard, object element, bool isControllable)
        {
            ((Storyboard)storyboard).Begin((FrameworkElement)element, isControllable);
        }

        internal static int GetPrizeKeyIndex(object prizeKey)
        {
            return ((PrizeKey)prizeKey).PrizeKeyIndex;
        }

        internal static int GetPrizeKeyListCount(object list)
        {
            return ((List<PrizeKey>)list).Count;
        }

        internal static int GetGlobalPrizeId(object globalPriority)
        {
            return ((GlobalPriority)globalPriority).PrizeID;
        }

        internal static bool GetGlobalPrizeQuota(object globalPriority)
        {
            return ((GlobalPriority)globalPriority).Quota;
        }

        internal static int GetGlobalPriorityCount(object list)
        {
            return ((List<GlobalPriority>)list).Count;
        }

        internal static object GetPrizeKeyPriority(object prizeKey)
        {
            return ((PrizeKey)prizeKey).PrizePriority;
        }

        /// <summary>
        /// string.Concat on objects treats null as empty and calls ToString on the rest, so
        /// ("Prize", 3) gives "Prize3".
        /// </summary>
        internal static object ConcatTwoStrings(object first, object second)
        {
            return string.Concat(first, second);
        }

        internal static object ConcatThreeStrings(object first, object second, object third)
        {
            return string.Concat(first, second, third);
        }

        /// <summary>
        /// Splitting keeps empty entries, so "1,2,,3" on ',' gives four parts, one of them empty,
        /// and ParseInt on that part throws. A null or empty separator array splits on whitespace.
        /// </summary>
        internal static object SplitString(object text, object separators)
        {
            return ((string)text).Split((char[])separators);
        }

        internal static void SetPrizePriorityOrder(object prizePriority, int value)
        {
            ((PrizePriority)prizePriority).PriorityOrder = value;
        }

        internal static void SetPrizePriorityId(object prizePriority, int value)
        {
            ((PrizePriority)prizePriority).PrizeID = value;
        }

        internal static void SetPrizePriorityName(object prizePriority, object name)
        {
            ((PrizePriority)prizePriority).PrizeName = (string)name;
        }

        internal static void SetPrizePriorityQuota(object prizePriority, bool value)
        {
            ((PrizePriority)prizePriority).Quota = value;
        }

        internal static int GetPrizePriorityListCount(object list)
        {
            return ((List<PrizePriority>)list).Count;
        }

        internal static int GetPrizePriorityId(object prizePriority)
        {
            return ((PrizePriority)prizePriority).PrizeID;
        }

        internal static bool GetPrizePriorityQuota(object prizePriority)
        {
            return ((PrizePriority)prizePriority).Quota;
        }

        /// <summary>
        /// The clsSpecial and clsPrizeKeyAndPriority helpers forward Load, Read, field and Close
        /// calls unchanged. Any sequencing those classes need between these calls is not enforced
        /// here.
        /// </summary>
        internal static void RunSpecialDraw(object special)
        {
            ((clsSpecial)special).GetSpecial();
        }

        internal static bool ReadSpecialRecord(object special)
        {
            return ((clsSpecial)special).Read();
        }

        internal static bool GetSpecialEnabled(object special)
        {
            return ((clsSpecial)special).EnableSpecial;
        }

        internal static int GetGenerateModeAfterQuota(object special)
        {
            return ((clsSpecial)special).GenerateModeAfterQuota;
        }

        internal static object GetSpecialGlobalPrizePriority(object special)
        {
            return ((clsSpecial)special).GlobalPrizePriority;
        }

        internal static void CloseSpecialDataReader(object special)
        {
            ((clsSpecial)special).CloseDataReader();
        }

        internal static void SetGlobalPriorityOrder(object globalPriority, int value)
        {
            ((GlobalPriority)globalPriority).PriorityOrder = value;
        }

        internal static void SetGlobalPrizeId(object globalPriority, int value)
        {
            ((GlobalPriority)globalPriority).PrizeID = value;
        }

        internal static void SetGlobalPrizeName(object globalPriority, object name)
        {
            ((GlobalPriority)globalPriority).PrizeName = (string)name;
        }

        internal static void SetGlobalPrizeQuota(object globalPriority, bool value)
        {
            ((GlobalPriority)globalPriority).Quota = value;
        }

        internal static void LoadAllPrizeKeyAndPriority(object keyAndPriority)
        {
            ((clsPrizeKeyAndPriority)keyAndPriority).GetAllPrizeKeyAndPriority();
        }

        internal static int GetPrizeKeyAndPriorityKeyIndex(object keyAndPriority)
        {
            return ((clsPrizeKeyAndPriority)keyAndPriority).PrizeKeyIndex;
        }

        internal static int GetPrizeKeyAndPriorityId(object keyAndPriority)
        {
            return ((clsPrizeKeyAndPriority)keyAndPriority).PrizeID;
        }

        internal static void SetPrizeKeyId(object prizeKey, int value)
        {
            ((PrizeKey)prizeKey).PrizeID = value;
        }

        internal static void SetPrizeKeyName(object prizeKey, object name)
        {
            ((PrizeKey)prizeKey).PrizeName = (string)name;
        }

        internal static void SetPrizeKeyIndex(object prizeKey, int value)
        {
            ((PrizeKey)prizeKey).PrizeKeyIndex = value;
        }

        internal static void SetPrizeKeyText(object prizeKey, object text)
        {
            ((PrizeKey)prizeKey).PrizeKeyText = (string)text;
        }

        internal static void SetPrizeKeyQuota(object prizeKey, bool value)
        {
            ((PrizeKey)prizeKey).Quota = value;
        }

        internal static object GetPrizeKeyAndPriorityPriority(object keyAndPriority)
        {
            return ((clsPrizeKeyAndPriority)keyAndPriority).PrizePriority;
        }

        internal static void SetPrizeKeyPriority(object prizeKey, object priority)
        {
            ((PrizeKey)prizeKey).PrizePriority = (string)priority;
        }

        internal static bool ReadPrizeKeyAndPriority(object keyAndPriority)
        {
            return ((clsPrizeKeyAndPriority)keyAndPriority).Read();
        }

        internal static void ClosePrizeKeyAndPriorityReader(object keyAndPriority)
        {
            ((clsPrizeKeyAndPriority)keyAndPriority).CloseDataReader();
        }

        /// <summary>
        /// Application.LoadComponent fills an existing instance from compiled XAML and requires a
        /// relative URI. An absolute URI is rejected.
        /// </summary>
        internal static void LoadXamlComponent(object component, object resourceLocator)
        {
            Application.LoadComponent(component, (Uri)resourceLocator);
        }

        /// <summary>
        /// As with the timeline handler, each registration adds a subscription, so wiring the same
        /// handler twice doubles every KeyDown, Loaded, MouseMove, ItemClick or CanExecute call.
        /// </summary>
        internal static void AddKeyDownHandler(object element, object handler)
        {
            ((UIElement)element).KeyDown += (KeyEventHandler)handler;
        }

        internal static void AddLoadedHandler(object element, object handler)
        {
            ((FrameworkElement)element).Loaded += (RoutedEventHandler)handler;
        }

        internal static void AddMouseMoveHandler(object element, object handler)
        {
            ((UIElement)element).MouseMove += (MouseEventHandler)handler;
        }

        internal static void AddBarItemClickHandler(object barItem, object handler)
        {
            ((BarItem)barItem).ItemClick += (ItemClickEventHandler)handler;
        }

        /// <summary>
        /// A CanExecute handler reports its answer by setting CanExecute on the event arguments.
        /// </summary>
        internal static void AddCanExecuteHandler(object commandBinding, object handler)
        {
            ((CommandBinding)commandBinding).CanExecute += (CanExecuteRoutedEventHandler)handler;
        }
    }
}
