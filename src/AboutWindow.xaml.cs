/*
 * Fills the About window's version label and a license description picked by the license type that
 * App reports. All displayed text comes from a shared string table by numeric id through
 * GetLicenseString. The constructor runs its license checks in sequence, each writing
 * lblLicense.Text. Because the checks test different license types, the branch for the current
 * type decides the final text. Clicking the about image closes the window.
 */
namespace EggLottery
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// AboutWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            string ver = "";
            InitializeComponent();
            ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            ver = ver.Substring(0, ver.Length - 2);
            lblVersion.Content = GetLicenseString(34) + ver;
            License_Type licType = License_Type.NoLicense;
            licType = App.LicenseType();

            long userCnt = 0;
            long remaingDays = 0;
            bool regictrature = false;

            string licenseText = "";
            // NoLicense and trial types get a fixed text. A type matched by no branch leaves the
            // label as the markup set it.
            if (licType == License_Type.NoLicense)
            {
                lblLicense.Text = GetLicenseString(60);
            }
            else if (licType == License_Type.Trial || licType == License_Type.TrialSpecial)
            {
                lblLicense.Text = GetLicenseString(46);
            }

            if (App.LicenseType() == License_Type.Shareware)
            {
                // For Shareware, the text depends on App.Registered and then on whether the
                // activation code is longer than 20 characters.
                if (App.Registered)
                {
                    if (App.ActivationCode.Length > 20)
                    {
                        lblLicense.Text = GetLicenseString(100);
                    }
                    else
                    {
                        lblLicense.Text = GetLicenseString(132);
                    }
                }
                else
                {
                    lblLicense.Text = GetLicenseString(70);
                }
            }

            if (licType == License_Type.Hire || licType == License_Type.HireSpecial)
            {
                regictrature = false;
                remaingDays = License.Status.GetRemainingDays();
                userCnt = License.Status.GetUserNumberInLicense();

                // Puts the user count and remaining days between fixed pieces, e.g. 5 users and 30
                // days. If users exceed days (40 users, 30 days) or the count is zero, the whole
                // text is replaced by one fixed string.
                licenseText = String.Concat(GetLicenseString(164), userCnt.ToString(),
                                            GetLicenseString(176), remaingDays.ToString(),
                                            GetLicenseString(182));
                if (userCnt > remaingDays || userCnt == 0)
                {
                    licenseText = GetLicenseString(192);
                }

                // The registered variant needs all of these: an activation license longer than 30
                // characters, its character at index 27 equal to string 208, a stored hardware ID
                // matching GetLicenseStatus(true, true, false, false), and days at least the user
                // count. The length check keeps Substring(27, 1) in range.
                if (App.ActivationLicense.Length > 30)
                {
                    String CheckCode = App.ActivationLicense.Substring(27, 1);
                    if (CheckCode == GetLicenseString(208)
                        && App.LicenseHardwareID == License.Status.GetLicenseStatus(true, true, false, false)
                        && remaingDays >= userCnt)
                    {
                        regictrature = true;
                    }
                }

                if (regictrature)
                {
                    lblLicense.Text = licType == License_Type.HireSpecial ? GetLicenseString(270) : GetLicenseString(298);
                }
                else
                {
                    lblLicense.Text = licType == License_Type.HireSpecial ? GetLicenseString(214) : GetLicenseString(242);
                }
                // The user and day text always follows the prefix chosen above.
                lblLicense.Text = lblLicense.Text + licenseText;

                // Expiry details are appended only while License.Status reports the license valid.
                if (License.Status.IsLicenseValid())
                {
                    string expiryText = String.Concat(GetLicenseString(326), License.Status.IsLicenseValid().ToString(),
                                                      GetLicenseString(372), License.Status.GetLicenseDate().ToString());
                    lblLicense.Text = lblLicense.Text + expiryText;

                    // Once the current time passes the license date, the label is rebuilt as a
                    // type-specific prefix plus the expiry text. This discards the registration
                    // prefix and the user and day text.
                    if (DateTime.Compare(DateTime.Now, License.Status.GetLicenseDate()) > 0)
                    {
                        if (licType == License_Type.HireSpecial)
                        {
                            lblLicense.Text = GetLicenseString(410) + expiryText;
                        }
                        else
                        {
                            lblLicense.Text = GetLicenseString(442) + expiryText;
                        }
                    }
                }
            }

            // HASP types get one fixed text per type, with no further checks.
            if (licType == License_Type.HASP || licType == License_Type.HASPSpecial)
            {
                if (licType == License_Type.HASPSpecial)
                {
                    lblLicense.Text = GetLicenseString(474);
                }
                else
                {
                    lblLicense.Text = GetLicenseString(494);
                }
            }
        }

        /// <summary>
        /// Every label text in this window comes from ResourceHost.StringTable by numeric id
        /// through this helper.
        /// </summary>
        private static string GetLicenseString(int id)
        {
            return ResourceHost.StringTable.GetString(id);
        }

        /// <summary>
        /// Clicking the about image closes the window.
        /// </summary>
        private void imgAbout_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
