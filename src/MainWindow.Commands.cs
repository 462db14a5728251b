/*
 * Holds the main window's shared state: routed commands that controls or key gestures can target,
 * binding lists of prize, egg, back-text and voucher data, and optional GC handles. Every field is
 * static, so all MainWindow instances share the same commands, lists and handles.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;

namespace EggLottery
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Each nullable handle starts as null, meaning none is allocated yet. A GCHandle keeps its
        /// target alive (or pinned) until Free is called, so any code that allocates one into these
        /// fields must free it before the field is reset or overwritten.
        /// </summary>
        private static GCHandle? gcHandle1 = null;
        private static GCHandle? gcHandle2 = null;
        private static GCHandle? gcHandle3 = null;
        private static GCHandle? gcHandle4 = null;
        /// <summary>
        /// The four prize handles are a second set, kept apart from the four general handles above.
        /// </summary>
        private static GCHandle? gcPrizeHandle1 = null;
        private static GCHandle? gcPrizeHandle2 = null;
        private static GCHandle? gcPrizeHandle3 = null;
        private static GCHandle? gcPrizeHandle4 = null;
        /// <summary>
        /// A RoutedCommand holds no logic itself. Executing it raises routed events up the element
        /// tree until a CommandBinding handles them, and that binding's CanExecute result enables
        /// or disables the controls bound to the command.
        /// </summary>
        public static RoutedCommand VoucherCmd = new RoutedCommand();
        public static RoutedCommand StartCmd = new RoutedCommand();
        public static RoutedCommand RecordCmd = new RoutedCommand();
        public static RoutedCommand RotateCmd = new RoutedCommand();
        public static RoutedCommand SaveCmd = new RoutedCommand();
        public static RoutedCommand PictureDeleteCmd = new RoutedCommand();
        public static RoutedCommand MoveCmd = new RoutedCommand();
        public static RoutedCommand ZoomInCmd = new RoutedCommand();
        public static RoutedCommand ZoomOutCmd = new RoutedCommand();
        public static RoutedCommand TextAddCmd = new RoutedCommand();
        public static RoutedCommand TextDeleteCmd = new RoutedCommand();
        public static RoutedCommand TextRotateCmd = new RoutedCommand();
        public static RoutedCommand TextCopyCmd = new RoutedCommand();
        public static RoutedCommand TextMoveCmd = new RoutedCommand();
        public static RoutedCommand TextMoveUpCmd = new RoutedCommand();
        public static RoutedCommand TextMoveDownCmd = new RoutedCommand();
        public static RoutedCommand AdvancedPrizeCmd = new RoutedCommand();
        public static RoutedCommand EggAddCmd = new RoutedCommand();
        public static RoutedCommand EggDeleteCmd = new RoutedCommand();
        public static RoutedCommand EggCopyCmd = new RoutedCommand();
        public static RoutedCommand EggMoveCmd = new RoutedCommand();
        public static RoutedCommand EggMoveUpCmd = new RoutedCommand();
        public static RoutedCommand EggMoveDownCmd = new RoutedCommand();
        public static RoutedCommand PrizeAddCmd = new RoutedCommand();
        public static RoutedCommand PrizeDeleteCmd = new RoutedCommand();
        public static RoutedCommand PrizeCopyCmd = new RoutedCommand();
        public static RoutedCommand PrizeMoveUpCmd = new RoutedCommand();
        public static RoutedCommand PrizeMoveDownCmd = new RoutedCommand();
        public static RoutedCommand ExportCmd = new RoutedCommand();
        public static RoutedCommand SetPasswordCmd = new RoutedCommand();
        /// <summary>
        /// BindingList raises ListChanged on add, remove and reset, so controls bound to these
        /// lists refresh without manual updates.
        /// </summary>
        public static BindingList<PrizeData> PrizeList = new BindingList<PrizeData>();
        public static BindingList<EggData> EggList = new BindingList<EggData>();
        public static BindingList<BackTextData> BackTextList = new BindingList<BackTextData>();
        public static BindingList<int> VoucherIDList = new BindingList<int>();
        public static BindingList<string> VoucherNameList = new BindingList<string>();
    }
}
