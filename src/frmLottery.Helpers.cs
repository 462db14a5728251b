using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace EggLottery
{
    // The one-line helpers the draw window calls: timers, worker, cursor, bar items, eggs, prizes and canvas.
    public partial class frmLottery
    {
        internal static object GetResourceObject(int id) => ResourceHost.StringTable.GetString(id);

        internal static License_Type GetLicenseType() => App.LicenseType();

        internal static bool IsSpecialLicenseType() => App.IsSpecialLicenseType();

        internal static void AddDoWorkHandler(BackgroundWorker worker, DoWorkEventHandler handler) => worker.DoWork += handler;

        internal static bool IsWorkerBusy(BackgroundWorker worker) => worker.IsBusy;

        internal static void StartWorker(BackgroundWorker worker) => worker.RunWorkerAsync();

        internal static void AddTimerTickHandler(DispatcherTimer timer, EventHandler handler) => timer.Tick += handler;

        internal static void SetTimerInterval(DispatcherTimer timer, TimeSpan interval) => timer.Interval = interval;

        internal static void SetTimerEnabled(DispatcherTimer timer, bool enabled) => timer.IsEnabled = enabled;

        internal static bool IsTimerEnabled(DispatcherTimer timer) => timer.IsEnabled;

        internal static void StopTimer(DispatcherTimer timer) => timer.Stop();

        internal static object GetDispatcher(DispatcherObject element) => element.Dispatcher;

        internal static object GetOwner(Window window) => window.Owner;

        internal static void SetInputMethodEnabled(DependencyObject element, bool enabled) => InputMethod.SetIsInputMethodEnabled(element, enabled);

        internal static void SetCursor(FrameworkElement element, Cursor cursor) => element.Cursor = cursor;

        internal static Cursor GetNoCursor() => Cursors.None;

        internal static void SetCanExecute(CanExecuteRoutedEventArgs e, bool canExecute) => e.CanExecute = canExecute;

        internal static void SetBarItemVisible(DevExpress.Xpf.Bars.BarItem item, bool visible) => item.IsVisible = visible;

        internal static bool IsBarItemVisible(DevExpress.Xpf.Bars.BarItem item) => item.IsVisible;

        internal static void InvokeMusicPlayClick(MainWindow window, object sender, RoutedEventArgs e) => window.cmdMusicPlay_Click(sender, e);

        internal static void InvokeDoPlayPrizeSound(MainWindow window, int prizeIndex) => window.DoPlayPrizeSound(prizeIndex);

        internal static void StopSoundPlayer(System.Media.SoundPlayer player) => player.Stop();

        internal static MessageBoxResult ShowMessageBox(object text, string caption, MessageBoxButton button, MessageBoxImage image) => MessageBox.Show((string)text, caption, button, image);

        internal static DateTime GetNow() => DateTime.Now;

        internal static bool IsEarlier(DateTime first, DateTime second) => first < second;

        internal static int NextRandom(Random random, int maxValue) => random.Next(maxValue);

        internal static Color GetGreenColor() => Colors.Green;

        internal static Color GetBlackColor() => Colors.Black;

        internal static Color GetRedColor() => Colors.Red;

        internal static void ClearPrizeKeys(List<PrizeKey> list) => list.Clear();

        internal static void ClearPrizePriorities(List<PrizePriority> list) => list.Clear();

        internal static int GetPresentCount(Prize prize) => prize.PresentCount;

        internal static void SetPresentCount(Prize prize, int count) => prize.PresentCount = count;

        internal static double GetPrizeRatioValue(Prize prize) => prize.PrizeRatio;

        internal static int GetPrizeVoucherId(Prize prize) => prize.VoucherID;

        internal static object GetPrintQueue(PrintDialog dialog) => dialog.PrintQueue;

        internal static int GetEggCount(List<EggData> list) => list.Count;

        internal static bool IsEggEnabled(EggData egg) => egg.Enabled;

        internal static void SetEggEnabled(EggData egg, bool enabled) => egg.Enabled = enabled;

        internal static Storyboard GetEggPrizeStoryboard(EggData egg) => egg.prizeSB;

        internal static void SetEggPrizeStoryboard(EggData egg, Storyboard storyboard) => egg.prizeSB = storyboard;

        internal static double GetEggDataLeft(EggData egg) => egg.EggLeft;

        internal static double GetEggDataTop(EggData egg) => egg.EggTop;

        internal static int GetEggZIndex(EggData egg) => egg.ZIndex;

        internal static void SetEggZIndex(EggData egg, int zIndex) => egg.ZIndex = zIndex;

        internal static object FindElementByName(FrameworkElement element, object name) => element.FindName((string)name);

        internal static object ConcatStrings(object first, object second) => string.Concat(first, second);

        internal static void RemoveStoryboardTarget(Storyboard storyboard, FrameworkElement element) => storyboard.Remove(element);

        internal static void SetCanvasLeft(UIElement element, double left) => Canvas.SetLeft(element, left);

        internal static void SetCanvasTop(UIElement element, double top) => Canvas.SetTop(element, top);

        internal static void SetPanelZIndex(UIElement element, int zIndex) => Panel.SetZIndex(element, zIndex);

        internal static void SetImageSource(Image image, ImageSource source) => image.Source = source;

        // Smash effect 2: the egg breaks into four pieces that fly apart and fade, then the prize shows.
        private void DoDrawEggFragment(int eggIndex)
        {
            Image imgEgg = cvBack.FindName((string)GetResourceObject(25964) + eggIndex.ToString()) as Image;
            if (imgEgg == null || imgEgg.Source == null)
            {
                return;
            }

            Duration dt = new Duration(TimeSpan.FromSeconds(mdblZadanTransferSpeed));
            double width = EggList[eggIndex].EggWidth;
            double height = EggList[eggIndex].EggHeight;
            DrawingGroup fragments = new DrawingGroup();
            for (int row = 0; row < 2; row++)
            {
                for (int col = 0; col < 2; col++)
                {
                    DrawingGroup piece = new DrawingGroup();
                    piece.ClipGeometry = new RectangleGeometry(new Rect(col * width / 2, row * height / 2, width / 2, height / 2));
                    piece.Children.Add(new ImageDrawing(imgEgg.Source, new Rect(0, 0, width, height)));
                    TranslateTransform move = new TranslateTransform();
                    piece.Transform = move;
                    fragments.Children.Add(piece);
                    move.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(0, (col * 2 - 1) * width / 2, dt));
                    move.BeginAnimation(TranslateTransform.YProperty, new DoubleAnimation(0, (row * 2 - 1) * height / 2, dt));
                }
            }
            imgEgg.Source = new DrawingImage(fragments);

            DoubleAnimation daFade = new DoubleAnimation(1, 0, dt) { FillBehavior = FillBehavior.Stop };
            daFade.Completed += daZadan_Completed;
            imgEgg.BeginAnimation(UIElement.OpacityProperty, daFade);
        }
    }
}
