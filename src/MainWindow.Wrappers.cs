/*
 * Thin static pass-throughs for MainWindow: each takes its arguments as object, casts them to a
 * concrete WPF, WinForms, DevExpress, ADO.NET or application type (Window, DbConnection,
 * PrizeData, RangeBaseEdit and so on), then reads one property, sets one property or makes one
 * call. No state is shared between them and they have no required call order, except where a pair
 * of members, such as a media player's Open and Play, needs one. Callers must pass the exact
 * expected type, or a subclass of it. A wrong type throws InvalidCastException at the cast, and
 * null reaches the member access and throws NullReferenceException. Results come back as object,
 * so callers must cast them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data.Common;
using Microsoft.Win32;
using System.Diagnostics;
using System.Printing;
using System.Collections.ObjectModel;
using System.Security.Cryptography;
using System.Reflection;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;

namespace EggLottery
{
	/// <summary>
	/// MainWindow.xaml 的交互逻辑
	/// </summary>
	public partial class MainWindow : System.Windows.Window
	{
		/// <summary>
		/// The setting comes back as object whatever its declared type, so a value-type setting is
		/// boxed and the caller must unbox it to the exact type.
		/// </summary>
		internal static object GetSettingsShowSamples(object settings)
		{
			return ((EggLottery.Properties.Settings)settings).ShowSamples;
		}

		internal static void SetWindowOwner(object window, object owner)
		{
			((System.Windows.Window)window).Owner = (System.Windows.Window)owner;
		}

		internal static void ShowWindow(object window)
		{
			((System.Windows.Window)window).Show();
		}

		/// <summary>
		/// FileSystemInfo caches its state, so Exists can be stale if the file or folder was
		/// created or removed after the object was first queried, unless it was refreshed.
		/// </summary>
		internal static bool FileOrFolderExists(object info)
		{
			return ((FileSystemInfo)info).Exists;
		}

		/// <summary>
		/// For a DirectoryInfo this is the non-recursive Delete, which throws if the folder is not
		/// empty. For a FileInfo a missing file is not an error.
		/// </summary>
		internal static void DeleteFileSystemInfo(object info)
		{
			((FileSystemInfo)info).Delete();
		}

		internal static void CloseDbConnection(object connection)
		{
			((DbConnection)connection).Close();
		}

		/// <summary>
		/// Setting true tells the raiser to abandon the operation. In a window Closing handler, for
		/// example, the window stays open.
		/// </summary>
		internal static void SetCancelFlag(object args, bool value)
		{
			((System.ComponentModel.CancelEventArgs)args).Cancel = value;
		}

		/// <summary>
		/// The cast to string happens before App.EncryptString is reached, so a non-string argument
		/// fails here rather than inside the encryption.
		/// </summary>
		internal static object EncryptText(object text)
		{
			return App.EncryptString((string)text);
		}

		internal static void SetSettingsResource(object settings, object value)
		{
			((EggLottery.Properties.Settings)settings).Resource = (string)value;
		}

		/// <summary>
		/// UseShellExecute lets a document path or URL open with its associated program instead of
		/// needing an executable. Process.Start can return null when no new process is started, so
		/// the returned object may be null.
		/// </summary>
		internal static object StartProcess(object fileName)
		{
			return Process.Start(new ProcessStartInfo((string)fileName) { UseShellExecute = true });
		}

		internal static void SetWindowTitle(object window, object title)
		{
			((System.Windows.Window)window).Title = (string)title;
		}

		internal static void SetTextBlockText(object textBlock, object text)
		{
			((System.Windows.Controls.TextBlock)textBlock).Text = (string)text;
		}

		/// <summary>
		/// An index of -1 clears the selection. Other indexes must lie within the editor's item
		/// list.
		/// </summary>
		internal static void SetLookUpSelectedIndex(object edit, int index)
		{
			((LookUpEditBase)edit).SelectedIndex = index;
		}

		/// <summary>
		/// Stop rewinds the player but keeps the media open. CloseMediaPlayer is what releases it.
		/// </summary>
		internal static void StopMediaPlayer(object player)
		{
			((MediaPlayer)player).Stop();
		}

		internal static void CloseMediaPlayer(object player)
		{
			((MediaPlayer)player).Close();
		}

		internal static void SetImageSource(object image, object source)
		{
			((System.Windows.Controls.Image)image).Source = (ImageSource)source;
		}

		internal static void SetElementVisibility(object element, Visibility visibility)
		{
			((UIElement)element).Visibility = visibility;
		}

		/// <summary>
		/// This cast is to ContentElement, not UIElement. Passing an ordinary control throws here;
		/// SetElementEnabled handles those.
		/// </summary>
		internal static void SetContentEnabled(object element, bool enabled)
		{
			((ContentElement)element).IsEnabled = enabled;
		}

		internal static void SetEditValue(object edit, object value)
		{
			((BaseEdit)edit).EditValue = value;
		}

		/// <summary>
		/// WinForms SystemInformation gives an integer pixel size, not WPF device-independent
		/// units. Callers using it to place WPF windows must allow for any DPI scaling.
		/// </summary>
		internal static System.Drawing.Size GetPrimaryMonitorSize()
		{
			return SystemInformation.PrimaryMonitorSize;
		}

		internal static System.Windows.Media.Color GetWhiteColor()
		{
			return Colors.White;
		}

		internal static void SetPopupColor(object edit, System.Windows.Media.Color color)
		{
			((PopupColorEdit)edit).Color = color;
		}

		/// <summary>
		/// Brushes.White is a shared frozen brush, so code that later tries to modify the returned
		/// brush will throw.
		/// </summary>
		internal static object GetWhiteBrush()
		{
			return System.Windows.Media.Brushes.White;
		}

		internal static void SetPanelBackground(object panel, object brush)
		{
			((System.Windows.Controls.Panel)panel).Background = (System.Windows.Media.Brush)brush;
		}

		/// <summary>
		/// The cast is to Collection&lt;T&gt;, so any subclass of it is accepted. The same holds
		/// for the two clear helpers below.
		/// </summary>
		internal static void ClearEggs(object eggs)
		{
			((Collection<EggData>)eggs).Clear();
		}

		internal static void ClearBackTexts(object backTexts)
		{
			((Collection<BackTextData>)backTexts).Clear();
		}

		internal static void ClearPrizes(object prizes)
		{
			((Collection<PrizeData>)prizes).Clear();
		}

		internal static void SetRangeValue(object edit, double value)
		{
			((RangeBaseEdit)edit).Value = value;
		}

		/// <summary>
		/// ConvertFromString accepts named colors such as Red or hex forms such as #FFFF0000. It
		/// returns a boxed Color and throws FormatException for text it cannot parse.
		/// </summary>
		internal static object ParseColorString(object text)
		{
			return System.Windows.Media.ColorConverter.ConvertFromString((string)text);
		}

		internal static int GetLookUpSelectedIndex(object edit)
		{
			return ((LookUpEditBase)edit).SelectedIndex;
		}

		internal static double GetRangeValue(object edit)
		{
			return ((RangeBaseEdit)edit).Value;
		}

		/// <summary>
		/// Width is the explicitly set width, not ActualWidth. An element sized automatically
		/// returns NaN, and NaN spreads through any position arithmetic built on it.
		/// </summary>
		internal static double GetElementWidth(object element)
		{
			return ((FrameworkElement)element).Width;
		}

		/// <summary>
		/// Canvas.Left is an attached property and only moves the element when its parent panel is
		/// a Canvas.
		/// </summary>
		internal static void SetCanvasLeft(object element, double left)
		{
			Canvas.SetLeft((UIElement)element, left);
		}

		/// <summary>
		/// As with GetElementWidth, this is NaN for an element sized automatically rather than its
		/// rendered height.
		/// </summary>
		internal static double GetElementHeight(object element)
		{
			return ((FrameworkElement)element).Height;
		}

		internal static void SetCanvasTop(object element, double top)
		{
			Canvas.SetTop((UIElement)element, top);
		}

		internal static void SetPrizeId(object prize, int value)
		{
			((PrizeData)prize).PrizeID = value;
		}

		internal static void SetPrizeDataName(object prize, object value)
		{
			((PrizeData)prize).PrizeName = (string)value;
		}

		internal static void SetPrizeDataRatio(object prize, double value)
		{
			((PrizeData)prize).PrizeRatio = value;
		}

		internal static void SetPrizePresentTime(object prize, DateTime value)
		{
			((PrizeData)prize).PresentTime = value;
		}

		internal static void SetPrizeDataQuota(object prize, bool value)
		{
			((PrizeData)prize).Quota = value;
		}

		internal static void SetPrizeDataPicture(object prize, object value)
		{
			((PrizeData)prize).Picture = (BitmapImage)value;
		}

		internal static void SetPrizeDataSoundType(object prize, int value)
		{
			((PrizeData)prize).SoundType = value;
		}

		internal static void SetPrizeSoundFileTitle(object prize, object value)
		{
			((PrizeData)prize).SoundFileTitle = (string)value;
		}

		internal static void SetPrizeSoundFile(object prize, object value)
		{
			((PrizeData)prize).SoundFile = (string)value;
		}

		internal static void SetPrizeDataSoundIndex(object prize, int value)
		{
			((PrizeData)prize).SoundIndex = value;
		}

		internal static void SetPrizeVoucherId(object prize, int value)
		{
			((PrizeData)prize).VoucherID = value;
		}

		internal static void SetPrizeVoucherSelectedIndex(object prize, int value)
		{
			((PrizeData)prize).VoucherSelectedIndex = value;
		}

		internal static void RefreshGridData(object grid)
		{
			((DataControlBase)grid).RefreshData();
		}

		internal static void SetLayoutSelectedTabIndex(object group, int index)
		{
			((LayoutGroup)group).SelectedTabIndex = index;
		}

		internal static object FindNamedElement(object element, object name)
		{
			// FindName searches the element's namescope and returns null when no element has that
			// name.
			return ((FrameworkElement)element).FindName((string)name);
		}

		internal static object GetPanelChildren(object panel)
		{
			return ((System.Windows.Controls.Panel)panel).Children;
		}

		internal static void RemoveChildElement(object children, object element)
		{
			((UIElementCollection)children).Remove((UIElement)element);
		}

		/// <summary>
		/// Removing a child from a panel does not unregister its name, so this is a separate step.
		/// UnregisterName throws ArgumentException if the name is not registered.
		/// </summary>
		internal static void UnregisterElementName(object element, object name)
		{
			((FrameworkElement)element).UnregisterName((string)name);
		}

		internal static void SetFileDialogTitle(object dialog, object title)
		{
			((Microsoft.Win32.FileDialog)dialog).Title = (string)title;
		}

		internal static void SetFileDialogDefaultExt(object dialog, object extension)
		{
			((Microsoft.Win32.FileDialog)dialog).DefaultExt = (string)extension;
		}

		internal static void SetFileDialogFilter(object dialog, object filter)
		{
			((Microsoft.Win32.FileDialog)dialog).Filter = (string)filter;
		}

		internal static object GetFileDialogFileName(object dialog)
		{
			return ((Microsoft.Win32.FileDialog)dialog).FileName;
		}

		internal static object GetTextEditText(object edit)
		{
			return ((TextEditBase)edit).Text;
		}

		internal static void SetFileDialogAddExtension(object dialog, bool value)
		{
			((Microsoft.Win32.FileDialog)dialog).AddExtension = value;
		}

		internal static void SetFileDialogValidateNames(object dialog, bool value)
		{
			((Microsoft.Win32.FileDialog)dialog).ValidateNames = value;
		}

		internal static void SetFileDialogFileName(object dialog, object fileName)
		{
			((Microsoft.Win32.FileDialog)dialog).FileName = (string)fileName;
		}

		internal static void SetOverwritePrompt(object dialog, bool value)
		{
			((Microsoft.Win32.SaveFileDialog)dialog).OverwritePrompt = value;
		}

		internal static System.Data.ConnectionState GetDbConnectionState(object connection)
		{
			return ((DbConnection)connection).State;
		}

		internal static object GetExceptionMessage(object exception)
		{
			return ((Exception)exception).Message;
		}

		/// <summary>
		/// string.Concat treats null parts as empty strings, so only a non-string argument makes
		/// this fail, at the cast.
		/// </summary>
		internal static object ConcatFourStrings(object first, object second, object third, object fourth)
		{
			return string.Concat((string)first, (string)second, (string)third, (string)fourth);
		}

		internal static void OpenDbConnection(object connection)
		{
			((DbConnection)connection).Open();
		}

		internal static object GetWaitCursor()
		{
			return System.Windows.Input.Cursors.Wait;
		}

		/// <summary>
		/// The override cursor applies to the whole application until it is set back to null.
		/// Pairing a call with GetWaitCursor must therefore be undone explicitly.
		/// </summary>
		internal static void SetMouseOverrideCursor(object cursor)
		{
			Mouse.OverrideCursor = (System.Windows.Input.Cursor)cursor;
		}

		internal static void StopSoundPlayer(object player)
		{
			((System.Media.SoundPlayer)player).Stop();
		}

		internal static void SetWindowLeft(object window, double left)
		{
			((System.Windows.Window)window).Left = left;
		}

		internal static void SetWindowTop(object window, double top)
		{
			((System.Windows.Window)window).Top = top;
		}

		internal static void SetElementWidth(object element, double width)
		{
			((FrameworkElement)element).Width = width;
		}

		internal static void SetElementHeight(object element, double height)
		{
			((FrameworkElement)element).Height = height;
		}

		/// <summary>
		/// SpinEdit exposes its value as decimal. The two converters below turn it into the double
		/// or int the other controls and fields use.
		/// </summary>
		internal static decimal GetSpinEditValue(object edit)
		{
			return ((SpinEdit)edit).Value;
		}

		/// <summary>
		/// Converting decimal to double can lose precision for values with more significant digits
		/// than a double holds.
		/// </summary>
		internal static double ConvertDecimalToDouble(decimal value)
		{
			return (double)value;
		}

		internal static object GetPanelBackground(object panel)
		{
			return ((System.Windows.Controls.Panel)panel).Background;
		}

		internal static object GetImageSource(object image)
		{
			return ((System.Windows.Controls.Image)image).Source;
		}

		internal static double GetRangeMaximum(object edit)
		{
			return ((RangeBaseEdit)edit).Maximum;
		}

		internal static int ConvertDecimalToInt(decimal value)
		{
			// The explicit decimal-to-int cast truncates toward zero: 2.7 becomes 2 and -2.7
			// becomes -2. A value outside the int range throws OverflowException.
			return (int)value;
		}

		internal static object GetAssemblyCodeBase(object assemblyName)
		{
			return ((AssemblyName)assemblyName).CodeBase;
		}

		internal static object GetDirectoryNameOf(object path)
		{
			// Path.GetDirectoryName returns null for a root path or a null input, so the result
			// can be null.
			return System.IO.Path.GetDirectoryName((string)path);
		}

		/// <summary>
		/// rowHandle is a DevExpress grid row handle, which identifies a row in the view, not a
		/// position in the bound list.
		/// </summary>
		internal static void DeleteGridRow(object view, int rowHandle)
		{
			((GridViewBase)view).DeleteRow(rowHandle);
		}

		internal static object GetDataViewControl(object view)
		{
			return ((DataViewBase)view).DataControl;
		}

		internal static object GetGridColumns(object grid)
		{
			return ((GridControl)grid).Columns;
		}

		internal static void SetGridCurrentColumn(object grid, object column)
		{
			((DataControlBase)grid).CurrentColumn = (ColumnBase)column;
		}

		internal static object GetPrizeDataName(object prize)
		{
			return ((PrizeData)prize).PrizeName;
		}

		internal static double GetPrizeDataRatio(object prize)
		{
			return ((PrizeData)prize).PrizeRatio;
		}

		internal static DateTime GetPrizeDataPresentTime(object prize)
		{
			return ((PrizeData)prize).PresentTime;
		}

		internal static bool GetPrizeQuota(object prize)
		{
			return ((PrizeData)prize).Quota;
		}

		internal static object GetPrizeDataPicture(object prize)
		{
			return ((PrizeData)prize).Picture;
		}

		internal static object GetPrizeDataSoundFile(object prize)
		{
			return ((PrizeData)prize).SoundFile;
		}

		internal static object GetPrizeSoundFileTitle(object prize)
		{
			return ((PrizeData)prize).SoundFileTitle;
		}

		internal static int GetPrizeDataSoundIndex(object prize)
		{
			return ((PrizeData)prize).SoundIndex;
		}

		internal static int GetPrizeDataSoundType(object prize)
		{
			return ((PrizeData)prize).SoundType;
		}

		internal static int GetPrizeDataVoucherId(object prize)
		{
			return ((PrizeData)prize).VoucherID;
		}

		internal static int GetPrizeVoucherSelectedIndex(object prize)
		{
			return ((PrizeData)prize).VoucherSelectedIndex;
		}

		internal static void ShowHelpTopic(object parent, object helpFile, object keyword)
		{
			// Help.ShowHelp is a WinForms API and needs a WinForms Control as its parent. A WPF
			// window cannot be passed here.
			System.Windows.Forms.Help.ShowHelp((System.Windows.Forms.Control)parent, (string)helpFile, (string)keyword);
		}

		internal static void SetRangeMinimum(object edit, double value)
		{
			((RangeBaseEdit)edit).Minimum = value;
		}

		internal static void SetRangeMaximum(object edit, double value)
		{
			((RangeBaseEdit)edit).Maximum = value;
		}

		internal static double GetEggDataLeft(object egg)
		{
			return ((EggData)egg).EggLeft;
		}

		internal static double GetEggDataTop(object egg)
		{
			return ((EggData)egg).EggTop;
		}

		internal static double GetBackTextLeft(object backText)
		{
			return ((BackTextData)backText).Left;
		}

		internal static double GetBackTextTop(object backText)
		{
			return ((BackTextData)backText).Top;
		}

		internal static object GetDockController(object manager)
		{
			return ((DockLayoutManager)manager).DockController;
		}

		internal static bool DockItemRelativeTo(object controller, object item, object target, DevExpress.Xpf.Layout.Core.DockType type)
		{
			// Dock returns whether the item was actually docked at the given side of the target,
			// so callers can react to a refused dock.
			return ((IDockController)controller).Dock((BaseLayoutItem)item, (BaseLayoutItem)target, type);
		}

		internal static double GetBackTextAngle(object backText)
		{
			return ((BackTextData)backText).TextAngle;
		}

		internal static double GetTransformScaleX(object transform)
		{
			// ScaleX is 1 for normal size. A negative value such as -1 mirrors the content
			// horizontally.
			return ((ScaleTransform)transform).ScaleX;
		}

		internal static void SetBarEditValue(object item, object value)
		{
			((DevExpress.Xpf.Bars.BarEditItem)item).EditValue = value;
		}

		internal static void SetElementEnabled(object element, bool enabled)
		{
			((UIElement)element).IsEnabled = enabled;
		}

		internal static System.Windows.Input.Key ParseKeyFromString(object text)
		{
			// The string is handed to App.DoParseKey, whose result is returned unchanged as a Key.
			return App.DoParseKey((string)text);
		}

		internal static void AddMediaEndedHandler(object player, object handler)
		{
			((MediaPlayer)player).MediaEnded += (EventHandler)handler;
		}

		internal static void OpenMediaUri(object player, object uri)
		{
			((MediaPlayer)player).Open((Uri)uri);
		}

		internal static void PlayMediaPlayer(object player)
		{
			((MediaPlayer)player).Play();
		}
	}
}
