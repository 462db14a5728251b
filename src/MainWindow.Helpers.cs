using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace EggLottery
{
    // The one-line helpers MainWindow calls: the string table, App, License.Status and the data classes.
    public partial class MainWindow
    {
        internal static object BoxInt(int id) => ResourceHost.StringTable.GetString(id);

        internal static License_Type GetLicenseType() => App.LicenseType();

        internal static string GetLicenseStatus(bool cpu, bool board, bool mac, bool disk) => License.Status.GetLicenseStatus(cpu, board, mac, disk);

        internal static bool IsLicenseValid() => License.Status.IsLicenseValid();

        internal static DateTime GetLicenseDate() => License.Status.GetLicenseDate();

        internal static int GetLicenseCounter() => License.Status.GetLicenseCounter();

        internal static int GetLicenseLevel() => License.Status.GetLicenseLevel();

        internal static void LoadLicense() => App.DoLoadLicense();

        internal static void LoadHireLicense() => App.DoLoadHireLicense();

        internal static void DeleteOnlineLicense() => App.DoDeleteOnlineLicense();

        internal static void ApplyLicenseFlag(bool licensed) => License.Status.Licensed = licensed;

        internal static int ReadHaspByte(clsHASP hasp, int address) => hasp.HASPCheckLicense(address);

        internal static DateTime GetNow() => DateTime.Now;

        internal static MessageBoxResult ShowMessageBox(object text, string caption, MessageBoxButton button, MessageBoxImage image) => MessageBox.Show((string)text, caption, button, image);

        internal static bool StringEquals(object first, object second) => (string)first == (string)second;

        internal static object DecryptString(object text) => App.DecryptString((string)text);

        internal static object GetSettingsDefault() => Properties.Settings.Default;

        internal static object GetSettingsResource(object settings) => ((Properties.Settings)settings).Resource;

        internal static int GetStringLength(object text) => ((string)text).Length;

        internal static void StartBackgroundWorker(BackgroundWorker worker) => worker.RunWorkerAsync();

        // Start-up hook of the window and the look of the controls: the DevExpress stand-in has one look.
        internal static void PrepareWindow(Window window) { }

        internal static void SetThemeName(string themeName) { }

        internal static void LoadProject(clsProject project) => project.GetProject();

        internal static object GetProjectPassword(clsProject project) => project.Password;

        internal static double GetProjectWindowLeft(clsProject project) => project.WindowLeft;

        internal static double GetProjectWindowTop(clsProject project) => project.WindowTop;

        internal static double GetProjectWindowWidth(clsProject project) => project.WindowWidth;

        internal static double GetProjectWindowHeight(clsProject project) => project.WindowHeight;

        internal static bool GetProjectFullScreen(clsProject project) => project.FullScreen;

        internal static double GetProjectVideoLeft(clsProject project) => project.VideoLeft;

        internal static double GetProjectVideoTop(clsProject project) => project.VideoTop;

        internal static double GetProjectVideoWidth(clsProject project) => project.VideoWidth;

        internal static double GetProjectVideoHeight(clsProject project) => project.VideoHeight;

        internal static int GetProjectResetMode(clsProject project) => project.ResetMode;

        internal static int GetProjectResetWaitAll(clsProject project) => project.ResetWaitAll;

        internal static int GetProjectResetWaitOne(clsProject project) => project.ResetWaitOne;

        internal static object GetProjectResetKey(clsProject project) => project.ResetKey;

        internal static void LoadEgg(clsEgg egg, int eggID) => egg.GetEgg(eggID);

        internal static bool ReadEgg(clsEgg egg) => egg.Read();

        internal static bool SaveEgg(clsEgg egg) => egg.Save();

        internal static void CloseEggReader(clsEgg egg) => egg.CloseDataReader();

        internal static void SetEggLeft(clsEgg egg, double left) => egg.EggLeft = left;

        internal static void SetEggTop(clsEgg egg, double top) => egg.EggTop = top;

        internal static void ClearVoucherIds(BindingList<int> list) => list.Clear();

        internal static void ClearVoucherNames(BindingList<string> list) => list.Clear();
    }

    [Flags]
    public enum SoundFlags
    {
        SND_SYNC = 0x0000,
        SND_ASYNC = 0x0001,
        SND_NODEFAULT = 0x0002,
        SND_MEMORY = 0x0004,
        SND_LOOP = 0x0008,
        SND_NOSTOP = 0x0010,
        SND_FILENAME = 0x00020000
    }

    internal static class Util
    {
        internal static string GetLanguageTextByID(int id) => ResourceHost.StringTable.GetString(id);
    }

    // The shareware licence calls under their other names.
    internal static class Shareware
    {
        internal static License_Type GetLicenseType() => App.LicenseType();

        internal static void LoadLicense() => App.DoLoadLicense();

        internal static void LoadHireLicense() => App.DoLoadHireLicense();

        internal static string GetHardwareID(bool cpu, bool board, bool mac, bool disk) => License.Status.GetHardwareID(cpu, board, mac, disk);

        internal static int GetLicenseCounter() => License.Status.GetLicenseCounter();

        internal static int GetLicenseLevel() => License.Status.GetLicenseLevel();
    }

    internal static class DLLHasp_Data
    {
        internal static License_Type CheckLicence() => App.LicenseType();
    }

    internal static class clsLightenColor
    {
        // Each channel times the factor, at most 255: a factor above 1 lightens.
        internal static Color Lighten(Color color, float factor)
        {
            return Color.FromArgb(color.A,
                (byte)Math.Min(255f, color.R * factor),
                (byte)Math.Min(255f, color.G * factor),
                (byte)Math.Min(255f, color.B * factor));
        }
    }
}
