/*
 * Drives the drawing stage of an egg lottery window: the constructor resets the draw counters and
 * wires the voucher-printing worker, and the Loaded handler loads the project, prepares the
 * lottery, picks the first prize and creates three dispatcher timers without starting them.
 * prizeTimer_Tick awards the chosen prize once, saves it, may print a voucher in the background
 * and picks the next prize. resetTimer_Tick restores every egg once no egg is selected and
 * mintResetWait seconds have passed. nextDrawTimer_Tick waits mintNextDrawWait seconds, then shows
 * the selected egg's prize picture and allows the next draw. The handlers share mintEggIndex,
 * NextPrize, mblnDrawFinished and mblnDrawEnabled, and the two waiting timers measure elapsed time
 * against their start fields on each tick.
 */
using System;
using System.Collections.Generic;

namespace EggLottery {
	public partial class frmLottery : System.Windows.Window {
		/// <summary>
		/// -1 means no egg is selected; resetTimer_Tick does its work only while it is -1, and
		/// DoProcessPrizePicture uses it directly as an index into EggList.
		/// </summary>
		private int mintEggIndex = -1;

		public double mdblZadanTransferSpeed;

		public int mintZadanEffect;

		public int mintResetMode;

		public int mintResetWait;

		private int mintDrawControlMode;

		/// <summary>
		/// Seconds counted from nextDrawTimerStart; because the timer ticks once a second, the
		/// picture appears on the first tick at or after that moment.
		/// </summary>
		private int mintNextDrawWait = 5;

		private double mdblPrizePictureMaxSize = 0.8;

		private double mdblPrizeTransferSpeed = 1.0;

		private System.Windows.Media.Imaging.BitmapImage mbiPrizePicture;

		private int mintPrizeStoryBoardCompletedTimes;

		private bool mblnDrawFinished = true;

		private bool mblnDrawEnabled = true;

		private bool mblnHidePrizePicture;

		private int mintPrizePictureStayAlign = 1;

		private bool mblnLotteryFinished;

		private int advPrizeID;

		private System.Windows.Threading.DispatcherTimer prizeTimer;

		private System.Windows.Threading.DispatcherTimer resetTimer;

		/// <summary>
		/// Reference time that resetTimer_Tick adds mintResetWait seconds to before it restores the
		/// eggs.
		/// </summary>
		private DateTime resetTimerStart = DateTime.Now;

		private System.Windows.Threading.DispatcherTimer nextDrawTimer;

		private DateTime nextDrawTimerStart = DateTime.Now;

		private System.Collections.Generic.List<Prize> PrizeList = new System.Collections.Generic.List<Prize>();

		private System.Collections.Generic.List<AdvancedPrizeData> AdvPrizeList = new System.Collections.Generic.List<AdvancedPrizeData>();

		private static System.Collections.Generic.List<EggData> EggList;

		/// <summary>
		/// Index into PrizeList that prizeTimer_Tick awards; it must be a valid index when that
		/// timer fires.
		/// </summary>
		private int NextPrize;

		private int LotteryCount = 1;

		private bool mblnEnableSpecial;

		private bool mblnAllowPressSpecialKey = true;

		private int mintGenerateModeAfterQuota;

		private System.Collections.Generic.List<PrizeKey> PrizeKeyList = new System.Collections.Generic.List<PrizeKey>();

		private System.Collections.Generic.List<PrizePriority> PrizePriorityList = new System.Collections.Generic.List<PrizePriority>();

		private System.Collections.Generic.List<GlobalPriority> GlobalPriorityList = new System.Collections.Generic.List<GlobalPriority>();

		private readonly System.ComponentModel.BackgroundWorker workerPrintVoucher = new System.ComponentModel.BackgroundWorker();

		/// <summary>
		/// Voucher id of the last awarded prize; any value above zero enables PrintVoucherCmd.
		/// </summary>
		private int mintVoucherID;

