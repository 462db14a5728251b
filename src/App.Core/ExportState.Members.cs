using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.IO.Compression;

namespace App.Core
{
    internal sealed partial class BigMath
    {
        // The licence tool's project settings: nag texts and colours, options and the master key (Handler).
        internal sealed partial class ExportState
        {
            internal bool IsCompleted;
            internal bool IsStarted;
            internal bool IsEnabled;
            internal bool IsVisible;
            internal bool IsReadOnly3;
            internal bool IsDirty;
            internal bool IsLocked;
            internal bool IsSelected;
            internal bool IsExpanded;
            internal bool IsInitialized;
            internal bool IsVerified;
            internal bool IsSaved;
            internal bool IsClosed;
            internal bool IsHidden;
            internal bool IsActive;
            internal bool IsPinned;
            internal bool IsCanceled;
            internal bool IsRunning;
            internal bool Active;
            internal bool IsOpen;
            internal bool IsReadOnly2;
            internal bool IsEmpty;
            internal bool IsBordered;
            internal bool IsTransparent;
            internal bool IsBold;
            internal bool IsDefault;
            internal bool IncludeHeader;
            internal bool Hidden;
            internal bool Encrypted;
            internal bool Cacheable;
            internal bool Option1;
            internal bool Option2;
            internal bool Option3;
            internal bool Option4;
            internal bool Option5;
            internal bool Option6;
            internal bool Option7;
            internal bool Option8;
            internal bool Option9;
            internal bool Option10;
            internal bool Option11;
            internal bool Option12;
            internal bool Option13;
            internal bool Option14;
            internal bool Option15;
            internal bool Option16;
            internal bool Option17;
            internal bool Option18;
            internal bool Option19;
            internal bool Option20;
            internal bool Option21;
            internal bool Option22;
            internal bool Option23;
            internal bool Option24;
            internal bool Option25;
            internal bool Option26;
            internal bool Option27;
            internal bool Option28;
            internal bool Option29;
            internal bool Option30;
            internal bool Option31;
            internal bool Option32;
            internal bool Option33;
            internal bool Option34;
            internal bool Option35;
            internal bool Option36;
            internal bool Option37;
            internal bool Option38;
            internal int RetryLimit;
            internal int Priority;
            internal int Index;
            internal int Width;
            internal int Height;
            internal int RetryCount;
            internal int Attempts;
            internal int Level;
            internal int BatchSize;
            internal int Category;
            internal object LastValue;
            internal object Label;
            internal object SecondaryText;
            internal object Prefix;
            internal object FirstValue;
            internal object BufferText;
            internal string rh5h2arrCT;
            internal string Description;
            internal string UdchKKfG0c;
            internal string Caption;
            internal string Header;
            internal string Footer;
            internal string Placeholder;
            internal string Alias;
            internal object Content;
            internal object Encoding;
            internal string Message;
            internal object Name;
            internal string Key;
            internal object Icon;
            internal object Tag;
            internal object Version;
            internal object Path;
            internal object Data;
            internal object Body;
            internal object Label2;
            internal DataSource Handler;
            internal Color BorderColor;
            internal Color BackColor;
            internal byte[] Buffer;
            internal byte[] Checksum;
            internal ReportDocument Options;
            internal DateTime CreatedAt;
            internal DateTime CreatedOn;
            internal DateTime ExpiresAt;
            internal Hashtable Cache;

            internal static DateTime GetTimestamp() { return DateTime.Now; }

            internal static Color GetDefaultBorderColor() { return Color.Black; }

            internal static object GetHandlerResource(object handler) { return ((DataSource)handler).GetRsaProvider(); }

            internal static void ReleaseResource(object resource) { ((IDisposable)resource).Dispose(); }

            internal static object TrimText(object text) { return ((string)text).Trim(); }

            internal static object GetRelativePath(string fileName, string path) { return System.IO.Path.GetRelativePath(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(fileName)), path); }

            internal static byte[] ToBytes(DataSource handler) { return handler.GetPayload(); }

            // The key file line that DataSource.LoadFromFile reads: base64 key|RSA key XML.
            internal static string FormatHandler(DataSource handler) { return Convert.ToBase64String(handler.GetPayload()) + "|" + handler.GetKeyXml(); }

            internal static string ColorToString(Color color) { return color.R + "," + color.G + "," + color.B; }

            // The settings as INI text, gzip-compressed.
            internal byte[] CompressToBytes()
            {
                StringWriter text = new StringWriter();
                BuildReport(false, false).Write(text);
                MemoryStream output = new MemoryStream();
                using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
                {
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text.ToString());
                    zip.Write(bytes, 0, bytes.Length);
                }
                return output.ToArray();
            }
        }

        internal sealed partial class DataSource
        {
            internal byte[] GetPayload() { return (byte[])keyBytes; }

            internal string GetKeyXml() { return (string)keyXml; }
        }
    }
}
