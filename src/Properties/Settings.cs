using System.Configuration;

namespace EggLottery.Properties
{
    // The user's settings: options, samples at start, voucher offsets and the server address.
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        // "true" or "false", as frmOptions writes it.
        [UserScopedSetting]
        [DefaultSettingValue("true")]
        public string EnableContextMenu
        {
            get { return (string)this["EnableContextMenu"]; }
            set { this["EnableContextMenu"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("false")]
        public string PrintVoucher
        {
            get { return (string)this["PrintVoucher"]; }
            set { this["PrintVoucher"] = value; }
        }

        // The encrypted date of the first start of a shareware copy.
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Resource
        {
            get { return (string)this["Resource"]; }
            set { this["Resource"] = value; }
        }

        // "1": show the samples window at start; "0": don't.
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public string ShowSamples
        {
            get { return (string)this["ShowSamples"]; }
            set { this["ShowSamples"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public double VoucherOffsetX
        {
            get { return (double)this["VoucherOffsetX"]; }
            set { this["VoucherOffsetX"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public double VoucherOffsetY
        {
            get { return (double)this["VoucherOffsetY"]; }
            set { this["VoucherOffsetY"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("true")]
        public bool UpgradeRequired
        {
            get { return (bool)this["UpgradeRequired"]; }
            set { this["UpgradeRequired"] = value; }
        }

        // The activation and update server (stubs/LicenseServer listens there by default).
        [UserScopedSetting]
        [DefaultSettingValue("http://localhost:8080/")]
        public string ServerAddress
        {
            get { return (string)this["ServerAddress"]; }
            set { this["ServerAddress"] = value; }
        }
    }
}