		public static System.Windows.Input.RoutedCommand PrintVoucherCmd = default(System.Windows.Input.RoutedCommand);

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public frmLottery() : base() {
			InitializeComponent();
			// The constructor sets LotteryCount back to 0, overriding its field initializer, so
			// the first award makes it 1.
			NextPrize = 0;
			LotteryCount = 0;
			mblnLotteryFinished = false;
			mblnEnableSpecial = false;
			mblnAllowPressSpecialKey = true;
			mintGenerateModeAfterQuota = 0;
			ClearPrizeKeys(PrizeKeyList);
			ClearPrizePriorities(PrizePriorityList);
			AddDoWorkHandler(workerPrintVoucher, new System.ComponentModel.DoWorkEventHandler(workerPrintVoucher_DoWork));
			SetInputMethodEnabled(this, false);
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PrintVoucherCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
			// For example, a voucher id of 0 disables the print command, and 12 enables it.
			SetCanExecute(e, mintVoucherID > 0);
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void workerPrintVoucher_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
			// The work is marshalled back to the UI thread, so the worker thread blocks until the
			// voucher has printed.
			Dispatcher.Invoke(new Action(() => App.DoPrintVoucher(mintVoucherID, -1)));
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e) {
			// The owner must be a MainWindow or this cast throws.
			MainWindow mainWindow = (MainWindow)GetOwner(this);
			InvokeMusicPlayClick(mainWindow, null, null);
			// Order matters: the project is read before the lottery is set up, and a prize is
			// generated only after setup.
			DoGetProject();
			DoInitLottery();
			DoGeneratePrize();
			if (IsSpecialLicenseType()) {
				DoGetSpecialSetting();
			}
			SetBarItemVisible(bPrintVoucher, App.EnableContextMenu);
			SetBarItemVisible(bExit, App.EnableContextMenu);
			// With the control key option on, drawing starts disabled until something else enables
			// it.
			if (App.EnableControlKey) {
				mblnDrawEnabled = false;
			}
			else {
				mblnDrawEnabled = true;
			}
			// Intervals are 10 ms for the prize timer, 500 ms for the reset timer and 1 s for the
			// next-draw timer.
			prizeTimer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal, (System.Windows.Threading.Dispatcher)GetDispatcher(this));
			SetTimerInterval(prizeTimer, new System.TimeSpan(0, 0, 0, 0, 10));
			AddTimerTickHandler(prizeTimer, new System.EventHandler(prizeTimer_Tick));
			resetTimer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal, (System.Windows.Threading.Dispatcher)GetDispatcher(this));
			SetTimerInterval(resetTimer, new System.TimeSpan(0, 0, 0, 0, 500));
			AddTimerTickHandler(resetTimer, new System.EventHandler(resetTimer_Tick));
			nextDrawTimer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal, (System.Windows.Threading.Dispatcher)GetDispatcher(this));
			SetTimerInterval(nextDrawTimer, new System.TimeSpan(0, 0, 0, 1, 0));
			AddTimerTickHandler(nextDrawTimer, new System.EventHandler(nextDrawTimer_Tick));
			if (GetLicenseType() == License_Type.Trial || GetLicenseType() == License_Type.TrialSpecial || IsBarItemVisible(mainWindow.bHelpActivate)) {
				int num = NextRandom(new System.Random(), 100) % 3;
				if (num == 0) {
					new System.Windows.Media.SolidColorBrush(GetGreenColor());
				}
				else if (num == 1) {
					new System.Windows.Media.SolidColorBrush(GetBlackColor());
				}
				else {
					new System.Windows.Media.SolidColorBrush(GetRedColor());
				}
			}
			SetCursor(this, GetNoCursor());
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void prizeTimer_Tick(object sender, System.EventArgs e) {
			// Ignores a tick that arrives before the timer has been created.
			if (prizeTimer == null) {
				return;
			}
			// Stops itself first so that each start awards exactly one prize.
			SetTimerEnabled(prizeTimer, false);
			StopTimer(prizeTimer);
			MainWindow mainWindow = (MainWindow)GetOwner(this);
			StopSoundPlayer(mainWindow.msoundPlayer);
			InvokeDoPlayPrizeSound(mainWindow, NextPrize);
			LotteryCount++;
			// Increments the present count on the prize at NextPrize before DoSavePrize stores it.
			Prize prize = PrizeList[NextPrize];
			SetPresentCount(prize, GetPresentCount(prize) + 1);
			DoSavePrize(NextPrize);
			mintVoucherID = GetPrizeVoucherId(PrizeList[NextPrize]);
			// Prints only when printing is on, a default print queue exists and the worker is
			// idle; a request made while a print is running is dropped.
			if (App.PrintVoucher && GetPrintQueue(new System.Windows.Controls.PrintDialog()) != null && !IsWorkerBusy(workerPrintVoucher)) {
				StartWorker(workerPrintVoucher);
			}
			// The next prize is picked only after the current one is counted and saved.
			DoGeneratePrize();
			mblnAllowPressSpecialKey = true;
			// Licenses other than the two trial types stop here; the checks below apply only to
			// trials.
			if (GetLicenseType() != License_Type.Trial && GetLicenseType() != License_Type.TrialSpecial) {
				return;
			}
			// With a Trial license, the 7th, 14th, 21st and later multiples of 7 awards each show
			// a message and end the lottery; TrialSpecial does the same on every 3rd award, and
			// both end at 50.
			if (GetLicenseType() == License_Type.Trial && LotteryCount % 7 == 0) {
				ShowMessageBox(GetResourceObject(25700), App.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
				mblnLotteryFinished = true;
			}
			if (GetLicenseType() == License_Type.TrialSpecial && LotteryCount % 3 == 0) {
				ShowMessageBox(GetResourceObject(25778), App.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
				mblnLotteryFinished = true;
			}
			if (LotteryCount >= 50) {
				mblnLotteryFinished = true;
				ShowMessageBox(GetResourceObject(25874), App.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
			}
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void resetTimer_Tick(object sender, System.EventArgs e) {
			// While an egg is still selected, the reset is cancelled by disabling the timer, and
			// mintEggIndex is left as it is.
			if (mintEggIndex != -1) {
				SetTimerEnabled(resetTimer, false);
				return;
			}
			if (!IsTimerEnabled(resetTimer)) {
				return;
			}
			// For example, with mintResetWait 3 and a start of 10:00:00, the reset runs on the
			// first half-second tick at or after 10:00:03.
			if (IsEarlier(GetNow(), resetTimerStart.AddSeconds(mintResetWait))) {
				return;
			}
			SetTimerEnabled(resetTimer, false);
			StopTimer(resetTimer);
			// Each egg is re-enabled; its image is found by a name made of a resource prefix plus
			// the index, its prize storyboard is replaced, and it is redrawn at its stored
			// position.
			for (int num = 0; num < GetEggCount(EggList); num++) {
				SetEggEnabled(EggList[num], true);
				object obj = FindElementByName(cvBack, ConcatStrings(GetResourceObject(25964), num.ToString()));
				if (obj is System.Windows.Controls.Image) {
					RemoveStoryboardTarget(GetEggPrizeStoryboard(EggList[num]), obj as System.Windows.Controls.Image);
					SetEggPrizeStoryboard(EggList[num], new System.Windows.Media.Animation.Storyboard());
					DoDrawEgg(num);
					SetCanvasLeft(obj as System.Windows.Controls.Image, GetEggDataLeft(EggList[num]));
					SetCanvasTop(obj as System.Windows.Controls.Image, GetEggDataTop(EggList[num]));
					// Z-order 100 - num puts egg 0 on top, at 100, with each later egg one lower.
					SetEggZIndex(EggList[num], 100 - num);
					SetPanelZIndex(obj as System.Windows.Controls.Image, 100 - num);
				}
			}
			// Clears the selection and animation count so that a new draw can begin.
			mintEggIndex = -1;
			mintPrizeStoryBoardCompletedTimes = 0;
			mblnDrawFinished = true;
			if (App.EnableControlKey) {
				mblnDrawEnabled = false;
			}
			else {
				mblnDrawEnabled = true;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void nextDrawTimer_Tick(object sender, System.EventArgs e) {
			if (!IsTimerEnabled(nextDrawTimer)) {
				return;
			}
			// The timer keeps ticking each second until the wait has elapsed.
			if (IsEarlier(GetNow(), nextDrawTimerStart.AddSeconds(mintNextDrawWait))) {
				return;
			}
			StopTimer(nextDrawTimer);
			SetTimerEnabled(nextDrawTimer, false);
			// After showing the picture, drawing is re-enabled even when the control key option is
			// on.
			DoProcessPrizePicture();
			mblnDrawFinished = true;
			mblnDrawEnabled = true;
		}

		[global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DoProcessPrizePicture() {
			// Returns without changes if no image exists for the selected egg.
			object obj = FindElementByName(cvBack, ConcatStrings(GetResourceObject(25964), mintEggIndex.ToString()));
			if (!(obj is System.Windows.Controls.Image)) {
				return;
			}
			RemoveStoryboardTarget(GetEggPrizeStoryboard(EggList[mintEggIndex]), obj as System.Windows.Controls.Image);
			// Either clears the image or draws the egg's prize, depending on mblnHidePrizePicture.
			if (mblnHidePrizePicture) {
				SetImageSource(obj as System.Windows.Controls.Image, null);
			}
			else {
				DoDrawEggPrize(mintEggIndex);
			}
			// Moves the image back to the egg's stored position and z-order, which undoes the
			// storyboard's movement.
			SetCanvasLeft(obj as System.Windows.Controls.Image, GetEggDataLeft(EggList[mintEggIndex]));
			SetCanvasTop(obj as System.Windows.Controls.Image, GetEggDataTop(EggList[mintEggIndex]));
			SetPanelZIndex(obj as System.Windows.Controls.Image, GetEggZIndex(EggList[mintEggIndex]));
		}
	}
}
