/*
 * Holds the process-wide static state and the shared helpers that the application's windows call:
 * command-line options, key bindings, voucher print offsets, and the license status loaded from
 * disk. Application_Startup reads the arguments into the static flags, may show a splash image,
 * and then opens MainWindow. The database helpers all run against the shared ConnectionProject,
 * which must already be open before any of them is called. DoAlterTables builds on DoTableExist
 * and DoColumnExist to bring an older project database up to the current schema. DoPrintVoucher
 * reads a voucher layout and one lottery record, fills in the wildcards and sends the drawing to
 * the printer. DoLoadLicense, ReadAdditonalLicenseInfo and DoDeleteOnlineLicense set and clear the
 * Registered, LicenseHardwareID and LicenseProductID fields together.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using LicenseGuard;
using System.ComponentModel;

namespace EggLottery
{
    [LicenseProvider(typeof(ActivationLicenseProvider))]
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        // Application Data
        public static string Title = "EggLottery";
        /// <summary>
        /// Path of the project file named on the command line. It stays empty unless
        /// Application_Startup finds that the first argument is an existing file with an .egg
        /// extension.
        /// </summary>
        public static string ProjectFile = "";
        /// <summary>
        /// Set when "/run" is the second or third command-line argument; the first argument is
        /// always taken as the project file.
        /// </summary>
        public static bool Commandline_Run = false;
        /// <summary>
        /// Set by a "/no" argument in the second or third position; when set, Application_Startup
        /// skips the splash image.
        /// </summary>
        public static bool Commandline_NoSplash = false;
        public static bool AutoExitApplication = false;

        // Global Database Connection
        public static SQLiteConnection ConnectionProject;

        // Password Dialog
        public static string Password = "EggLottery.com";
        /// <summary>
        /// Holds whatever text the user last typed into the password dialog, so that it can be
        /// compared with Password.
        /// </summary>
        public static string PasswordEntered = "";

        // General Settings
        public static bool EnableContextMenu = true;
        /// <summary>
        /// When this is true, ControlKey and ResetKey act as the keyboard shortcuts; the string
        /// forms are kept alongside them for saving the settings.
        /// </summary>
        public static bool EnableControlKey = false;
        /// <summary>
        /// Text form of ControlKey. DoParseKey turns it into a Key value, and any text it does not
        /// recognise becomes F1.
        /// </summary>
        public static String strControlKey = "F1";
        public static Key ControlKey = Key.F1;
        /// <summary>
        /// Text form of ResetKey, converted with DoParseKey in the same way as strControlKey.
        /// </summary>
        public static String strResetKey = "R";
        public static Key ResetKey = Key.R;
        public static bool PrintVoucher = false;
        public static double DpiWidthFactor = 1.0;
        public static double DpiHeightFactor = 1.0;
        /// <summary>
        /// Millimetres per WPF device-independent unit, which is 25.4 mm divided by 96 units per
        /// inch. Dividing a size in millimetres by this value gives units; for example 10 mm /
        /// 0.2645833 ≈ 37.8 units.
        /// </summary>
        public static double MMperPixel = 0.26458333333333334;

        /// <summary>
        /// Millimetre offsets that DoPrintVoucher adds to the Left and Top of every picture and
        /// text, so the whole voucher layout moves together on the paper.
        /// </summary>
        public static double VoucherOffsetX = 0;
        public static double VoucherOffsetY = 0;

        // License
        public static bool Registered = false;
        /// <summary>
        /// True when the active license came from the offline license file and false when it came
        /// from the online license file. DoLoadLicense sets it.
        /// </summary>
        public static bool OfflineActivation = false;
        /// <summary>
        /// Decoded license text taken from the "License" element of the hire license file by
        /// DoLoadHireLicense.
        /// </summary>
        public static string ActivationLicense = "";
        /// <summary>
        /// Decoded activation code taken from the online license file by DoLoadLicense;
        /// DoDeleteOnlineLicense clears it.
        /// </summary>
        public static string ActivationCode = "";
        /// <summary>
        /// Set once, when the class is first initialised; nothing in this class changes it
        /// afterwards.
        /// </summary>
        public static DateTime ActivationDate = DateTime.Now;
        /// <summary>
        /// Either the hardware ID stored in the license or, after a blacklist match, the marker
        /// "BLACKLISTED". DoLoadLicense compares the offline value with the ID of the current
        /// machine.
        /// </summary>
        public static string LicenseHardwareID = "";
        /// <summary>
        /// Comes from the offline license's "Product_ID" key-value pair or from three characters
        /// picked out of the online license's hardware string.
        /// </summary>
        public static string LicenseProductID = "";

        /// <summary>
        /// Taken from the offline license's "Email" pair and matched against LicenseBlackList.
        /// </summary>
        public static string LicensedEmail = "";
        public static string LicenseID = "";
        /// <summary>
        /// Starts empty. ReadAdditonalLicenseInfo revokes a license only when an entry matches both
        /// its email and its license_id.
        /// </summary>
        public static List<LicenseData> LicenseBlackList = new List<LicenseData>();

        /// <summary>
        /// One blacklist entry. The property names match the pairing used in
        /// ReadAdditonalLicenseInfo, where both fields must be equal for a match.
        /// </summary>
        public class LicenseData
        {
            public string email { get; set; }
            public string license_id { get; set; }

            public LicenseData()
            {
            }
        }

        /// <summary>
        /// Returns Trial unconditionally, so IsSpecialLicenseType always gives false and every
        /// branch that depends on a special license type is skipped.
        /// </summary>
        public static License_Type LicenseType()
        {
            return License_Type.Trial;
        }

        // The windows' texts come in one language: there is no other dictionary to apply.
        public static void SetLanguageDictionary(Window window)
        {
        }

        /// <summary>
        /// Groups the three special variants of the license type; any other type, including
        /// whatever LicenseType currently returns, gives false.
        /// </summary>
        public static bool IsSpecialLicenseType()
        {
            switch (LicenseType())
            {
                case License_Type.TrialSpecial:
                    return true;
                case License_Type.HASPSpecial:
                    return true;
                case License_Type.HireSpecial:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Wired to the application's Startup event. All argument flags must be set before
        /// MainWindow is built, because the window is created at the end of this handler.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            String strArgument;

            // Parse Arguments
            if (e.Args.Length != 0)
            {
                // The first argument is only ever treated as a project path. A "/run" or "/no" in
                // this position is silently ignored.
                strArgument = e.Args[0];

                // Config File to load
                if (File.Exists(strArgument))
                {
                    // ToUpper makes the extension test case-insensitive, so "draw.egg" and
                    // "DRAW.EGG" are both accepted. An existing file with any other extension
                    // leaves ProjectFile empty.
                    if (strArgument.ToUpper().EndsWith(".EGG"))
                    {
                        ProjectFile = strArgument;
                    }
                }
            }

            // The second and third arguments are checked the same way, so the two switches may
            // come in either order, for example "file.egg /no /run". Letter case and surrounding
            // spaces do not matter.
            if (e.Args.Length > 1)
            {
                if (e.Args[1].Trim().ToLower() == "/run")
                {
                    Commandline_Run = true;
                }

                if (e.Args[1].Trim().ToLower() == "/no")
                {
                    Commandline_NoSplash = true;
                }
            }

            if (e.Args.Length > 2)
            {
                if (e.Args[2].Trim().ToLower() == "/run")
                {
                    Commandline_Run = true;
                }

                if (e.Args[2].Trim().ToLower() == "/no")
                {
                    Commandline_NoSplash = true;
                }
            }

            // Start Splash Screen
            if (!Commandline_NoSplash)
            {
                // Passing true makes the splash close on its own once the application has finished
                // loading.
                new SplashScreen("Images/SplashScreen.png").Show(true);
            }

            // This reassigns the same title that is already set, so for now the branch has no
            // visible effect.
            if (IsSpecialLicenseType())
            {
                Title = "EggLottery";
            }

            // create main window
            MainWindow window = new MainWindow();

            // The window is shown directly. The WPF StartupUri mechanism is not involved.
            window.Show();
        }

        /// <summary>
        /// Asks the SQLite catalog whether a table with this exact name exists; any returned row
        /// means yes. The query runs on ConnectionProject, which has to be open.
        /// </summary>
        public static bool DoTableExist(string tableName)
        {
            SQLiteDataReader reader = null;
            // The command is disposed when the method returns, whichever branch returns.
            using (SQLiteCommand command = new SQLiteCommand(ConnectionProject))
            {
                // The name is passed as a parameter rather than pasted into the SQL, so quotes in
                // tableName cannot change the query.
                command.CommandText = "SELECT name FROM sqlite_master WHERE type = \'table\' and name = @tableName;";
                command.Parameters.AddWithValue("@tableName", tableName);
                // Explicitly closing the reader before returning lets the connection run its next
                // command straight away; the using block would dispose the reader a second time,
                // which does no harm.
                using (reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        reader.Close();
                        reader = null;
                        return true;
                    }

                    reader.Close();
                    reader = null;
                    return false;
                }
            }
        }

        /// <summary>
        /// Finds a column by searching the table's stored CREATE or ALTER SQL for the exact text
        /// "[columnName] dataType". A column written without brackets, or with a different type
        /// spelling, is reported as missing.
        /// </summary>
        public static bool DoColumnExist(string tableName, string columnName, string dataType)
        {
            using (SQLiteCommand command = new SQLiteCommand(ConnectionProject))
            {
                SQLiteDataReader reader = null;

                // INSTR returns 0 when the text is absent, and SQLite treats 0 as false, so the
                // query returns a row only when the definition text appears in the table's SQL.
                command.CommandText = "SELECT sql FROM sqlite_master WHERE type = \'table\' AND name = @tableName AND INSTR(sql, @columnDefinition);";
                command.Parameters.AddWithValue("@tableName", tableName);
                // For example, "Priority" with "NVARCHAR(500)" searches for "[Priority]
                // NVARCHAR(500)", which is exactly how DoCreateSpecialTables and the ALTER in
                // DoAlterTables write that column.
                command.Parameters.AddWithValue("@columnDefinition", "[" + columnName + "] " + dataType);
                using (reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        reader.Close();
                        reader = null;
                        return true;
                    }

                    reader.Close();
                    reader = null;
                    return false;
                }
            }
        }

        /// <summary>
        /// Creates the two tables used by the special mode and then saves one starting row with the
        /// special mode switched off. DoAlterTables calls this only when the Special table is
        /// missing.
        /// </summary>
        public static void DoCreateSpecialTables()
        {
            String strSQL = "";

            // IF NOT EXISTS makes the statement harmless when the table is already there. The
            // DateTime column fills itself when a row is inserted.
            strSQL = "CREATE TABLE IF NOT EXISTS [Special] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT, [ENABLE_SPECIAL] INTEGER, [GENERATE_MODE_AFTER_QUOTA] INTEGER, [GLOBAL_PRIZE_PRIORITY] NVARCHAR(500), [DateTime] TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP);";
            SQLiteCommand commandSpecial = new SQLiteCommand(ConnectionProject);
            commandSpecial.CommandText = strSQL;
            commandSpecial.ExecuteNonQuery();

            // The Priority column must keep exactly this spelling, because DoAlterTables looks for
            // "[Priority] NVARCHAR(500)" to decide whether to run its ALTER.
            strSQL = "CREATE TABLE IF NOT EXISTS [PrizeKeyAndPriority] ([NID] INTEGER, [KeyIndex] INTEGER, [Priority] NVARCHAR(500), [DateTime] TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP);";
            SQLiteCommand commandPrizePriority = new SQLiteCommand(ConnectionProject);
            commandPrizePriority.CommandText = strSQL;
            commandPrizePriority.ExecuteNonQuery();

            // The tables have to exist before this save, since the row is written into them.
            clsSpecial objSpecial = new clsSpecial();
            objSpecial.NewRecord = true;
            objSpecial.EnableSpecial = false;
            objSpecial.GenerateModeAfterQuota = 0;
            objSpecial.GlobalPrizePriority = "";
            objSpecial.Save();
        }

        /// <summary>
        /// Creates the four voucher tables: the voucher definition, its texts, its pictures and the
        /// print log. Every statement uses IF NOT EXISTS, so tables that already exist are left as
        /// they are.
        /// </summary>
        public static void DoCreateVoucherTables()
        {
            String strSQL = "";

            // Widths and heights are stored in millimetres. DoPrintVoucher divides them by
            // MMperPixel when it draws.
            strSQL = "CREATE TABLE IF NOT EXISTS [tblDefineVoucher] (" +
                "[voucherID]           INT, " +
                "[voucherName]         CHAR(32), " +
                "[voucherWidth]        DOUBLE, " +
                "[voucherHeight]       DOUBLE, " +
                "[PrintFrequency]      INT, " +
                "[DateTime]            TIMESTAMP            NOT NULL DEFAULT CURRENT_TIMESTAMP);";
            SQLiteCommand commandSpecial = new SQLiteCommand(ConnectionProject);
            commandSpecial.CommandText = strSQL;
            commandSpecial.ExecuteNonQuery();

            // Direction 1 means the text is printed vertically. Color holds a string that WPF's
            // ColorConverter must be able to parse, or printing throws. Left, Top and Angle
            // position and rotate the text.
            strSQL = "CREATE TABLE IF NOT EXISTS [Voucher_Texts] (" +
                "[VoucherID]           INT, " +
                "[TextID]              INT, " +
                "[Text]                CHAR(255), " +
                "[FontName]            CHAR(255), " +
                "[FontSize]            DOUBLE, " +
                "[FontItalic]          INT, " +
                "[FontBold]            INT, " +
                "[Color]               CHAR(24), " +
                "[Left]                DOUBLE, " +
                "[Top]                 DOUBLE, " +
                "[Direction]           INT, " +
                "[DirectionText]       CHAR(32), " +
                "[Angle]               DOUBLE, " +
                "[HasWildcard]         INT, " +
                "[DateTime]            TIMESTAMP            NOT NULL DEFAULT CURRENT_TIMESTAMP);";
            SQLiteCommand commandVoucherText = new SQLiteCommand(ConnectionProject);
            commandVoucherText.CommandText = strSQL;
            commandVoucherText.ExecuteNonQuery();

            // Picture stores the image bytes; the position and size columns are in millimetres,
            // the same as the text table.
            strSQL = "CREATE TABLE IF NOT EXISTS [VoucherPicture] (" +
                "[VoucherID]           INT, " +
                "[PictureID]           INT, " +
                "[Picture]             BLOB, " +
                "[PictureName]         CHAR(32), " +
                "[Width]               DOUBLE, " +
                "[Height]              DOUBLE, " +
                "[Left]                DOUBLE, " +
                "[Top]                 DOUBLE, " +
                "[DateTime]            TIMESTAMP            NOT NULL DEFAULT CURRENT_TIMESTAMP);";
            SQLiteCommand commandVoucherPicture = new SQLiteCommand(ConnectionProject);
            commandVoucherPicture.CommandText = strSQL;
            commandVoucherPicture.ExecuteNonQuery();

            // One row per printed voucher, linking the voucher with the lottery record it was
            // printed for.
            strSQL = "CREATE TABLE IF NOT EXISTS [VoucherPrintLog] (" +
                "[VoucherID]           INT, " +
                "[RecordID]            INT, " +
                "[DateTime]            TIMESTAMP            NOT NULL DEFAULT CURRENT_TIMESTAMP);";
            SQLiteCommand commandVoucherPrintLog = new SQLiteCommand(ConnectionProject);
            commandVoucherPrintLog.CommandText = strSQL;
            commandVoucherPrintLog.ExecuteNonQuery();
        }

        /// <summary>
        /// Upgrades the project database on the open connection. Each step first checks the schema,
        /// so running this on an up-to-date database changes nothing.
        /// </summary>
        public static void DoAlterTables()
        {
            // The special tables are created only for special license types. PrizeKeyAndPriority
            // therefore may be missing, which is why the column step below checks for the table
            // first.
            if (IsSpecialLicenseType())
            {
                if (!DoTableExist("Special"))
                {
                    DoCreateSpecialTables();
                }
            }

            // The existence of tblDefineVoucher is the only test. If it is missing, all four
            // voucher tables are attempted, and each one is created only if absent.
            if (!DoTableExist("tblDefineVoucher"))
            {
                DoCreateVoucherTables();
            }

            // Adds Priority to a PrizeKeyAndPriority table that was created without it. The table
            // check comes first so the ALTER never runs against a table that does not exist.
            if (DoTableExist("PrizeKeyAndPriority") && !DoColumnExist("PrizeKeyAndPriority", "Priority", "NVARCHAR(500)"))
            {
                String strSQL = "ALTER TABLE [PrizeKeyAndPriority] ADD COLUMN [Priority] NVARCHAR(500);";
                SQLiteCommand commandPrizePriority = new SQLiteCommand(ConnectionProject);
                commandPrizePriority.CommandText = strSQL;
                commandPrizePriority.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Converts a stored key name back into a WPF Key. The match is case-sensitive, so "f1" or
        /// an unlisted name such as "Escape" falls through to the F1 default.
        /// </summary>
        public static Key DoParseKey(string strKey)
        {
            // This default is the result for every string that no case matches, including an empty
            // string.
            Key intKey = Key.F1;
            // The names here match the keyText values of DoParseSpecialKey, apart from that
            // method's extra "[All keys]" entry.
            switch (strKey)
            {
                case "F1":
                    intKey = Key.F1;
                    break;
                case "F2":
                    intKey = Key.F2;
                    break;
                case "F3":
                    intKey = Key.F3;
                    break;
                case "F4":
                    intKey = Key.F4;
                    break;
                case "F5":
                    intKey = Key.F5;
                    break;
                case "F6":
                    intKey = Key.F6;
                    break;
                case "F7":
                    intKey = Key.F7;
                    break;
                case "F8":
                    intKey = Key.F8;
                    break;
                case "F9":
                    intKey = Key.F9;
                    break;
                case "F10":
                    intKey = Key.F10;
                    break;
                case "F11":
                    intKey = Key.F11;
                    break;
                case "F12":
                    intKey = Key.F12;
                    break;
                case "A":
                    intKey = Key.A;
                    break;
                case "B":
                    intKey = Key.B;
                    break;
                case "C":
                    intKey = Key.C;
                    break;
                case "D":
                    intKey = Key.D;
                    break;
                case "E":
                    intKey = Key.E;
                    break;
                case "F":
                    intKey = Key.F;
                    break;
                case "G":
                    intKey = Key.G;
                    break;
                case "H":
                    intKey = Key.H;
                    break;
                case "I":
                    intKey = Key.I;
                    break;
                case "J":
                    intKey = Key.J;
                    break;
                case "K":
                    intKey = Key.K;
                    break;
                case "L":
                    intKey = Key.L;
                    break;
                case "M":
                    intKey = Key.M;
                    break;
                case "N":
                    intKey = Key.N;
                    break;
                case "O":
                    intKey = Key.O;
                    break;
                case "P":
                    intKey = Key.P;
                    break;
                case "Q":
                    intKey = Key.Q;
                    break;
                case "R":
                    intKey = Key.R;
                    break;
                case "S":
                    intKey = Key.S;
                    break;
                case "T":
                    intKey = Key.T;
                    break;
                case "U":
                    intKey = Key.U;
                    break;
                case "V":
                    intKey = Key.V;
                    break;
                case "W":
                    intKey = Key.W;
                    break;
                case "X":
                    intKey = Key.X;
                    break;
                case "Y":
                    intKey = Key.Y;
                    break;
                case "Z":
                    intKey = Key.Z;
                    break;
                case "1":
                    intKey = Key.D1;
                    break;
                case "2":
                    intKey = Key.D2;
                    break;
                case "3":
                    intKey = Key.D3;
                    break;
                case "4":
                    intKey = Key.D4;
                    break;
                case "5":
                    intKey = Key.D5;
                    break;
                case "6":
                    intKey = Key.D6;
                    break;
                case "7":
                    intKey = Key.D7;
                    break;
                case "8":
                    intKey = Key.D8;
                    break;
                case "9":
                    intKey = Key.D9;
                    break;
                case "0":
                    intKey = Key.D0;
                    break;
                case "NumPad1":
                    intKey = Key.NumPad1;
                    break;
                case "NumPad2":
                    intKey = Key.NumPad2;
                    break;
                case "NumPad3":
                    intKey = Key.NumPad3;
                    break;
                case "NumPad4":
                    intKey = Key.NumPad4;
                    break;
                case "NumPad5":
                    intKey = Key.NumPad5;
                    break;
                case "NumPad6":
                    intKey = Key.NumPad6;
                    break;
                case "NumPad7":
                    intKey = Key.NumPad7;
                    break;
                case "NumPad8":
                    intKey = Key.NumPad8;
                    break;
                case "NumPad9":
                    intKey = Key.NumPad9;
                    break;
                case "NumPad0":
                    intKey = Key.NumPad0;
                    break;
                case "Home":
                    intKey = Key.Home;
                    break;
                case "End":
                    intKey = Key.End;
                    break;
                case "PageUp":
                    intKey = Key.PageUp;
                    break;
                case "PageDown":
                    intKey = Key.PageDown;
                    break;
                case "Up":
                    intKey = Key.Up;
                    break;
                case "Down":
                    intKey = Key.Down;
                    break;
                case "Left":
                    intKey = Key.Left;
                    break;
                case "Right":
                    intKey = Key.Right;
                    break;
            }

            return intKey;
        }

        /// <summary>
        /// Maps a saved list index to a key and its display text. The index order is: 0 for all
        /// keys, 1–12 for F1–F12, 13–38 for A–Z, 39–47 for digits 1–9, 48 for 0, 49–58 for
        /// NumPad1–9 then NumPad0, and 59–66 for the navigation keys. For example, index 30 gives
        /// Key.R with "R".
        /// </summary>
        public static Key DoParseSpecialKey(int keyIndex, out string keyText)
        {
            // Every case overwrites this starting value, so the F1 initial value never reaches the
            // caller.
            Key keyCode = Key.F1;
            switch (keyIndex)
            {
                // Index 0 returns Key.None together with the label "[All keys]". A caller tells
                // "any key" apart from an invalid index by the text, because both return Key.None.
                case 0:
                    keyCode = Key.None;
                    keyText = "[All keys]";
                    break;
                case 1:
                    keyCode = Key.F1;
                    keyText = "F1";
                    break;
                case 2:
                    keyCode = Key.F2;
                    keyText = "F2";
                    break;
                case 3:
                    keyCode = Key.F3;
                    keyText = "F3";
                    break;
                case 4:
                    keyCode = Key.F4;
                    keyText = "F4";
                    break;
                case 5:
                    keyCode = Key.F5;
                    keyText = "F5";
                    break;
                case 6:
                    keyCode = Key.F6;
                    keyText = "F6";
                    break;
                case 7:
                    keyCode = Key.F7;
                    keyText = "F7";
                    break;
                case 8:
                    keyCode = Key.F8;
                    keyText = "F8";
                    break;
                case 9:
                    keyCode = Key.F9;
                    keyText = "F9";
                    break;
                case 10:
                    keyCode = Key.F10;
                    keyText = "F10";
                    break;
                case 11:
                    keyCode = Key.F11;
                    keyText = "F11";
                    break;
                case 12:
                    keyCode = Key.F12;
                    keyText = "F12";
                    break;
                case 13:
                    keyCode = Key.A;
                    keyText = "A";
                    break;
                case 14:
                    keyCode = Key.B;
                    keyText = "B";
                    break;
                case 15:
                    keyCode = Key.C;
                    keyText = "C";
                    break;
                case 16:
                    keyCode = Key.D;
                    keyText = "D";
                    break;
                case 17:
                    keyCode = Key.E;
                    keyText = "E";
                    break;
                case 18:
                    keyCode = Key.F;
                    keyText = "F";
                    break;
                case 19:
                    keyCode = Key.G;
                    keyText = "G";
                    break;
                case 20:
                    keyCode = Key.H;
                    keyText = "H";
                    break;
                case 21:
                    keyCode = Key.I;
                    keyText = "I";
                    break;
                case 22:
                    keyCode = Key.J;
                    keyText = "J";
                    break;
                case 23:
                    keyCode = Key.K;
                    keyText = "K";
                    break;
                case 24:
                    keyCode = Key.L;
                    keyText = "L";
                    break;
                case 25:
                    keyCode = Key.M;
                    keyText = "M";
                    break;
                case 26:
                    keyCode = Key.N;
                    keyText = "N";
                    break;
                case 27:
                    keyCode = Key.O;
                    keyText = "O";
                    break;
                case 28:
                    keyCode = Key.P;
                    keyText = "P";
                    break;
                case 29:
                    keyCode = Key.Q;
                    keyText = "Q";
                    break;
                case 30:
                    keyCode = Key.R;
                    keyText = "R";
                    break;
                case 31:
                    keyCode = Key.S;
                    keyText = "S";
                    break;
                case 32:
                    keyCode = Key.T;
                    keyText = "T";
                    break;
                case 33:
                    keyCode = Key.U;
                    keyText = "U";
                    break;
                case 34:
                    keyCode = Key.V;
                    keyText = "V";
                    break;
                case 35:
                    keyCode = Key.W;
                    keyText = "W";
                    break;
                case 36:
                    keyCode = Key.X;
                    keyText = "X";
                    break;
                case 37:
                    keyCode = Key.Y;
                    keyText = "Y";
                    break;
                case 38:
                    keyCode = Key.Z;
                    keyText = "Z";
                    break;
                case 39:
                    keyCode = Key.D1;
                    keyText = "1";
                    break;
                case 40:
                    keyCode = Key.D2;
                    keyText = "2";
                    break;
                case 41:
                    keyCode = Key.D3;
                    keyText = "3";
                    break;
                case 42:
                    keyCode = Key.D4;
                    keyText = "4";
                    break;
                case 43:
                    keyCode = Key.D5;
                    keyText = "5";
                    break;
                case 44:
                    keyCode = Key.D6;
                    keyText = "6";
                    break;
                case 45:
                    keyCode = Key.D7;
                    keyText = "7";
                    break;
                case 46:
                    keyCode = Key.D8;
                    keyText = "8";
                    break;
                case 47:
                    keyCode = Key.D9;
                    keyText = "9";
                    break;
                case 48:
                    keyCode = Key.D0;
                    keyText = "0";
                    break;
                case 49:
                    keyCode = Key.NumPad1;
                    keyText = "NumPad1";
                    break;
                case 50:
                    keyCode = Key.NumPad2;
                    keyText = "NumPad2";
                    break;
                case 51:
                    keyCode = Key.NumPad3;
                    keyText = "NumPad3";
                    break;
                case 52:
                    keyCode = Key.NumPad4;
                    keyText = "NumPad4";
                    break;
                case 53:
                    keyCode = Key.NumPad5;
                    keyText = "NumPad5";
                    break;
                case 54:
                    keyCode = Key.NumPad6;
                    keyText = "NumPad6";
                    break;
                case 55:
                    keyCode = Key.NumPad7;
                    keyText = "NumPad7";
                    break;
                case 56:
                    keyCode = Key.NumPad8;
                    keyText = "NumPad8";
                    break;
                case 57:
                    keyCode = Key.NumPad9;
                    keyText = "NumPad9";
                    break;
                case 58:
                    keyCode = Key.NumPad0;
                    keyText = "NumPad0";
                    break;
                case 59:
                    keyCode = Key.Home;
                    keyText = "Home";
                    break;
                case 60:
                    keyCode = Key.End;
                    keyText = "End";
                    break;
                case 61:
                    keyCode = Key.PageUp;
                    keyText = "PageUp";
                    break;
                case 62:
                    keyCode = Key.PageDown;
                    keyText = "PageDown";
                    break;
                case 63:
                    keyCode = Key.Up;
                    keyText = "Up";
                    break;
                case 64:
                    keyCode = Key.Down;
                    keyText = "Down";
                    break;
                case 65:
                    keyCode = Key.Left;
                    keyText = "Left";
                    break;
                case 66:
                    keyCode = Key.Right;
                    keyText = "Right";
                    break;
                // Indexes outside 0–66, including negative ones, return Key.None with an empty
                // label.
                default:
                    keyCode = Key.None;
                    keyText = "";
                    break;
            }

            return keyCode;
        }

        /// <summary>
        /// Puts each character on its own line so that FormattedText stacks them top to bottom. For
        /// example, "AB" becomes "A\nB\n" with a trailing newline, and an empty string stays empty.
        /// </summary>
        public static string DoVerticalText(string txtSrc)
        {
            String txtDest = string.Empty;

            // Builds the result by repeated string concatenation, so the work grows with the
            // square of the length; this is fine for short voucher labels.
            for (int i = 0; i < txtSrc.Length; i++)
            {
                txtDest += txtSrc.Substring(i, 1) + "\n";
            }

            return txtDest;
        }

        /// <summary>
        /// Writes each character as its UTF-16 code times three, padded to three digits. For
        /// example, 'A' (65) becomes "195" and 'a' (97) becomes "291". DecryptString can read the
        /// result back only while every code is at most 333, because larger codes produce four or
        /// more digits.
        /// </summary>
        public static String EncryptString(String strData)
        {
            String strReturn = "";
            Int32 i;
            Int32 n;
            for (i = 0; i < strData.Length; i++)
            {
                // Char.Parse on a one-character substring simply returns that character. Assigning
                // it to an Int32 gives its numeric code.
                n = Char.Parse(strData.Substring(i, 1));
                n = n * 3;
                strReturn = strReturn + n.ToString("000");
            }
            return strReturn;
        }

        /// <summary>
        /// Reverses EncryptString by reading three digits at a time and dividing by three. For
        /// example, "195291" becomes 195/3=65 and 291/3=97, giving "Aa". A group that is not made
        /// of digits makes Int32.Parse throw FormatException.
        /// </summary>
        public static String DecryptString(String strData)
        {
            String strReturn = "";
            Int32 i;
            Int32 n;
            for (i = 0; i < strData.Length; i += 3)
            {
                // Any incomplete trailing group is dropped. For example, "19529" decodes to just
                // "A".
                if (i + 3 > strData.Length)
                {
                    return strReturn;
                }

                // This is integer division, so a group that is not a multiple of three is rounded
                // down. For example, "196" gives 65, the same as "195".
                n = Int32.Parse(strData.Substring(i, 3)) / 3;
                strReturn = strReturn + System.Convert.ToChar(n);
            }
            return strReturn;
        }

        /// <summary>
        /// Loads the hire license from a fixed file under the user's roaming application data
        /// folder. If the file is missing, ActivationLicense and LicenseHardwareID keep the values
        /// they already had.
        /// </summary>
        public static void DoLoadHireLicense()
        {
            String directory = "";
            directory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Adds a trailing backslash only when one is missing, so the file name below is never
            // joined without a separator.
            if (directory.Substring(directory.Length - 1) != "\\")
            {
                directory = directory + "\\";
            }

            directory = directory + "VelveTra\\License.dat";

            if (File.Exists(directory))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, the parser does not fetch external DTDs or entities that the
                // file refers to.
                doc.XmlResolver = null;

                try
                {
                    doc.Load(directory);

                    // Each Product node must have both an "Element" and an "Additional" child. If
                    // either is missing, the indexer returns null, InnerText throws, and the catch
                    // below shows the error.
                    foreach (XmlNode productInfo in doc.SelectNodes("VelveTraLicenseFile/Product"))
                    {
                        String strAttribute = productInfo["Element"].InnerText;

                        String strValue = productInfo["Additional"].InnerText;

                        // Element names the field and Additional holds its value, encoded with
                        // EncryptString. Other Element names are ignored, and a repeated name
                        // keeps its last value.
                        if (strAttribute == "License")
                        {
                            ActivationLicense = DecryptString(strValue);
                        }

                        if (strAttribute == "HardwareID")
                        {
                            LicenseHardwareID = DecryptString(strValue);
                        }
                    }
                }
                catch (Exception e)
                {
                    // A file that cannot be parsed only raises a warning. Values read before the
                    // failure stay in place.
                    MessageBox.Show("Failed to read license\n\n" + e.Message, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// Reports whether a voucher text contains any of the four placeholders that DoPrintVoucher
        /// fills in. The test is case-sensitive, so "%Id%" does not count.
        /// </summary>
        public static bool DoWildcardExist(string strText)
        {
            bool blnExist;
            if (strText.Contains("%N%"))
            {
                blnExist = true;
            }
            else if (strText.Contains("%n%"))
            {
                blnExist = true;
            }
            else if (strText.Contains("%ID%"))
            {
                blnExist = true;
            }
            else if (strText.Contains("%id%"))
            {
                blnExist = true;
            }
            else
            {
                blnExist = false;
            }
            return blnExist;
        }

        /// <summary>
        /// Replaces "%ID%" with the record's lottery time. For example, 5 March 2024 14:07:09
        /// becomes "2024-03-05-14-07-09".
        /// </summary>
        public static String DoReplaceVoucherTime(String strText, DateTime dtPrizeTime)
        {
            return strText.Replace("%ID%", dtPrizeTime.ToString("yyyy-MM-dd-HH-mm-ss"));
        }

        /// <summary>
        /// "%N%" becomes the prize number, and "%n%" is handled separately in
        /// DoReplaceVoucherPrizeName, since Replace is case-sensitive.
        /// </summary>
        public static String DoReplaceVoucherPrizeID(String strText, int intPrizeID)
        {
            return strText.Replace("%N%", intPrizeID.ToString());
        }

        public static String DoReplaceVoucherPrizeName(String strText, String strPrizeName)
        {
            return strText.Replace("%n%", strPrizeName);
        }

        /// <summary>
        /// "%id%" becomes the record number, which is -1 when DoPrintVoucher found no record.
        /// </summary>
        public static String DoReplaceVoucherRecordID(String strText, int intRecordID)
        {
            return strText.Replace("%id%", intRecordID.ToString());
        }

        /// <summary>
        /// Draws one voucher, with its wildcards filled from a single lottery record, and sends it
        /// to the printer. A record ID of -1 means the record with the highest ID. Voucher IDs
        /// below 1 return without doing anything.
        /// </summary>
        public static void DoPrintVoucher(int intVoucherID, int intRecordID = -1)
        {
            // Zero and negative IDs are skipped silently, with no message.
            if (intVoucherID >= 1)
            {
                DateTime dtTime = DateTime.Now;

                int intPrizeID = 0;
                String strPrizeName = "";

                clsVoucher objVoucher = new clsVoucher();
                // The voucher row is only checked for existence. Its width, height and other
                // fields are not used when drawing.
                objVoucher.GetVoucher(intVoucherID);

                if (objVoucher.Read())
                {
                    // Each reader is closed before the next query is started on the shared
                    // connection.
                    objVoucher.CloseDataReader();

                    clsVoucherPicture objVoucherPicture = new clsVoucherPicture();
                    objVoucherPicture.GetVoucherPictures(intVoucherID);

                    // Pictures and texts are copied into lists so that the readers can be closed
                    // before drawing starts.
                    List<VoucherPictureData> objListImageList = new List<VoucherPictureData>();
                    while (objVoucherPicture.Read())
                    {
                        objListImageList.Add(new VoucherPictureData()
                        {
                            PictureID = objVoucherPicture.PictureID,
                            Picture = objVoucherPicture.Picture,
                            PictureFileName = objVoucherPicture.PictureName,
                            Width = objVoucherPicture.Width,
                            Height = objVoucherPicture.Height,
                            Left = objVoucherPicture.Left,
                            Top = objVoucherPicture.Top
                        });
                    }

                    objVoucherPicture.CloseDataReader();

                    clsVoucherText objVoucherText = new clsVoucherText();
                    objVoucherText.GetVoucherTexts(intVoucherID);
                    List<VoucherTextData> objListTextList = new List<VoucherTextData>();
                    while (objVoucherText.Read())
                    {
                        objListTextList.Add(new VoucherTextData()
                        {
                            TextID = objVoucherText.TextID,
                            Text = objVoucherText.Text,
                            FontName = objVoucherText.FontName,
                            FontSize = objVoucherText.FontSize,
                            FontItalic = objVoucherText.FontItalic,
                            FontBold = objVoucherText.FontBold,
                            Color = objVoucherText.Color,
                            Left = objVoucherText.Left,
                            Top = objVoucherText.Top,
                            Direction = objVoucherText.Direction,
                            Angle = objVoucherText.Angle,
                            DirectionText = objVoucherText.Direction == 0 ? "Horizontal" : "Vertical",
                            HasWildcard = objVoucherText.HasWildcard
                        });
                    }

                    objVoucherText.CloseDataReader();

                    // Loads the record whose values will replace the wildcards in the texts.
                    clsRecord objRecord = new clsRecord();
                    // The -1 default selects the latest record, for example one that was just
                    // drawn.
                    if (intRecordID == -1)
                    {
                        objRecord.GetMaxIDRecord();
                    }
                    else
                    {
                        objRecord.GetRecord(intRecordID);
                    }

                    // When no record is found, the defaults stay: the current time, prize 0, an
                    // empty name and the record ID as passed in (-1 for the latest).
                    if (objRecord.Read())
                    {
                        intRecordID = objRecord.RecordID;
                        dtTime = objRecord.LotteryTime;
                        intPrizeID = objRecord.PrizeID;
                        strPrizeName = objRecord.PrizeName.ToString();
                    }

                    objRecord.CloseDataReader();

                    // All positions are in millimetres plus the global offsets, divided by
                    // MMperPixel. For example, Left 10 with VoucherOffsetX 2 is drawn at
                    // 12/0.2645833 ≈ 45.4 units.
                    DrawingVisual drawVisual = new DrawingVisual();
                    using (DrawingContext drawing = drawVisual.RenderOpen())
                    {
                        // Draw all pictures
                        for (int i = objListImageList.Count - 1; i >= 0; i--)
                        {
                            // The lists are walked from last to first, so the first item is drawn
                            // last and ends up on top. All pictures are drawn before any text, so
                            // text always covers the images.
                            drawing.DrawImage(objListImageList[i].Picture, new Rect((objListImageList[i].Left + VoucherOffsetX) / MMperPixel, (objListImageList[i].Top + VoucherOffsetY) / MMperPixel, objListImageList[i].Width / MMperPixel, objListImageList[i].Height / MMperPixel));
                        }

                        // Draw all texts
                        for (int j = objListTextList.Count - 1; j >= 0; j--)
                        {
                            // Only the copy that is printed is changed; the stored text keeps its
                            // placeholders.
                            String strPrintText = objListTextList[j].Text;

                            // Only texts flagged HasWildcard are substituted. Because each token
                            // is matched exactly, the four replacements do not affect one another.
                            if (objListTextList[j].HasWildcard)
                            {
                                strPrintText = DoReplaceVoucherTime(strPrintText, dtTime);
                                strPrintText = DoReplaceVoucherPrizeID(strPrintText, intPrizeID);
                                strPrintText = DoReplaceVoucherPrizeName(strPrintText, strPrizeName);
                                strPrintText = DoReplaceVoucherRecordID(strPrintText, intRecordID);
                            }

                            // Stacking happens after substitution, so inserted values are also
                            // split into one character per line.
                            if (objListTextList[j].Direction == 1)
                            {
                                strPrintText = DoVerticalText(strPrintText);
                            }

                            // The 32 is only a starting size and is replaced at once by
                            // SetFontSize. A Color string that ColorConverter cannot parse throws
                            // and stops the whole print.
                            FormattedText text = new FormattedText(strPrintText, System.Globalization.CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface(objListTextList[j].FontName), 32, new SolidColorBrush((Color)ColorConverter.ConvertFromString(objListTextList[j].Color)));

                            text.SetFontSize(objListTextList[j].FontSize);

                            if (objListTextList[j].FontBold)
                            {
                                text.SetFontWeight(FontWeights.Bold);
                            }

                            if (objListTextList[j].FontItalic)
                            {
                                text.SetFontStyle(FontStyles.Italic);
                            }

                            // Each text is rotated by Angle degrees around its own top-left point,
                            // the same point it is drawn at, so rotation does not move where the
                            // text starts.
                            RotateTransform rotateTransform = new RotateTransform(objListTextList[j].Angle, (objListTextList[j].Left + VoucherOffsetX) / MMperPixel, (objListTextList[j].Top + VoucherOffsetY) / MMperPixel);
                            // Push and Pop come in pairs, so each text's rotation stops applying
                            // once that text is drawn.
                            drawing.PushTransform(rotateTransform);
                            drawing.DrawText(text, new Point((objListTextList[j].Left + VoucherOffsetX) / MMperPixel, (objListTextList[j].Top + VoucherOffsetY) / MMperPixel));
                            drawing.Pop();
                        }
                    }

                    // Freezing makes the finished drawing read-only before it goes to the print
                    // system.
                    if (drawVisual.Drawing != null)
                    {
                        drawVisual.Drawing.Freeze();
                    }

                    // Communicate with printer
                    PrintDialog printDlg = new PrintDialog();
                    // PrintVisual is called without ShowDialog, so the voucher goes to the default
                    // print queue and the user is not asked for settings.
                    printDlg.PrintVisual(drawVisual, Title);
                }
                else
                {
                    // Shown when the voucher ID passes the range check but matches no voucher row.
                    MessageBox.Show("No voucher selected.", Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    objVoucher.CloseDataReader();
                }
            }
        }

        /// <summary>
        /// Tries the offline license file first and reads the online license file only if that does
        /// not leave the application registered. Either result is written to the static license
        /// fields.
        /// </summary>
        public static void DoLoadLicense()
        {
            String directory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (directory.Substring(directory.Length - 1) != "\\")
            {
                directory = directory + "\\";
            }

            // Both files sit in an application-named folder under the roaming application data
            // directory.
            String licenseFile = directory + "EggLottery\\EggLottery.license";
            String onlineLicenseFile = directory + "EggLottery\\OnlineLicense.dat";

            // Finding the offline file sets OfflineActivation to true before validation. If
            // validation fails, the online branch below sets it back to false, but only when the
            // online file exists.
            if (File.Exists(licenseFile))
            {
                OfflineActivation = true;
                // License.Status holds the result of loading, which is then copied into
                // Registered.
                License.Status.LoadLicense(licenseFile);
                Registered = License.Status.Licensed;

                if (Registered)
                {
                    LicenseHardwareID = License.Status.License_HardwareID;

                    // The stored hardware ID must match the ID computed for this machine with
                    // these four flags. A mismatch, such as a license copied from another PC,
                    // clears Registered.
                    if (LicenseHardwareID != License.Status.GetHardwareID(true, true, false, false))
                    {
                        Registered = false;
                    }

                    // This runs even after a hardware mismatch, but it reads
                    // License.Status.Licensed, not Registered. The email, license ID and blacklist
                    // check are therefore still applied.
                    ReadAdditonalLicenseInfo();
                }
            }

            // The online file only fills ActivationCode and the ID fields. It never sets
            // Registered, so that must happen elsewhere, by checking these values.
            if (!Registered)
            {
                if (File.Exists(onlineLicenseFile))
                {
                    OfflineActivation = false;
                    XmlDocument doc = new XmlDocument();
                    // Uses the same XML layout as DoLoadHireLicense, with external resolution
                    // turned off.
                    doc.XmlResolver = null;

                    try
                    {
                        doc.Load(onlineLicenseFile);

                        foreach (XmlNode productInfo in doc.SelectNodes("VelveTraLicenseFile/Product"))
                        {
                            String strAttribute = productInfo["Element"].InnerText;

                            String strValue = productInfo["Additional"].InnerText;

                            if (strAttribute == "License")
                            {
                                ActivationCode = DecryptString(strValue);
                            }

                            if (strAttribute == "HardwareID")
                            {
                                String strHardwareID = DecryptString(strValue);
                                // The decoded string carries product ID characters at positions 4,
                                // 12 and 19. For example, "abcdXefghijkYlmnopqZrs" gives the
                                // product ID "XYZ".
                                LicenseProductID = strHardwareID.Substring(4, 1) + strHardwareID.Substring(12, 1) + strHardwareID.Substring(19, 1);
                                // The hardware ID is the string with those three characters
                                // removed. The example above gives "abcd"+"efghijk"+"lmnopq"+"rs".
                                // A decoded string shorter than 20 characters throws, and the
                                // empty catch swallows the exception.
                                LicenseHardwareID = strHardwareID.Substring(0, 4) + strHardwareID.Substring(5, 7) + strHardwareID.Substring(13, 6) + strHardwareID.Substring(20);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Removes the online license file and clears the fields it supplied. If the file does not
        /// exist, nothing changes, including Registered.
        /// </summary>
        public static void DoDeleteOnlineLicense()
        {
            String directory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (directory.Substring(directory.Length - 1) != "\\")
            {
                directory = directory + "\\";
            }

            String onlineLicenseFile = directory + "EggLottery\\OnlineLicense.dat";

            // The fields are cleared only after File.Delete returns, so a failed delete throws and
            // leaves the license state unchanged.
            if (File.Exists(onlineLicenseFile))
            {
                File.Delete(onlineLicenseFile);
                Registered = false;
                ActivationCode = "";
                LicenseProductID = "";
                LicenseHardwareID = "";
            }
        }

        /// <summary>
        /// Copies the email, license ID and product ID from the loaded license's key-value list,
        /// then revokes the license if that email and ID pair is on the blacklist.
        /// </summary>
        private static void ReadAdditonalLicenseInfo()
        {
            if (License.Status.Licensed)
            {
                // The list is read by index; keys not named below are ignored, and a repeated key
                // keeps its last value.
                for (int i = 0; i < License.Status.KeyValueList.Count; i++)
                {
                    string strKey = License.Status.KeyValueList.GetKey(i).ToString();
                    string strValue = License.Status.KeyValueList.GetByIndex(i).ToString();

                    if (strKey == "Email")
                    {
                        LicensedEmail = strValue;
                    }

                    if (strKey == "License_ID")
                    {
                        LicenseID = strValue;
                    }

                    if (strKey == "Product_ID")
                    {
                        LicenseProductID = strValue;
                    }
                }

                // The blacklist is checked only after the whole list has been read, so both
                // LicensedEmail and LicenseID are already set.
                for (int j = 0; j < LicenseBlackList.Count; j++)
                {
                    // Both fields must match. On a match, Registered and License.Status.Licensed
                    // are both cleared, and the hardware ID is replaced by a marker so it no
                    // longer equals any real machine ID.
                    if (LicenseBlackList[j].email == LicensedEmail && LicenseBlackList[j].license_id == LicenseID)
                    {
                        Registered = false;
                        LicenseHardwareID = "BLACKLISTED";
                        License.Status.Licensed = false;
                    }
                }
            }
        }
    }
}
