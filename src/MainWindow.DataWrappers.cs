/*
 * Static wrappers that let the partial MainWindow reach members of data objects, WPF brushes and
 * geometry, and DevExpress controls through parameters typed as object. Each method casts its
 * first argument to one concrete type, then reads a property, calls a method, sets a property or
 * attaches a handler, and hands back the result as object, int, double, bool or DateTime. No state
 * lives here, and every call acts only on the instance passed in. The voucher, prize, prize sound
 * and text groups pair a load call with field getters, a Read call and a close call. The project
 * group offers only getters and a close call, and the egg group only a load call and getters.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace EggLottery
{
    public partial class MainWindow
    {
        /// <summary>
        /// The cast throws InvalidCastException if e is not a clsProject, and a null e passes the
        /// cast but then throws NullReferenceException on the property access. NoInlining, repeated
        /// on every wrapper here, stops the JIT from merging the call into its caller, so each
        /// wrapper stays a separate frame in stack traces. The result is typed object, so if
        /// BackColor is a value type it arrives boxed and the caller must cast it back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProjectBackColor(object e)
        {
            return ((clsProject) e).BackColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProjectBackPicture(object e)
        {
            return ((clsProject) e).BackPicture;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProjectBackMusicFile(object e)
        {
            return ((clsProject) e).BackMusicFile;
        }

        /// <summary>
        /// The int return means no boxing on the way out, but the clsProject cast still rejects any
        /// other argument type rather than converting it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetProjectZadanSound(object e)
        {
            return ((clsProject) e).ZadanSound;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetProjectZadanEffect(object e)
        {
            return ((clsProject) e).ZadanEffect;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetProjectZadanTransferSpeed(object e)
        {
            return ((clsProject) e).ZadanTransferSpeed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetProjectPrizePictureMaxSize(object e)
        {
            return ((clsProject) e).PrizePictureMaxSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetProjectPrizeTransferSpeed(object e)
        {
            return ((clsProject) e).PrizeTransferSpeed;
        }

        /// <summary>
        /// Mode, time and key come from three separate calls that each re-cast e, so nothing ties
        /// them into one consistent snapshot if the project changes between calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetProjectDrawControlMode(object e)
        {
            return ((clsProject) e).DrawControlMode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetProjectDrawControlTime(object e)
        {
            return ((clsProject) e).DrawControlTime;
        }

        /// <summary>
        /// This value comes back as object, unlike the int mode and time beside it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProjectDrawControlKey(object e)
        {
            return ((clsProject) e).DrawControlKey;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetProjectPrizePictureStayAlign(object e)
        {
            return ((clsProject) e).PrizePictureStayAlign;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetProjectHidePrizePicture(object e)
        {
            return ((clsProject) e).HidePrizePicture;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetProjectCuiziType(object e)
        {
            return ((clsProject) e).CuiziType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetProjectCuiziScale(object e)
        {
            return ((clsProject) e).CuiziScale;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProjectCuiziColor(object e)
        {
            return ((clsProject) e).CuiziColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProjectTempMusicFile(object e)
        {
            return ((clsProject) e).TempMusicFile;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProjectTempVideoFile(object e)
        {
            return ((clsProject) e).TempVideoFile;
        }

        /// <summary>
        /// This is the only project wrapper that calls a method rather than reading a property.
        /// There is no project load or Read wrapper to pair it with.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseProjectReader(object e)
        {
            ((clsProject) e).CloseDataReader();
        }

        /// <summary>
        /// Forwards to GetVouchers and returns nothing. Whatever it loads can only be observed
        /// through the voucher getters and ReadVoucher.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadVouchers(object e)
        {
            ((clsVoucher) e).GetVouchers();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetVoucherId(object e)
        {
            return ((clsVoucher) e).VoucherID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVoucherName(object e)
        {
            return ((clsVoucher) e).VoucherName;
        }

        /// <summary>
        /// Returns clsVoucher.Read unchanged. The bool suits a while loop that reads VoucherID and
        /// VoucherName after each true, but nothing here enforces an order with LoadVouchers or
        /// CloseVoucherReader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadVoucher(object e)
        {
            return ((clsVoucher) e).Read();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseVoucherReader(object e)
        {
            ((clsVoucher) e).CloseDataReader();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadPrizes(object e)
        {
            ((clsPrize) e).GetPrizes();
        }

        /// <summary>
        /// Reads the prize's own VoucherID as a plain int, so comparing it with GetVoucherId
        /// results needs no unboxing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPrizeVoucherId(object e)
        {
            return ((clsPrize) e).VoucherID;
        }

        /// <summary>
        /// The cast needs Collection&lt;int&gt; or a subclass of it. A List&lt;int&gt; throws
        /// InvalidCastException, because List&lt;int&gt; does not derive from
        /// Collection&lt;int&gt;. An empty collection yields 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCollectionCount(object e)
        {
            return ((Collection<int>) e).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPrizeId(object e)
        {
            return ((clsPrize) e).PrizeID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPrizeName(object e)
        {
            return ((clsPrize) e).PrizeName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPrizeRatio(object e)
        {
            return ((clsPrize) e).PrizeRatio;
        }

        /// <summary>
        /// DateTime is a struct, so the caller receives a copy of PresentTime and changing it does
        /// not touch the prize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetPrizePresentTime(object e)
        {
            return ((clsPrize) e).PresentTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsPrizeQuota(object e)
        {
            return ((clsPrize) e).Quota;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPrizePicture(object e)
        {
            return ((clsPrize) e).Picture;
        }

        /// <summary>
        /// Same pattern as ReadVoucher: the bool from clsPrize.Read is passed through with no extra
        /// checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadPrize(object e)
        {
            return ((clsPrize) e).Read();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClosePrizeReader(object e)
        {
            ((clsPrize) e).CloseDataReader();
        }

        /// <summary>
        /// Calls GetPrizeSound, the singular name on clsPrizeSound, even though the wrapper is
        /// named in the plural.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadPrizeSounds(object e)
        {
            ((clsPrizeSound) e).GetPrizeSound();
        }

        /// <summary>
        /// PrizeID, SoundType and SoundIndex are three separate int reads on the same
        /// clsPrizeSound. Each call re-casts e.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPrizeSoundPrizeId(object e)
        {
            return ((clsPrizeSound) e).PrizeID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPrizeSoundType(object e)
        {
            return ((clsPrizeSound) e).SoundType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPrizeSoundIndex(object e)
        {
            return ((clsPrizeSound) e).SoundIndex;
        }

        /// <summary>
        /// TempSoundFile and SoundFile are two distinct properties. Each is read and returned as
        /// object without any change.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPrizeSoundTempFile(object e)
        {
            return ((clsPrizeSound) e).TempSoundFile;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPrizeSoundFile(object e)
        {
            return ((clsPrizeSound) e).SoundFile;
        }

        /// <summary>
        /// The argument must be a string, not a file record. For example, a value like
        /// "C:\sounds\win.wav" yields "win.wav". A path ending in a separator yields an empty
        /// string, and a null string yields null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileNameOf(object e)
        {
            return Path.GetFileName((string) e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadPrizeSound(object e)
        {
            return ((clsPrizeSound) e).Read();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClosePrizeSoundReader(object e)
        {
            ((clsPrizeSound) e).CloseDataReader();
        }

        /// <summary>
        /// Unlike the other record groups, eggs get no Read or close wrapper in this file. Only
        /// GetEggs and the field getters are reachable from here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadEggs(object e)
        {
            ((clsEgg) e).GetEggs();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEggTextColor(object e)
        {
            return ((clsEgg) e).TextColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetEggId(object e)
        {
            return ((clsEgg) e).EggID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEggColor(object e)
        {
            return ((clsEgg) e).EggColor;
        }

        /// <summary>
        /// EggLeft, EggTop and EggWidth are plain doubles returned unchanged. Any scaling or
        /// positioning happens in whoever consumes them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggLeft(object e)
        {
            return ((clsEgg) e).EggLeft;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggTop(object e)
        {
            return ((clsEgg) e).EggTop;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggWidth(object e)
        {
            return ((clsEgg) e).EggWidth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEggText(object e)
        {
            return ((clsEgg) e).Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEggFontName(object e)
        {
            return ((clsEgg) e).FontName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggFontSize(object e)
        {
            return ((clsEgg) e).FontSize;
        }

        /// <summary>
        /// Bold and italic are read by separate calls, so a caller building a font style needs both
        /// results.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEggFontBold(object e)
        {
            return ((clsEgg) e).FontBold;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEggFontItalic(object e)
        {
            return ((clsEgg) e).FontItalic;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetEggTextDirection(object e)
        {
            return ((clsEgg) e).TextDirection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEggPicture(object e)
        {
            return ((clsEgg) e).Picture;
        }

        /// <summary>
        /// The picture offsets and scale are separate from EggLeft and EggTop. Each is returned
        /// exactly as clsEgg stores it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggPictureLeft(object e)
        {
            return ((clsEgg) e).PictureLeft;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggPictureTop(object e)
        {
            return ((clsEgg) e).PictureTop;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetEggPictureScale(object e)
        {
            return ((clsEgg) e).PictureScale;
        }

        /// <summary>
        /// Calls GetTexts, which pairs with ReadText and CloseTextReader below in the same way as
        /// the voucher and prize groups.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadTexts(object e)
        {
            ((clsText) e).GetTexts();
        }

        /// <summary>
        /// Color is read from the text record and returned as object, like the egg TextColor
        /// getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTextColor(object e)
        {
            return ((clsText) e).Color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTextId(object e)
        {
            return ((clsText) e).ID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTextContent(object e)
        {
            return ((clsText) e).Content;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTextFontName(object e)
        {
            return ((clsText) e).FontName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetTextFontSize(object e)
        {
            return ((clsText) e).FontSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsTextFontItalic(object e)
        {
            return ((clsText) e).FontItalic;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsTextFontBold(object e)
        {
            return ((clsText) e).FontBold;
        }

        /// <summary>
        /// Angle is returned as a raw double with no unit conversion applied here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetTextAngle(object e)
        {
            return ((clsText) e).Angle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetTextLeft(object e)
        {
            return ((clsText) e).Left;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetTextTop(object e)
        {
            return ((clsText) e).Top;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTextDirection(object e)
        {
            return ((clsText) e).Direction;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReadText(object e)
        {
            return ((clsText) e).Read();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseTextReader(object e)
        {
            ((clsText) e).CloseDataReader();
        }

        #region 常规方法

        /// <summary>
        /// Returns the new command typed as object. It is bound to the connection passed in, and
        /// the caller owns it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateSQLiteCommand(object e)
        {
            return ((SQLiteConnection) e).CreateCommand();
        }

        /// <summary>
        /// Assigns o straight to the grid's SelectedItem with no type check. Whether a value
        /// missing from the grid's items is accepted depends on the grid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGridSelectedItem(object e, object o)
        {
            ((DevExpress.Xpf.Grid.DataControlBase) e).SelectedItem = o;
        }

        /// <summary>
        /// The two bools go through in order as LineTo's isStroked and isSmoothJoin. Passing false
        /// for the first leaves that segment unstroked while still shaping the figure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddLineTo(object e, Point o, bool s, bool @as)
        {
            ((StreamGeometryContext) e).LineTo(o, s, @as);
        }

        /// <summary>
        /// With WPF's default relative mapping mode, (0,0) is the top-left of the filled area. A
        /// start of (0,0) with an end of (1,1) gives a top-left to bottom-right diagonal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGradientStartPoint(object e, Point o)
        {
            ((LinearGradientBrush) e).StartPoint = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGradientEndPoint(object e, Point o)
        {
            ((LinearGradientBrush) e).EndPoint = o;
        }

        /// <summary>
        /// The cast is to GradientBrush, not LinearGradientBrush, so radial brushes are accepted
        /// too. Pad, Reflect or Repeat decides what fills the area beyond the end points.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGradientSpreadMethod(object e, GradientSpreadMethod o)
        {
            ((GradientBrush) e).SpreadMethod = o;
        }

        /// <summary>
        /// Setting true stops later handlers on the route from running unless they were registered
        /// to receive handled events.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRoutedEventHandled(object e, bool o)
        {
            ((RoutedEventArgs) e).Handled = o;
        }

        /// <summary>
        /// The parse uses the current culture. For example, "1.5" gives 1.5 where '.' is the
        /// decimal separator. Text that is not a number throws FormatException, and a null string
        /// throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ParseDouble(object e)
        {
            return Double.Parse((string) e);
        }

        /// <summary>
        /// The cast is to FrameworkContentElement, the base of content elements such as Run. A
        /// FrameworkElement such as a Button throws InvalidCastException here even though it also
        /// has a Tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetElementTag(object e)
        {
            return ((FrameworkContentElement) e).Tag;
        }

        /// <summary>
        /// Lowercases using the current culture, so the result can differ between machine locales
        /// for some letters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerText(object e)
        {
            return ((string) e).ToLower();
        }

        #endregion
        #region 组件连接

        /// <summary>
        /// LoadComponent fills the existing object e from the compiled markup at o. That URI must
        /// be relative, so an absolute URI is rejected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoadComponentFromUri(object e, object o)
        {
            Application.LoadComponent(e, (Uri) o);
        }

        /// <summary>
        /// Each call adds one more subscription. Calling it twice with the same delegate makes that
        /// handler run twice per Loaded event. The same holds for every Add wrapper below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddLoadedHandler(object e, object o)
        {
            ((FrameworkElement) e).Loaded += (RoutedEventHandler) o;
        }

        /// <summary>
        /// Closed fires after the window has closed. Unlike the Closing handler attached below, it
        /// cannot cancel the close.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddClosedHandler(object e, object o)
        {
            ((Window) e).Closed += (EventHandler) o;
        }

        /// <summary>
        /// A CancelEventHandler attached here can set Cancel to true to keep the window open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddClosingHandler(object e, object o)
        {
            ((Window) e).Closing += (CancelEventHandler) o;
        }

        /// <summary>
        /// ItemClick belongs to the DevExpress BarItem, so the cast fails for plain WPF buttons.
        /// Those go through AddClickHandler instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddItemClickHandler(object e, object o)
        {
            ((DevExpress.Xpf.Bars.BarItem) e).ItemClick += (DevExpress.Xpf.Bars.ItemClickEventHandler) o;
        }

        /// <summary>
        /// Subscribes to EditValueChanged on any BaseEdit subclass, since the cast is to the shared
        /// editor base type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddEditValueChangedHandler(object e, object o)
        {
            ((DevExpress.Xpf.Editors.BaseEdit) e).EditValueChanged += (DevExpress.Xpf.Editors.EditValueChangedEventHandler) o;
        }

        /// <summary>
        /// The handler type comes from the DevExpress docking Base namespace, not from the Grid or
        /// Editors namespaces used by the wrappers nearby.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSelectedItemChangedHandler(object e, object o)
        {
            ((DevExpress.Xpf.Docking.LayoutGroup) e).SelectedItemChanged += (DevExpress.Xpf.Docking.Base.SelectedItemChangedEventHandler) o;
        }

        /// <summary>
        /// Uses the same DataControlBase cast as SetGridSelectedItem, but hooks the change of
        /// current item rather than setting the selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddCurrentItemChangedHandler(object e, object o)
        {
            ((DevExpress.Xpf.Grid.DataControlBase) e).CurrentItemChanged += (DevExpress.Xpf.Grid.CurrentItemChangedEventHandler) o;
        }

        /// <summary>
        /// CanExecute runs when WPF re-queries the command. A handler that never sets CanExecute
        /// leaves the command disabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddCanExecuteHandler(object e, object o)
        {
            ((CommandBinding) e).CanExecute += (CanExecuteRoutedEventHandler) o;
        }

        /// <summary>
        /// ButtonBase covers Button, ToggleButton, RepeatButton and their subclasses, so any of
        /// them can be passed as e.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddClickHandler(object e, object o)
        {
            ((ButtonBase) e).Click += (RoutedEventHandler) o;
        }

        /// <summary>
        /// ColorChanged takes a plain RoutedEventHandler here, so the new color must be read from
        /// the editor, not from the event arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddColorChangedHandler(object e, object o)
        {
            ((DevExpress.Xpf.Editors.PopupColorEdit) e).ColorChanged += (RoutedEventHandler) o;
        }

        /// <summary>
        /// Applies to any LookUpEditBase, such as combo-style editors. The handler is again a plain
        /// RoutedEventHandler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSelectedIndexChangedHandler(object e, object o)
        {
            ((DevExpress.Xpf.Editors.LookUpEditBase) e).SelectedIndexChanged += (RoutedEventHandler) o;
        }

        /// <summary>
        /// Validate lets the handler mark the edited value as invalid through the DevExpress
        /// validation event arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddValidateHandler(object e, object o)
        {
            ((DevExpress.Xpf.Editors.BaseEdit) e).Validate += (DevExpress.Xpf.Editors.Validation.ValidateEventHandler) o;
        }

        /// <summary>
        /// DefaultButtonClick fires for the ButtonEdit's built-in button, separately from any other
        /// Click subscriptions on the same control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDefaultButtonClickHandler(object e, object o)
        {
            ((DevExpress.Xpf.Editors.ButtonEdit) e).DefaultButtonClick += (RoutedEventHandler) o;
        }
        #endregion
    }
}
