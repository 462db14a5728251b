/*
 * Background jobs and command-enabling rules for the main window. The first worker sends a query
 * to the configured server and compares the version in the reply with the running assembly's
 * version to decide whether the new-version button is shown. The second reports the activation
 * code, license status and version, and may show a server message or delete the online license.
 * The third reads a stored date from settings and clears the prize, egg and back-text lists if it
 * is over seven days away; its completion handler then detaches New, Open and Start and hides
 * Save. The CanExecute handlers enable commands from the window's state.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data.SQLite;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Bars;
using System.IO;
using System.ComponentModel;
using System.Net;
using System.Reflection;
using System.Drawing.Printing;
using System.Windows.Controls;
using System.Net.NetworkInformation;


namespace EggLottery
{
    public partial class MainWindow : Window
    {
        #region "Background Worker"

        /// <summary>
        /// Creates three independent workers and wires their handlers. This must run before any
        /// RunWorkerAsync call, because the worker fields are only assigned here.
        /// </summary>
        private void InitializeBackgroundWorker()
        {
            backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);

            backgroundWorker2 = new BackgroundWorker();
            backgroundWorker2.DoWork += new DoWorkEventHandler(backgroundWorker2_DoWork);
            backgroundWorker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker2_RunWorkerCompleted);

            backgroundWorker3 = new BackgroundWorker();
            backgroundWorker3.DoWork += new DoWorkEventHandler(backgroundWorker3_DoWork);
            backgroundWorker3.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker3_RunWorkerCompleted);
        }

        /// <summary>
        /// Runs on a pool thread. Any network or I/O exception is captured by BackgroundWorker into
        /// e.Error, which the completion handler checks before reading the result.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            string sTicks, sQuery;
            string sResponse;
            long lTicks;
            DateTime startDate;

            startDate = DateTime.Now;
            lTicks = startDate.Ticks;
            sTicks = lTicks.ToString();
            GetLicenseStatus(true, true, false, false);

            // The query prefix depends on the license type: one default and three alternatives.
            // The tick count of the current time is appended to each.
            sQuery = (string)BoxInt(33826) + sTicks;
            if (App.LicenseType() == License_Type.Shareware)
                sQuery = (string)BoxInt(33902) + sTicks;
            else if (App.LicenseType() == License_Type.HASP)
                sQuery = (string)BoxInt(33972) + sTicks;
            else if (App.LicenseType() == License_Type.Hire)
                sQuery = (string)BoxInt(34046) + sTicks;

            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(Properties.Settings.Default.ServerAddress + (string)BoxInt(34116) + sQuery);
            // Setting Proxy to null sends the request directly, without proxy detection.
            req.Proxy = null;
            req.Credentials = CredentialCache.DefaultCredentials;
            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            Stream stream = resp.GetResponseStream();
            StreamReader stReader = new StreamReader(stream);
            sResponse = stReader.ReadToEnd();
            stReader.Close();
            stream.Close();
            resp.Close();

            e.Result = sResponse;
        }

        /// <summary>
        /// Raised on the thread that started the worker, so it can update the ribbon button
        /// directly. It returns silently on error or cancellation, leaving the button as it was.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string sResult, sLatestVersion, sDownloadLink, sCurrentVersion;
            int iStart, iEnd;
            int iCompare;

            if (e.Error != null)
                return;
            if (e.Cancelled)
                return;

            sResult = e.Result as String;
            sLatestVersion = "";
            sDownloadLink = "";

            // LastIndexOf finds the last occurrence of each marker, so the last tagged value in
            // the reply wins. The text is taken from 9 characters past the start marker's position
            // up to the end marker.
            iStart = sResult.LastIndexOf((string)BoxInt(34216));
            iEnd = sResult.LastIndexOf((string)BoxInt(34238));
            if (iEnd > iStart)
                sLatestVersion = sResult.Substring(iStart + 9, iEnd - iStart - 9);

            iStart = sResult.LastIndexOf((string)BoxInt(34262));
            iEnd = sResult.LastIndexOf((string)BoxInt(34276));
            if (iEnd > iStart)
                sDownloadLink = sResult.Substring(iStart + 5, iEnd - iStart - 5);

            // An empty version falls back to a fixed string, so the Version constructor below
            // still receives a value.
            if (sLatestVersion.Trim().Length == 0)
                sLatestVersion = (string)BoxInt(34292);

            sCurrentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            sCurrentVersion = sCurrentVersion.Substring(0, sCurrentVersion.Length - 2);

            System.Version vCurrentVer = new System.Version(sCurrentVersion);
            System.Version vLatestVer = new System.Version(sLatestVersion);

            // A positive result (the running build is newer) hides the button, and a negative
            // result shows it. Zero changes nothing, so an equal version keeps the button's
            // current visibility.
            iCompare = vCurrentVer.CompareTo(vLatestVer);

            if (iCompare > 0)
            {
                barButtonNewVersion.IsVisible = false;
                return;
            }

            if (iCompare < 0)
            {
                // The download link is stored in Tag so the button's click handler can read it
                // later.
                barButtonNewVersion.Tag = sDownloadLink;
                barButtonNewVersion.Hint = (string)BoxInt(34306) + sLatestVersion;
                barButtonNewVersion.IsVisible = true;
            }
        }

        /// <summary>
        /// Builds a request from the activation code, the license status, the version without its
        /// revision, and the tick count, joined by fixed separators.
        /// </summary>
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            string sApplicationDataFolder, sServerURL;
            string sResponse;
            string sTicks, sLicenseStatus, sSoftwareVersion;
            DateTime startDate;
            long lTicks;

            sApplicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // Ensures a trailing backslash so the file name below is appended as a path inside the
            // folder.
            if (sApplicationDataFolder.Substring(sApplicationDataFolder.Length - 1) != "\\")
                sApplicationDataFolder += "\\";

            // When that file is absent, the product ID is overwritten before the status is
            // computed and sent.
            if (!File.Exists(sApplicationDataFolder + (string)BoxInt(33456)))
                App.LicenseProductID = (string)BoxInt(24770);

            startDate = DateTime.Now;
            lTicks = startDate.Ticks;
            sTicks = lTicks.ToString();

            sLicenseStatus = (string)GetLicenseStatus(true, true, false, false);

            sSoftwareVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            sSoftwareVersion = sSoftwareVersion.Substring(0, sSoftwareVersion.Length - 2);

            sServerURL = String.Concat(new string[] { (string)BoxInt(24362), App.ActivationCode, (string)BoxInt(24448), sLicenseStatus, (string)BoxInt(24462), sSoftwareVersion, (string)BoxInt(24476), sTicks });
            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(Properties.Settings.Default.ServerAddress + (string)BoxInt(34326) + sServerURL);
            req.Proxy = null;
            req.Credentials = CredentialCache.DefaultCredentials;
            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            Stream stream = resp.GetResponseStream();
            StreamReader stReader = new StreamReader(stream);
            sResponse = stReader.ReadToEnd();
            stReader.Close();
            stream.Close();
            resp.Close();

            e.Result = sResponse;
        }

        /// <summary>
        /// Like the first worker's handler, this ignores failed or cancelled runs.
        /// </summary>
        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string sResult, sMessage, sError;
            int iStart, iEnd;

            if (e.Error != null)
                return;
            if (e.Cancelled)
                return;

            sResult = e.Result as String;
            sMessage = "";

            // The message is cut out between the last start and end markers, using the same
            // 9-character offset as the version parse.
            iStart = sResult.LastIndexOf((string)BoxInt(24600));
            iEnd = sResult.LastIndexOf((string)BoxInt(24622));
            if (iEnd > iStart)
                sMessage = sResult.Substring(iStart + 9, iEnd - iStart - 9);

            if (sMessage.Contains((string)BoxInt(24646)))
            {
                // The first four characters are a code. Substring(5) skips the code plus one
                // separator character, so only the message text is displayed.
                sError = sMessage.Substring(0, 4);
                if (sError == (string)BoxInt(34432))
                {
                    // For this code the online license is deleted before the message box appears.
                    // The other matching code only shows the message.
                    DeleteOnlineLicense();
                    System.Windows.MessageBox.Show(sMessage.Substring(5), App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                else if (sError == (string)BoxInt(34444))
                    System.Windows.MessageBox.Show(sMessage.Substring(5), App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Runs off the UI thread and only assigns fields. The UI effects of the cleared lists
        /// happen in the completion handler.
        /// </summary>
        private void backgroundWorker3_DoWork(object sender, DoWorkEventArgs e)
        {
            string sDate;
            System.TimeSpan ts;
            DateTime startDate;
            DateTime DownloadDate;

            // The length test applies to the stored value before decryption. The check is skipped
            // entirely for one fixed product ID.
            if (((string)GetSettingsResource(Properties.Settings.Default)).Length > 7 && App.LicenseProductID != "Brisavan")
            {
                sDate = (string)DecryptString(GetSettingsResource(Properties.Settings.Default));
                // The decrypted text is read positionally: characters 0 to 3 are the year, 4 and 5
                // the month, and 6 and 7 the day.
                DownloadDate = new DateTime(Convert.ToInt32(sDate.Substring(0, 4)), Convert.ToInt32(sDate.Substring(4, 2)), Convert.ToInt32(sDate.Substring(6, 2)));
                startDate = DateTime.Now;

                ts = startDate.Subtract(DownloadDate);
                // Abs makes the test symmetric, so a date 8 days before or after now clears the
                // lists, while 7 days does not.
                if (Math.Abs(ts.Days) > 7)
                {
                    PrizeList = null;
                    EggList = null;
                    BackTextList = null;
                }
            }
        }

        private void backgroundWorker3_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled == true)
                return;

            // A null PrizeList is the signal from DoWork. Removing handlers with new delegate
            // instances works because delegates compare equal by target and method.
            if (PrizeList == null)
            {
                bFileNew.ItemClick -= new ItemClickEventHandler(bFileNew_ItemClick);

                bFileOpen.ItemClick -= new ItemClickEventHandler(bFileOpen_ItemClick);

                bFileStart.ItemClick -= new ItemClickEventHandler(bFileStart_ItemClick);

                bFileSave.IsVisible = false;
            }
        }

        #endregion

        #region "Get Settings"

        /// <summary>
        /// Copies settings into App-wide static state. Only the exact lowercase text "true" enables
        /// a flag; any other value disables it.
        /// </summary>
        private void DoGetSettings()
        {
            if (Properties.Settings.Default.EnableContextMenu == "true")
                App.EnableContextMenu = true;
            else
                App.EnableContextMenu = false;

            if (Properties.Settings.Default.PrintVoucher == "true")
                App.PrintVoucher = true;
            else
                App.PrintVoucher = false;

            App.VoucherOffsetX = Properties.Settings.Default.VoucherOffsetX;
            App.VoucherOffsetY = Properties.Settings.Default.VoucherOffsetY;
        }

        #endregion

        #region "Menu Items"

        #region "Update"

        /// <summary>
        /// Save is enabled only while unsaved changes are flagged.
        /// </summary>
        private void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = mblnDataChanged;
        }

        #endregion

        #region "Move"

        private void MoveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Move is allowed when the enabled button matches the current destination: the text
            // move button for Text, or the egg move button for Egg.
            e.CanExecute = (bTextMove.IsEnabled && destObj == DestObj.Text) || (bEggMove.IsEnabled && destObj == DestObj.Egg);
        }

        #endregion

        #region "Rotate"

        private void RotateCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = bTextRotate.IsEnabled && destObj == DestObj.Text;
        }

        #endregion

        #region "Start"

        private void StartCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Start, zoom and set-password all require at least one prize.
            e.CanExecute = (PrizeList.Count > 0);
        }

        #endregion

        #region "Utilities"

        #region "Product Upgrade"

        private void AdvancedPrizeCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // These utilities require a project file path. An empty path disables them.
            e.CanExecute = (App.ProjectFile.Length > 0);
        }

        #endregion

        #region "Record Manipulation"

        private void RecordCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (App.ProjectFile.Length > 0);
        }

        #endregion

        #region "Set Password"

        private void SetPasswordCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (PrizeList.Count > 0);
        }

        #endregion

        #region "Voucher"

        private void VoucherCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (App.ProjectFile.Length > 0);
        }

        #endregion

        #endregion

        #region "Zoom"

        private void ZoomInCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (PrizeList.Count > 0);
        }

        private void ZoomOutCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (PrizeList.Count > 0);
        }

        #endregion

        #region "TableView"

        private void PrizeDeleteCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A negative row handle is treated as no focused data row, so delete is disabled.
            e.CanExecute = (tvPrize.FocusedRowHandle >= 0 ? true : false);
        }

        private void PrizeCopyCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copying also stops once the list holds 100 prizes, which caps copies at that count.
            e.CanExecute = (tvPrize.FocusedRowHandle >= 0 ? true : false) && PrizeList.Count < 100;
        }

        #endregion

        #endregion
    }
}
