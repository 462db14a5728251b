using System;
using System.Collections;
using System.IO;
using System.Text;
using App.Core;

namespace License
{
    // The licence of this copy, built on App.Core. A licence file is the cipher wrapper's encrypted text:
    // a first line with the base64 signature, then the [License] section it signs. The public key that
    // signs licences is not in the sources, so no licence file verifies and Licensed stays false.
    public static class Status
    {
        private static bool licensed;

        public static string License_HardwareID = "";

        public static SortedList KeyValueList = new SortedList();

        // Holds the licence public key; none is loaded, so every signature check fails.
        private static readonly BigMath.DataSource KeySource = new BigMath.DataSource();

        public static bool Licensed
        {
            get { return licensed; }
            set { licensed = value; }
        }

        public static void LoadLicense(string file)
        {
            licensed = false;
            License_HardwareID = "";
            KeyValueList.Clear();
            try
            {
                string text = new BigMath().ReadEncryptedText(file);
                int lineEnd = text.IndexOf('\n');
                if (lineEnd < 0)
                    return;
                byte[] signature = Convert.FromBase64String(text.Substring(0, lineEnd).Trim());
                string body = text.Substring(lineEnd + 1);
                BigMath.CustomRsaProvider rsa = (BigMath.CustomRsaProvider)KeySource.GetRsaProvider();
                if (!rsa.VerifySignature(Encoding.Unicode.GetBytes(body), signature))
                    return;
                BigMath.Section section = new BigMath.ReportDocument(new StringReader(body)).Sections["License"];
                if (section == null)
                    return;
                foreach (string key in section.GetNames())
                    KeyValueList[key] = section.GetValue(key);
                License_HardwareID = (string)KeyValueList["HardwareID"] ?? "";
                licensed = true;
            }
            catch (Exception)
            {
                KeyValueList.Clear();
            }
        }

        // The id of this computer from the chosen components (CPU, main board, network card, disk).
        public static string GetHardwareID(bool cpu, bool board, bool mac, bool disk)
        {
            return (string)BigMath.ColorCodec.ForwardFlagsToPrimary(cpu, board, mac, disk);
        }

        public static string GetDataString(bool cpu, bool board, bool mac, bool disk)
        {
            return GetHardwareID(cpu, board, mac, disk);
        }

        public static string GetLicenseStatus(bool cpu, bool board, bool mac, bool disk)
        {
            return GetHardwareID(cpu, board, mac, disk);
        }

        // True when the loaded licence carries an expiry date.
        public static bool IsLicenseValid()
        {
            return licensed && KeyValueList.ContainsKey("ExpirationDate");
        }

        public static DateTime GetLicenseDate()
        {
            DateTime date;
            return IsLicenseValid() && DateTime.TryParse((string)KeyValueList["ExpirationDate"], out date) ? date : DateTime.MaxValue;
        }

        public static int GetRemainingDays()
        {
            return IsLicenseValid() ? Math.Max(0, (GetLicenseDate().Date - DateTime.Now.Date).Days) : 0;
        }

        public static int GetUserNumberInLicense()
        {
            return ReadNumber("Users");
        }

        public static int GetLicenseCounter()
        {
            return ReadNumber("Counter");
        }

        public static int GetLicenseLevel()
        {
            return ReadNumber("Level");
        }

        private static int ReadNumber(string key)
        {
            int value;
            return licensed && int.TryParse((string)KeyValueList[key], out value) ? value : 0;
        }
    }
}
