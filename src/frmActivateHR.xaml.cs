/*
 * Activates the program against a licensing server using a code typed into a dialog. The OK
 * handler checks the code length, then DoActivate sends the code to the server's license.aspx
 * page, extracts a license string from the reply and passes it to DoSaveLicense. That method
 * rewrites an XML license file in the user's application data folder, storing the server string
 * beside encrypted status and timestamp values, and then DoActivateConfirm sends the received
 * string back to the server. All requests are synchronous and run on the calling thread.
 */
using System;
using System.IO;
using System.Xml;
using System.Net;
using System.Windows;
using DevExpress.Xpf.Editors;

namespace EggLottery {
    public partial class frmActivateHR : Window {
        public frmActivateHR() {
            InitializeComponent();
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e) {
            // The length is checked on the untrimmed text, so surrounding spaces count toward the
            // five characters here.
            if (txtActivationCode.Text.Length < 5) {
                MessageBox.Show("无效的授权码", App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            DoActivate();
            // DialogResult becomes true once DoActivate returns, whether or not a license string
            // was found and saved.
            this.DialogResult = true;
            Close();
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = false;
            Close();
        }

        private void DoActivate() {
            string strTmpString = txtActivationCode.Text.Trim();
            string strIdentity;
            string strLicenseData;
            long tmpLong = DateTime.Now.Ticks;
            string strTicks = tmpLong.ToString();
            // The code goes into the query as typed, followed by the current DateTime ticks as a
            // decimal number; restore is 1 only for the HireSpecial license type.
            strIdentity = "?restore=0&code=" + strTmpString + "&ticks=" + strTicks;
            if (App.LicenseType() == License_Type.HireSpecial)
                strIdentity = "?restore=1&code=" + strTmpString + "&ticks=" + strTicks;
            HttpWebRequest res = (HttpWebRequest)WebRequest.Create(Properties.Settings.Default.ServerAddress + "license.aspx" + strIdentity);
            // With Proxy set to null the request connects directly, sending the current user's
            // default credentials.
            res.Proxy = null;
            res.Credentials = CredentialCache.DefaultCredentials;
            var tmp1 = res.GetResponse();
            var tmp2 = tmp1.GetResponseStream();
            StreamReader sr = new StreamReader(tmp2);
            string strResponse = sr.ReadToEnd();
            sr.Close();
            tmp2.Close();
            tmp1.Close();
            strLicenseData = "";
            // The license string is the text between the last "identity=" and the last "&ticks",
            // and 9 is the length of "identity=". For a reply ending "identity=ABCDE&ticks=1", the
            // substring starts at A with length 5, giving "ABCDE".
            int intPos1 = strResponse.LastIndexOf("identity=");
            int intPos2 = strResponse.LastIndexOf("&ticks");
            if (intPos2 > intPos1)
                strLicenseData = strResponse.Substring(intPos1 + 9, intPos2 - intPos1 - 9);
            // Strings of four characters or fewer are not saved, including the empty default left
            // when the markers are absent or out of order.
            if (strLicenseData.Length > 4)
                DoSaveLicense(strLicenseData);
        }

        private void DoActivateConfirm(string strLicenseCode) {
            string strTmpString;
            long tmpLong;
            string strTicks;
            string strIdentity;
            // The request matches DoActivate's, except that "&identity=" and the saved license
            // string follow the code.
            strTmpString = txtActivationCode.Text.Trim() + "&identity=" + strLicenseCode;
            tmpLong = DateTime.Now.Ticks;
            strTicks = tmpLong.ToString();

            strIdentity = "?restore=0&code=" + strTmpString + "&ticks=" + strTicks;
            if (App.LicenseType() == License_Type.HireSpecial)
                strIdentity = "?restore=1&code=" + strTmpString + "&ticks=" + strTicks;
            HttpWebRequest res = (HttpWebRequest)WebRequest.Create(Properties.Settings.Default.ServerAddress + "license.aspx" + strIdentity);
            res.Proxy = null;
            res.Credentials = CredentialCache.DefaultCredentials;
            var tmp1 = res.GetResponse();
            var tmp2 = tmp1.GetResponseStream();
            StreamReader sr = new StreamReader(tmp2);
            // The server's reply is read to the end and discarded.
            sr.ReadToEnd();
            sr.Close();
            tmp2.Close();
            tmp1.Close();
        }

        private void DoSaveLicense(string strData) {
            string strFilePath;
            FileInfo TheFile;
            string strTmpString;
            string strTicks;
            strFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // A backslash is added only when the folder path does not already end in one.
            if (strFilePath.Substring(strFilePath.Length - 1) != "\\")
                strFilePath += "\\";
            strFilePath += "蛋蛋乐";
            Directory.CreateDirectory(strFilePath);
            strFilePath += "\\eggLC.dll";
            TheFile = new FileInfo(strFilePath);
            // If the old file cannot be deleted, the error is shown and the method returns before
            // writing, so DoActivateConfirm is not called.
            if (TheFile.Exists) {
                try {
                    TheFile.Delete();
                } catch (Exception ex) {
                    MessageBox.Show("无法删除数字授权文件 file:[" + strFilePath + "]:" + ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }
            TheFile = null;
            // The "identity" item holds the encrypted License.Status data string, and "product"
            // holds the encrypted local date and time with "-00" appended. Only "type" holds the
            // server string unencrypted.
            strTmpString = License.Status.GetDataString(true, true, false, false);
            strTmpString = App.EncryptString(strTmpString);
            strTicks = string.Format("{0}-00", DateTime.Now);
            strTicks = App.EncryptString(strTicks);
            try {
                System.Xml.XmlTextWriter TheWriter = new System.Xml.XmlTextWriter(strFilePath, null);
                TheWriter.Formatting = System.Xml.Formatting.Indented;
                TheWriter.WriteStartDocument(false);
                TheWriter.WriteComment("程序授权");
                TheWriter.WriteStartElement("license");
                TheWriter.WriteElementString("data", null, "本数据文件为自动生成,请不要随意修改");
                TheWriter.WriteStartElement("items");
                TheWriter.WriteStartElement("item");
                TheWriter.WriteElementString("name", "type");
                TheWriter.WriteElementString("value", strData);
                TheWriter.WriteEndElement();
                TheWriter.WriteStartElement("item");
                TheWriter.WriteElementString("name", "identity");
                TheWriter.WriteElementString("value", strTmpString);
                TheWriter.WriteEndElement();
                TheWriter.WriteStartElement("item");
                TheWriter.WriteElementString("name", "product");
                TheWriter.WriteElementString("value", strTicks);
                TheWriter.WriteEndElement();
                TheWriter.WriteEndElement();
                TheWriter.Flush();
                // The previous WriteEndElement closed items, and this one closes the license root.
                TheWriter.WriteEndElement();
                TheWriter.Flush();
                TheWriter.Close();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            // Confirmation still runs when writing the file failed, because the catch above only
            // shows the message.
            DoActivateConfirm(strData);
        }
    }
}
