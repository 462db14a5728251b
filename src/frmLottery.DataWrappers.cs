/*
 * Provides the lottery window with static helpers that each take their arguments as object, cast
 * them to one concrete type, and forward a single property read, property write or method call.
 * The helpers cover prizes, advanced prizes and lottery records, project settings, egg records
 * copied field by field from clsEgg into EggData, element naming and event wiring, and the WPF
 * geometry and drawing calls that render an egg. No helper keeps state of its own. A wrong
 * argument type fails at the cast with InvalidCastException, and a null target fails at the member
 * access with NullReferenceException. Every helper is marked NoInlining, so the JIT keeps each one
 * as a separate call.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

#endregion

namespace EggLottery
{
    public partial class frmLottery : Window
    {
        #region 奖品及抽奖记录

        /// <summary>
        /// The argument must be a Prize; any other type throws InvalidCastException at the cast.
        /// The double is returned as stored, with no range check or scaling here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPrizeRatioPercent(object prize)
        {
            return ((Prize)prize).PrizeRatioPercent;
        }

        /// <summary>
        /// Returns the prize's Quota flag unchanged; this helper does not interpret what true or
        /// false means.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetPrizeQuota(object prize)
        {
            return ((Prize)prize).Quota;
        }

        /// <summary>
        /// The four AdvancedPrizeData getters below share one pattern: an unchecked cast, then a
        /// single property read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetAdvancedPrizeFinished(object data)
        {
            return ((AdvancedPrizeData)data).Finished;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetAdvancedPrizePresentTime(object data)
        {
            return ((AdvancedPrizeData)data).PresentTime;
        }

        /// <summary>
        /// Two different ids come from the same AdvancedPrizeData: PrizeID here and AdvPrizeID in
        /// the next helper. Callers must not swap them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetAdvancedPrizeId(object data)
        {
            return ((AdvancedPrizeData)data).PrizeID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetAdvancedPrizeAdvPrizeId(object data)
        {
            return ((AdvancedPrizeData)data).AdvPrizeID;
        }

        /// <summary>
        /// The cast needs exactly List&lt;AdvancedPrizeData&gt;. A list of another element type
        /// also throws InvalidCastException, because generic lists are not covariant.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetAdvancedPrizeListCount(object list)
        {
            return ((List<AdvancedPrizeData>)list).Count;
        }

        /// <summary>
        /// List.Clear sets Count to 0 but keeps the capacity already allocated, so refilling the
        /// list afterwards does not reallocate until that capacity is exceeded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearIntList(object list)
        {
            ((List<int>)list).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetIntListCount(object list)
        {
            return ((List<int>)list).Count;
        }

        /// <summary>
        /// The record setters below change one clsRecord member each. The values they set are what
        /// SaveRecord hands to clsRecord.Save.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRecordNewRecord(object record, bool value)
        {
            ((clsRecord)record).NewRecord = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPrizeId(object prize)
        {
            return ((Prize)prize).PrizeID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRecordPrizeId(object record, int value)
        {
            ((clsRecord)record).PrizeID = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPrizeName(object prize)
        {
            return ((Prize)prize).PrizeName;
        }

        /// <summary>
        /// A null value passes the string cast and is stored as null. A non-string value throws
        /// InvalidCastException before the record is touched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRecordPrizeName(object record, object value)
        {
            ((clsRecord)record).PrizeName = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRecordLotteryTime(object record, DateTime value)
        {
            ((clsRecord)record).LotteryTime = value;
        }

        /// <summary>
        /// Passes on the bool from clsRecord.Save unchanged; this helper adds no handling of a
        /// false result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SaveRecord(object record)
        {
            return ((clsRecord)record).Save();
        }

        /// <summary>
        /// Whatever GetAdvPrize returns is discarded; its effect is only on the clsAdvancedPrize
        /// instance that was passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadAdvancedPrize(object advancedPrize, int intadvPrizeID)
        {
            ((clsAdvancedPrize)advancedPrize).GetAdvPrize(intadvPrizeID);
        }

        /// <summary>
        /// Status is a plain int here, and no range is enforced by this helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAdvancedPrizeStatus(object advancedPrize, int value)
        {
            ((clsAdvancedPrize)advancedPrize).Status = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SaveAdvancedPrize(object advancedPrize)
        {
            return ((clsAdvancedPrize)advancedPrize).Save();
        }

        /// <summary>
        /// Forwards to clsHASP.KeyExist and returns its result without caching, so each call asks
        /// again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool KeyExists(object hasp)
        {
            return ((clsHASP)hasp).KeyExist();
        }

        #endregion

        #region 方案设置

        /// <summary>
        /// Calls clsProject.GetProject. The getters that follow read members of that same instance,
        /// and CloseProjectReader calls its CloseDataReader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadProject(object project)
        {
            ((clsProject)project).GetProject();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCuiziType(object project)
        {
            return ((clsProject)project).CuiziType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetCuiziScale(object project)
        {
            return ((clsProject)project).CuiziScale;
        }

        /// <summary>
        /// Returns the colour setting as an object. It is cast to string only when passed to
        /// ConvertColorFromString, which throws InvalidCastException for anything else.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCuiziColor(object project)
        {
            return ((clsProject)project).CuiziColor;
        }

        /// <summary>
        /// ColorConverter returns a boxed Color that the caller must unbox with (Color). For
        /// example, "#FFFF0000" yields alpha 255, red 255, green 0, blue 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConvertColorFromString(object value)
        {
            return ColorConverter.ConvertFromString((string)value);
        }

        /// <summary>
        /// FrameworkElement.Width is the explicitly set width, not the laid-out ActualWidth. It
        /// reads NaN when no width was set, so arithmetic on it then yields NaN.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetElementWidth(object element)
        {
            return ((FrameworkElement)element).Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetElementHeight(object element)
        {
            return ((FrameworkElement)element).Height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetZadanEffect(object project)
        {
            return ((clsProject)project).ZadanEffect;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetDrawControlMode(object project)
        {
            return ((clsProject)project).DrawControlMode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetDrawControlTime(object project)
        {
            return ((clsProject)project).DrawControlTime;
        }

        /// <summary>
        /// The picture size and transfer-speed settings are read as doubles and passed through
        /// without any limit applied here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPrizePictureMaxSize(object project)
        {
            return ((clsProject)project).PrizePictureMaxSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPrizeTransferSpeed(object project)
        {
            return ((clsProject)project).PrizeTransferSpeed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetHidePrizePicture(object project)
        {
            return ((clsProject)project).HidePrizePicture;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPrizePictureStayAlign(object project)
        {
            return ((clsProject)project).PrizePictureStayAlign;
        }

        /// <summary>
        /// The key setting comes back as an object; ParseKey casts it to string and lets
        /// App.DoParseKey turn it into a Key value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDrawControlKey(object project)
        {
            return ((clsProject)project).DrawControlKey;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Key ParseKey(object keyText)
        {
            return App.DoParseKey((string)keyText);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseProjectReader(object project)
        {
            ((clsProject)project).CloseDataReader();
        }

        #endregion

        #region 彩蛋数据

        /// <summary>
        /// Empties the EggData list in place. Every holder of the same list reference sees it empty
        /// afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearEggList(object list)
        {
            ((List<EggData>)list).Clear();
        }

        /// <summary>
        /// The egg helpers pair each clsEgg getter with an EggData setter for the same field, so an
        /// egg can be copied field by field from clsEgg into an EggData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadEggs(object egg)
        {
            ((clsEgg)egg).GetEggs();
        }

        /// <summary>
        /// TextColor comes back as an object; SetEggDataTextColor later requires it to be a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEggTextColor(object egg)
        {
            return ((clsEgg)egg).TextColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetEggId(object egg)
        {
            return ((clsEgg)egg).EggID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataId(object eggData, int value)
        {
            ((EggData)eggData).EggID = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEggColor(object egg)
        {
            return ((clsEgg)egg).EggColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataColor(object eggData, object value)
        {
            ((EggData)eggData).EggColor = (string)value;
        }

        /// <summary>
        /// Left, top, width and height are plain doubles copied without conversion. A value written
        /// with SetEggDataLeft is the same number GetEggLeft returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggLeft(object egg)
        {
            return ((clsEgg)egg).EggLeft;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataLeft(object eggData, double value)
        {
            ((EggData)eggData).EggLeft = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggTop(object egg)
        {
            return ((clsEgg)egg).EggTop;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataTop(object eggData, double value)
        {
            ((EggData)eggData).EggTop = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggWidth(object egg)
        {
            return ((clsEgg)egg).EggWidth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataWidth(object eggData, double value)
        {
            ((EggData)eggData).EggWidth = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEggText(object egg)
        {
            return ((clsEgg)egg).Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataText(object eggData, object value)
        {
            ((EggData)eggData).Text = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEggFontName(object egg)
        {
            return ((clsEgg)egg).FontName;
        }

        /// <summary>
        /// This writes the field mFontName directly, and GetEggDataFontName reads the same field,
        /// so both ends of the copy use one storage slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataFontName(object eggData, object value)
        {
            ((EggData)eggData).mFontName = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggFontSize(object egg)
        {
            return ((clsEgg)egg).FontSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataFontSize(object eggData, double value)
        {
            ((EggData)eggData).FontSize = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetEggFontBold(object egg)
        {
            return ((clsEgg)egg).FontBold;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataFontBold(object eggData, bool value)
        {
            ((EggData)eggData).FontBold = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetEggFontItalic(object egg)
        {
            return ((clsEgg)egg).FontItalic;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataFontItalic(object eggData, bool value)
        {
            ((EggData)eggData).FontItalic = value;
        }

        /// <summary>
        /// EggData keeps the text colour in two forms: the string set here and the Brush set by
        /// SetEggDataTextBrush. Setting one does not update the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataTextColor(object eggData, object value)
        {
            ((EggData)eggData).TextColor = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataTextBrush(object eggData, object value)
        {
            ((EggData)eggData).brushTextColor = (Brush)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetEggTextDirection(object egg)
        {
            return ((clsEgg)egg).TextDirection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataTextDirection(object eggData, int value)
        {
            ((EggData)eggData).TextDirection = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEggPicture(object egg)
        {
            return ((clsEgg)egg).Picture;
        }

        /// <summary>
        /// The cast requires a BitmapImage. Since BitmapImage derives from BitmapSource, the stored
        /// picture can later be passed to GetBitmapPixelWidth and GetBitmapPixelHeight.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataPicture(object eggData, object value)
        {
            ((EggData)eggData).Picture = (BitmapImage)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggPictureLeft(object egg)
        {
            return ((clsEgg)egg).PictureLeft;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataPictureLeft(object eggData, double value)
        {
            ((EggData)eggData).PictureLeft = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggPictureTop(object egg)
        {
            return ((clsEgg)egg).PictureTop;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataPictureTop(object eggData, double value)
        {
            ((EggData)eggData).PictureTop = value;
        }

        /// <summary>
        /// PictureScale is a double factor copied unchanged; any use of it in drawing happens
        /// outside this helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggPictureScale(object egg)
        {
            return ((clsEgg)egg).PictureScale;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataPictureScale(object eggData, double value)
        {
            ((EggData)eggData).PictureScale = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggHeight(object egg)
        {
            return ((clsEgg)egg).EggHeight;
        }

        /// <summary>
        /// The left and right RotateTransform objects are stored by reference, so later changes to
        /// those transforms affect the EggData that holds them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataRotateLeft(object eggData, object value)
        {
            ((EggData)eggData).crazeRotateTransformLeft = (RotateTransform)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEggDataRotateRight(object eggData, object value)
        {
            ((EggData)eggData).crazeRotateTransformRight = (RotateTransform)value;
        }

        /// <summary>
        /// Returns the bool from clsEgg.Read unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadEgg(object egg)
        {
            return ((clsEgg)egg).Read();
        }

        /// <summary>
        /// Calls clsEgg.CloseDataReader on the same clsEgg instance that LoadEggs and ReadEgg use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseEggReader(object egg)
        {
            ((clsEgg)egg).CloseDataReader();
        }

        #endregion

        #region 界面元素

        /// <summary>
        /// WPF validates Name when it is set and throws ArgumentException for a string that is not
        /// a valid element name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetElementName(object element, object name)
        {
            ((FrameworkElement)element).Name = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPanelChildren(object panel)
        {
            return ((Panel)panel).Children;
        }

        /// <summary>
        /// UIElementCollection.Add returns the new child's index. It throws if the element already
        /// belongs to another parent, so an element can be added to only one panel at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddChildElement(object children, object element)
        {
            return ((UIElementCollection)children).Add((UIElement)element);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetElementName(object element)
        {
            return ((FrameworkElement)element).Name;
        }

        /// <summary>
        /// RegisterName adds the name to the namescope reached from the given element. Registering
        /// a name that is already taken throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterElementName(object element, object name, object scopedElement)
        {
            ((FrameworkElement)element).RegisterName((string)name, scopedElement);
        }

        /// <summary>
        /// The += operator adds another subscription each time it runs. Calling this twice with the
        /// same handler makes it run twice for each left click.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddMouseLeftButtonDown(object element, object handler)
        {
            ((UIElement)element).MouseLeftButtonDown += (MouseButtonEventHandler)handler;
        }

        #endregion

        #region 绘制动态彩蛋

        /// <summary>
        /// StreamGeometry.Open returns a StreamGeometryContext. The figure must be built with
        /// BeginGeometryFigure and AddGeometryArcTo, then closed, before the geometry holds any
        /// content.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenStreamGeometry(object geometry)
        {
            return ((StreamGeometry)geometry).Open();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggDataWidth(object eggData)
        {
            return ((EggData)eggData).EggWidth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggDataHeight(object eggData)
        {
            return ((EggData)eggData).EggHeight;
        }

        /// <summary>
        /// The start point becomes the current point. isFilled controls whether the figure can be
        /// filled, and isClosed joins the last point back to the start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BeginGeometryFigure(object context, Point startPoint, bool isFilled, bool isClosed)
        {
            ((StreamGeometryContext)context).BeginFigure(startPoint, isFilled, isClosed);
        }

        /// <summary>
        /// ArcTo draws an elliptical arc from the current point to point, with Size giving the x
        /// and y radii. For example, from (0,50) to (100,50) with Size(50,50) and isLargeArc false,
        /// it draws a half circle of radius 50.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddGeometryArcTo(object context, Point point, Size size, double rotationAngle, bool isLargeArc, SweepDirection sweepDirection, bool isStroked, bool isSmoothJoin)
        {
            ((StreamGeometryContext)context).ArcTo(point, size, rotationAngle, isLargeArc, sweepDirection, isStroked, isSmoothJoin);
        }

        /// <summary>
        /// Closing the context commits the figures into the StreamGeometry. After this, no more
        /// figures can be added through that context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseGeometryContext(object context)
        {
            ((StreamGeometryContext)context).Close();
        }

        /// <summary>
        /// Freeze makes the object read-only so WPF can share it without change tracking. It throws
        /// InvalidOperationException if the object cannot be frozen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FreezeObject(object freezable)
        {
            ((Freezable)freezable).Freeze();
        }

        /// <summary>
        /// For a DrawingContext, Dispose has the same effect as Close, so the drawing commands are
        /// committed to the visual.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEggDataColor(object eggData)
        {
            return ((EggData)eggData).EggColor;
        }

        /// <summary>
        /// Forwards the colour and factor to clsLightenColor.Lighten unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color LightenColor(Color originalColor, float lightFactor)
        {
            return clsLightenColor.Lighten(originalColor, lightFactor);
        }

        /// <summary>
        /// With the brush's default relative mapping, (0.5,0.5) is the centre of the filled shape.
        /// A point such as (0.3,0.3) moves the highlight toward the upper left.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGradientOrigin(object brush, Point origin)
        {
            ((RadialGradientBrush)brush).GradientOrigin = origin;
        }

        /// <summary>
        /// RenderOpen returns a DrawingContext. Once that context is closed or disposed, its
        /// drawing replaces whatever the visual held before.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object OpenDrawingVisual(object visual)
        {
            return ((DrawingVisual)visual).RenderOpen();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawGeometryShape(object drawingContext, object brush, object pen, object geometry)
        {
            ((DrawingContext)drawingContext).DrawGeometry((Brush)brush, (Pen)pen, (Geometry)geometry);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEggDataPicture(object eggData)
        {
            return ((EggData)eggData).Picture;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggDataPictureScale(object eggData)
        {
            return ((EggData)eggData).PictureScale;
        }

        /// <summary>
        /// Each PushDrawingTransform needs a matching PopDrawing. Pop removes the most recently
        /// pushed operation, and popping with nothing pushed throws InvalidOperationException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushDrawingTransform(object drawingContext, object transform)
        {
            ((DrawingContext)drawingContext).PushTransform((Transform)transform);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggDataPictureLeft(object eggData)
        {
            return ((EggData)eggData).PictureLeft;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggDataPictureTop(object eggData)
        {
            return ((EggData)eggData).PictureTop;
        }

        /// <summary>
        /// PixelWidth counts device pixels and is independent of the image's DPI. For example, a
        /// 200-pixel bitmap at 192 DPI is 100 device-independent units wide but still reports 200
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetBitmapPixelWidth(object bitmap)
        {
            return ((BitmapSource)bitmap).PixelWidth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetBitmapPixelHeight(object bitmap)
        {
            return ((BitmapSource)bitmap).PixelHeight;
        }

        /// <summary>
        /// DrawImage stretches the image to fill rect, so a rect whose proportions differ from the
        /// image distorts it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawImageRect(object drawingContext, object image, Rect rect)
        {
            ((DrawingContext)drawingContext).DrawImage((ImageSource)image, rect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopDrawing(object drawingContext)
        {
            ((DrawingContext)drawingContext).Pop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEggDataText(object eggData)
        {
            return ((EggData)eggData).Text;
        }

        /// <summary>
        /// Trim removes leading and trailing white space; for example, "  ab " becomes "ab", whose
        /// length from GetStringLength is 2. A null string throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TrimString(object text)
        {
            return ((string)text).Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetEggDataTextDirection(object eggData)
        {
            return ((EggData)eggData).TextDirection;
        }

        /// <summary>
        /// GetCultureInfo returns a cached, read-only CultureInfo. An unknown name throws
        /// CultureNotFoundException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCultureByName(object name)
        {
            return CultureInfo.GetCultureInfo((string)name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEggDataFontName(object eggData)
        {
            return ((EggData)eggData).mFontName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEggDataTextBrush(object eggData)
        {
            return ((EggData)eggData).brushTextColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggDataFontSize(object eggData)
        {
            return ((EggData)eggData).FontSize;
        }

        /// <summary>
        /// This overload of SetFontSize applies the size to the whole text, not to a character
        /// range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattedTextFontSize(object formattedText, double fontSize)
        {
            ((FormattedText)formattedText).SetFontSize(fontSize);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetEggDataFontBold(object eggData)
        {
            return ((EggData)eggData).FontBold;
        }

        /// <summary>
        /// FontWeights.Bold corresponds to OpenType weight 700.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static FontWeight GetBoldFontWeight()
        {
            return FontWeights.Bold;
        }

        /// <summary>
        /// Like SetFontSize above, this overload applies the weight to every character of the
        /// FormattedText.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattedTextFontWeight(object formattedText, FontWeight fontWeight)
        {
            ((FormattedText)formattedText).SetFontWeight(fontWeight);
        }

        /// <summary>
        /// Returns the italic flag copied in by SetEggDataFontItalic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetEggDataFontItalic(object eggData)
        {
            return ((EggData)eggData).FontItalic;
        }

        #endregion
    }
}
