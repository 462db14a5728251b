/*
 * Drives the license activation dialog, either online or from a license file. In online mode,
 * cmdOK_Click checks the code's shape and calls DoOnlineActivate. That method queries the server,
 * takes a license string from the reply and passes it to DoSaveLicense, which writes an XML
 * license file under the user's application data folder. DoSaveLicense then calls
 * DoOnlineActivateConfirm. In offline mode, the chosen file is copied to that same path instead.
 * Each path stores the offline choice in App.OfflineActivation and closes the dialog with a true
 * result.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Windows;
using System.Diagnostics;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.LayoutControl;
using System.Windows.Automation;
using System.Windows.Input;
using System.Reflection;
using Microsoft.Win32;

namespace EggLottery
{
    /// <summary>
    /// frmActivate.xaml 的互動邏輯
    /// </summary>
    public partial class frmActivate : Window
    {
        public frmActivate()
        {
            this.InitializeComponent();
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            bool? blnOfflineActivation;
            string strTemp;
            string strPath;

            blnOfflineActivation = optOnlineActivation.IsChecked;
            if (blnOfflineActivation.Value)
            {
                strTemp = txtActivationCode.Text.Trim();
                // This is only a shape check: at least 20 characters after trimming and at least
                // one hyphen. The server does the real validation.
                if (strTemp.Length < 20 || !strTemp.Contains("-"))
                {
                    MessageBox.Show("啟動碼有誤!!", App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // DoOnlineActivate does not report back. The dialog closes with a true result even
                // when the server's reply stopped it from saving a license.
                DoOnlineActivate();
                blnOfflineActivation = optOfflineActivation.IsChecked;
                App.OfflineActivation = blnOfflineActivation.Value;
                this.DialogResult = true;
                this.Close();
            }

            blnOfflineActivation = optOfflineActivation.IsChecked;
            if (blnOfflineActivation.Value)
            {
                strPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // A trailing backslash is ensured before the folder name is added. DoSaveLicense
                // builds the same path the same way, so both modes target one file.
                if (strPath.Substring(strPath.Length - 1) != @"\")
                {
                    strPath = strPath + @"\";
                }
                strPath = strPath + @"\EggLottery";

                if (Directory.Exists(strPath) == false)
                {
                    Directory.CreateDirectory(strPath);
                }
                strPath = strPath + @"\LicenseCode.txt";

                // A license file is required, meaning a path longer than one character that exists
                // on disk.
                if (txtLicenseFile.Text.Length <= 1 || File.Exists(txtLicenseFile.Text) == false)
                {
                    MessageBox.Show("請選擇授權檔!!", App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                try
                {
                    // The copy overwrites any existing LicenseCode.txt. On an IOException the
                    // message is shown, but the dialog still closes with a true result below.
                    File.Copy(txtLicenseFile.Text, strPath, true);
                }
                catch (System.IO.IOException iOEx)
                {
                    MessageBox.Show(iOEx.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                blnOfflineActivation = optOfflineActivation.IsChecked;
                App.OfflineActivation = blnOfflineActivation.Value;
                this.DialogResult = true;
                this.Close();
            }
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            // A false result tells the caller activation was not done. Window_Closing still runs
            // and records the offline option.
            this.DialogResult = false;
            this.Close();
        }

        private void cmdCopy_Click(object sender, RoutedEventArgs e)
        {
            // This copies the displayed hardware ID so the user can paste it into a request for a
            // license file.
            Clipboard.SetText(txtHardwareID.Text);
        }

        private void cmdLicense_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dia;
            dia = new OpenFileDialog();
            dia.Title = "請選擇授權檔";
            dia.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            dia.InitialDirectory = "";
            // ShowDialog returns a nullable bool, so it is compared with true. A cancelled dialog
            // leaves the current path untouched.
            if (dia.ShowDialog() == true)
            {
                txtLicenseFile.Text = dia.FileName;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // These are the same four arguments used in both server requests, so the ID the user
            // sees matches the one sent to the server.
            txtHardwareID.Text = License.Status.GetHardwareID(true, true, false, false);
        }

        private void cmdSend_Click(object sender, RoutedEventArgs e)
        {
            string strLast4;
            string strSubject;
            string strMessage;

            strLast4 = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            strLast4 = strLast4.Substring(0, strLast4.Length - 2);
            strSubject = "Activate " + strLast4 + " " + txtHardwareID.Text;
            strMessage = "序號: " + strLast4 + "\r\n機碼: " + txtHardwareID.Text + "\r\n";
            // UseShellExecute lets the shell open the mailto URI in the default mail client,
            // prefilled with version and hardware ID.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(string.Format("MailTo:{0}?subject={1}&body={2}", "activation@lottery-support.example", strSubject, strMessage)) { UseShellExecute = true });
        }

        private void DoOnlineActivate()
        {
            string strCode;
            string strHardwareID;
            string strTicks;
            string strCurrentVersion;
            string strQuery;
            string strResponse;
            string strTemp;
            int intStart = 0;
            int intEnd = 0;
            DateTime objDate;
            long lngDateTicks;

            // The code is upper-cased, so the server and the saved file always see the same case
            // whatever the user typed.
            strCode = txtActivationCode.Text.Trim().ToUpper();
            objDate = DateTime.Now;
            lngDateTicks = objDate.Ticks;
            // Current ticks are appended to the query, so each request URL differs.
            strTicks = lngDateTicks.ToString();
            strHardwareID = License.Status.GetHardwareID(true, true, false, false);
            strCurrentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            strCurrentVersion = strCurrentVersion.Substring(0, strCurrentVersion.Length - 2);
            strQuery = "Activate.php?ActivationCode=" + strCode + "&HardwareID=" + strHardwareID + "&CurrentVersion=" + strCurrentVersion + "&Ticks=" + strTicks;

            // ServerAddress is joined to the query with no separator, so it must already end where
            // "Activate.php" can follow. The query values are not URL-encoded.
            HttpWebRequest objWebRequest = (HttpWebRequest)WebRequest.Create(Properties.Settings.Default.ServerAddress + strQuery);
            // A null Proxy makes the request go straight to the server instead of through a
            // configured proxy.
            objWebRequest.Proxy = null;
            objWebRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
            HttpWebResponse objResponse = (HttpWebResponse)objWebRequest.GetResponse();
            Stream objStream = objResponse.GetResponseStream();
            StreamReader objReader = new StreamReader(objStream);
            // The whole body is read as text before parsing. Only the last "identity=" and the
            // last "#" in it matter.
            strResponse = objReader.ReadToEnd();
            objReader.Close();
            objStream.Close();
            objResponse.Close();

            strTemp = "";
            intStart = strResponse.LastIndexOf("identity=");
            intEnd = strResponse.LastIndexOf("#");
            if (intEnd > intStart)
            {
                // The 9 characters of "identity=" are skipped. For "xidentity=AB#", intStart is 1
                // and intEnd is 12, so Substring(10, 2) gives "AB".
                strTemp = strResponse.Substring(intStart + 9, intEnd - intStart - 9);
            }

            // A result starting with "MMA" and containing "@" is treated as a server message. The
            // text from index 5 on is shown, and nothing is saved.
            if (strTemp.Contains("@") && strTemp.Substring(0, 3) == "MMA")
            {
                MessageBox.Show(strTemp.Substring(5), App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            DoSaveLicense(strCode, strTemp);
        }

        private void DoOnlineActivateConfirm(string strLicenseCode)
        {
            string strCode;
            string strHardwareID;
            string strTicks;
            string strCurrentVersion;
            string strQuery;
            DateTime objDate;
            long lngDateTicks;

            // The confirmation sends the activation code and license joined by "@", for example
            // "ABC-123@XYZ", in the ActivationCode parameter.
            strCode = txtActivationCode.Text.Trim().ToUpper() + "@" + strLicenseCode;
            objDate = DateTime.Now;
            lngDateTicks = objDate.Ticks;
            strTicks = lngDateTicks.ToString();
            strHardwareID = License.Status.GetHardwareID(true, true, false, false);
            strCurrentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            strCurrentVersion = strCurrentVersion.Substring(0, strCurrentVersion.Length - 2);
            strQuery = "Activate.php?ActivationCode=" + strCode + "&HardwareID=" + strHardwareID + "&CurrentVersion=" + strCurrentVersion + "&Ticks=" + strTicks;

            HttpWebRequest objWebRequest = (HttpWebRequest)WebRequest.Create(Properties.Settings.Default.ServerAddress + strQuery);
            objWebRequest.Proxy = null;
            objWebRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
            HttpWebResponse objResponse = (HttpWebResponse)objWebRequest.GetResponse();
            Stream objStream = objResponse.GetResponseStream();
            StreamReader objReader = new StreamReader(objStream);
            // The confirmation reply is read to the end but not inspected.
            objReader.ReadToEnd();
            objReader.Close();
            objStream.Close();
            objResponse.Close();
        }

        private void DoSaveLicense(string strActivationCode, string strLicenseCode)
        {
            string strPath;
            FileInfo objFile;
            string strActivationCodeEncrypt;
            string strDate;
            string strAppDataPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            strPath = strAppDataPath;
            if (strPath.Substring(strPath.Length - 1) != @"\")
            {
                strPath = strPath + @"\";
            }
            strPath = strPath + @"\EggLottery";

            if (Directory.Exists(strPath) == false)
            {
                Directory.CreateDirectory(strPath);
            }

            strPath = strPath + @"\LicenseCode.txt";
            objFile = new FileInfo(strPath);

            // Any old license file is deleted first. If that fails, the method warns and returns
            // without writing the file or sending the confirmation.
            if (objFile.Exists)
            {
                try
                {
                    objFile.Delete();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("檔案 " + strPath + " 無法寫入。原因:" + ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }

            strDate = string.Format("{0:yyyy/MM/dd}", DateTime.Now);
            // The date is stored only in encrypted form through App.EncryptString, as is the
            // activation code below. The license string is written as received.
            strDate = App.EncryptString(strDate);

            XmlTextWriter m_objWriter = new XmlTextWriter(strPath, null);
            m_objWriter.Formatting = Formatting.Indented;
            m_objWriter.WriteStartDocument(false);
            m_objWriter.WriteComment("Egg Lottery License");

            // The file's layout is a Licence root holding a Key element and a Settings element
            // with three ActivationCode entries, keyed Activation, License and Date.
            m_objWriter.WriteStartElement("Licence");
            m_objWriter.WriteElementString("Key", null, "Value");
            m_objWriter.WriteStartElement("Settings");

            m_objWriter.WriteStartElement("ActivationCode");
            m_objWriter.WriteElementString("key", "Activation");
            strActivationCodeEncrypt = App.EncryptString(strActivationCode);
            m_objWriter.WriteElementString("value", strActivationCodeEncrypt);
            m_objWriter.WriteEndElement();

            m_objWriter.WriteStartElement("ActivationCode");
            m_objWriter.WriteElementString("key", "License");
            m_objWriter.WriteElementString("value", strLicenseCode);
            m_objWriter.WriteEndElement();

            m_objWriter.WriteStartElement("ActivationCode");
            m_objWriter.WriteElementString("key", "Date");
            m_objWriter.WriteElementString("value", strDate);
            m_objWriter.WriteEndElement();

            // The first WriteEndElement closes Settings, and the second closes Licence.
            m_objWriter.WriteEndElement();
            m_objWriter.Flush();

            m_objWriter.WriteEndElement();
            m_objWriter.Flush();
            m_objWriter.Close();

            // Confirmation is sent only after the license file has been written.
            DoOnlineActivateConfirm(strLicenseCode);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // This runs on every close, including Cancel, so App.OfflineActivation always reflects
            // the offline option's last state.
            App.OfflineActivation = optOfflineActivation.IsChecked.Value;
        }
    }
}
