/*
 * Builds the main window and decides whether the activation item bHelpActivate is shown. It first
 * creates the players, sets the thread culture and the DevExpress grid and editor localizers, and
 * upgrades user settings if needed. It then builds the UI, the background workers, the theme and
 * the stored settings. Shareware derives App.Registered from the product ID, the activation code
 * length and the hardware ID. Hire licenses are checked for expiry date, counter, level and
 * license string format, and any other license type hides the item.
 */
using System;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Docking.Customization;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Internal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.ComponentModel;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using System.Runtime.CompilerServices;
using System.Management;
using System.Windows.Interop;
using System.Threading;
using System.Globalization;
using System.Data.SQLite;

namespace EggLottery
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Started through StartBackgroundWorker: backgroundWorker3 on every shareware start,
        /// backgroundWorker2 only on the online shareware path once registered.
        /// </summary>
        BackgroundWorker backgroundWorker1;
        BackgroundWorker backgroundWorker2;
        BackgroundWorker backgroundWorker3;


        /// <summary>
        /// Raw sound data in this form can be handed to the byte[] overload of PlaySound below.
        /// </summary>
        byte[] bytSound1;// 存储抽奖音乐文件
        byte[] bytSound2;// 存储抽奖音乐文件
        byte[] bytSound3;// 存储抽奖音乐文件
        byte[] bytSound4;// 存储抽奖音乐文件

        byte[] bytPrizeSound1;// 存储中奖音乐文件
        byte[] bytPrizeSound2;// 存储中奖音乐文件
        byte[] bytPrizeSound3;// 存储中奖音乐文件
        byte[] bytPrizeSound4;// 存储中奖音乐文件

        public static int mintFocusedRowText;//当前文字编辑的行
        public static int mintFocusedRowPrize;//当前奖品编辑的行
        public static int mintFocusedRowEgg;//当前球编辑的行
        public bool mblnDataChanged;// 如果编辑的抽奖数据有修改则为true,否则为false
        private bool mblnLoading;// 是否正在装入数据
        private BitmapImage mpictureBack;// 背景图片内容
        private string mstrBackMusicFile;// 背景音乐文件名，只有文件名，没有路径。
        private string mstrVideoFile;//视频文件名，只有文件名，没有路径。
        public MediaPlayer mmediaPlayer; // 开奖清单背景音乐播放
        public MediaPlayer mvideoPlayer;// 开奖清单背景视频播放
        public System.Media.SoundPlayer msoundPlayer;// 设置声音播放
        private AxisMode axisMode; // 宝石旋转轴向
        private DestObj destObj;//操作对象





        /// <summary>
        /// WinMM API PlaySound声音在内存中播放
        /// </summary>
        /// <param name="ptrToSound">内存中存储的声音数据</param>
        /// <param name="hmod">声音发出的应用程序实例句柄</param>
        /// <param name="fdwSound">声音播放选项。</param>
        /// <returns></returns>
        [DllImport("winmm.dll", SetLastError = true)]
        public static extern bool PlaySound(byte[] ptrToSound, UIntPtr hmod, UInt32 fdwSound);

        /// <summary>
        /// 播放 WAV 声音文件的 Win32 API 调用的重载。
        /// </summary>
        /// <param name="ptrToSound">内存中存储的声音数据</param>
        /// <param name="hmod">调用应用程序实例的句柄</param>
        /// <param name="fdwSound">声音发出方式的标志</param>
        /// <returns></returns>
        [DllImport("winmm.dll", SetLastError = true)]
        public static extern bool PlaySound(IntPtr ptrToSound, UIntPtr hmod, UInt32 fdwSound);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MainWindow()
        {
            int intCount = 0;
            int intLevel = 0;

            mstrBackMusicFile = "";
            mstrVideoFile = "";
            mmediaPlayer = new MediaPlayer();
            mvideoPlayer = new MediaPlayer();
            msoundPlayer = new System.Media.SoundPlayer();
            PrepareWindow(this);

            //设置用户界面当前的 CultureInfo
            Thread.CurrentThread.CurrentCulture = new CultureInfo((string)BoxInt(33768));
            // Culture and localizers are set before InitializeComponent, so the grid and editor
            // controls created there already use them.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo((string)BoxInt(33768));
            GridControlLocalizer.Active = new CustomDXGridLocalizer();
            EditorLocalizer.Active = new CustomDXEditorLocalizer();

            //升级用户设置
            if (Properties.Settings.Default.UpgradeRequired)
            {
                // Clearing the flag and saving right after Upgrade keeps the upgrade from running
                // on every start.
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpgradeRequired = false;
                Properties.Settings.Default.Save();
            }

            // Must run before DoGetSettings and before any use of bHelpActivate, because named
            // XAML elements exist only after this call.
            InitializeComponent();
            InitializeBackgroundWorker();
            SetThemeName((string)BoxInt(33782));
            DoGetSettings();

            // GetLicenseType is called again for each comparison in the else-if, so up to three
            // calls happen.
            if (GetLicenseType() == License_Type.Shareware)
            {
                //试用版
                LoadLicense();
                StartBackgroundWorker(backgroundWorker3);
                // On the online path, registration needs product ID "15" and an activation code of
                // at least 16 characters, and only then is backgroundWorker2 started.
                if (App.OfflineActivation == false)
                {
                    if (App.LicenseProductID == "15")
                    {
                        App.Registered = true;
                    }
                    else
                    {
                        App.Registered = false;
                    }
                    // This check runs after the product check and can undo it: ID "15" with a
                    // 10-character code ends unregistered.
                    if (App.ActivationCode.Length < 16)
                    {
                        App.Registered = false;
                    }
                    if (App.Registered == true)
                    {
                        StartBackgroundWorker(backgroundWorker2);
                    }
                }

                //检验机器的硬件标识串
                if (App.LicenseHardwareID == GetLicenseStatus(true, true, false, false))
                {
                    // Both branches assign App.Registered, so from here on it depends only on the
                    // hardware ID match, whatever the online checks set.
                    App.Registered = true;
                }
                else
                {
                    App.Registered = false;
                    if (App.OfflineActivation == true)
                    {
                        // Only the offline activation case calls ApplyLicenseFlag(false) on a
                        // hardware mismatch.
                        ApplyLicenseFlag(false);
                    }
                }

                if (App.Registered == true)
                {
                    bHelpActivate.IsVisible = false;
                }
                else
                {
                    //请用户输入激活码
                    bHelpActivate.IsVisible = true;
                }
                // Shareware returns here, so the hire checks below never run for it.
                return;
            }
            else if (GetLicenseType() == License_Type.Hire || GetLicenseType() == License_Type.HireSpecial)
            {
                //转租，转售
                LoadHireLicense();
                // When the license is valid and the current time is strictly later than the
                // license date, the hire file is deleted and the item hidden. The next check then
                // also holds and returns.
                if (IsLicenseValid() && DateTime.Compare(DateTime.Now, GetLicenseDate()) > 0)
                {
                    DoDeleteHireLicenseFile();
                    bHelpActivate.IsVisible = false;
                }
                // At a time exactly equal to the license date, only this check holds, so the
                // constructor returns without deleting the file.
                if (IsLicenseValid() && DateTime.Compare(DateTime.Now, GetLicenseDate()) >= 0)
                {
                    return;
                }

                intCount = GetLicenseCounter();
                intLevel = GetLicenseLevel();
                // A level of 0, or a level above the counter (e.g. level 5 with counter 3), wipes
                // the license string and hardware ID and deletes the hire file.
                if (intLevel == 0 || intLevel > intCount)
                {
                    //将授权信息改为空
                    App.ActivationLicense = "";
                    App.LicenseHardwareID = "";
                    DoDeleteHireLicenseFile();
                }

                //授权信息的验证格式
                if (App.ActivationLicense.Length > 30
                    && App.ActivationLicense.Substring(26, 1) == "|"
                    && App.LicenseHardwareID == GetLicenseStatus(true, true, false, false)
                    && intCount >= intLevel)
                {
                    // The item is hidden only when the license string is longer than 30
                    // characters, has '|' at index 26, the hardware ID matches and the counter is
                    // at least the level. After the wipe above, the empty string fails this check,
                    // so the item shows.
                    bHelpActivate.IsVisible = false;
                }
                else
                {
                    //请用户输入激活码
                    bHelpActivate.IsVisible = true;
                }
                return;
            }
            else
            {
                //标准版
                bHelpActivate.IsVisible = false;
            }
        }
    }
}
