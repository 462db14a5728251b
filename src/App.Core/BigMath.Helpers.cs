using System;
using System.Collections;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace App.Core
{
    internal sealed partial class BigMath
    {
        internal static object LookupObject(int id) { return ResourceHost.StringTable.GetString(id); }

        internal static object DecodeString(int id) { return ResourceHost.StringTable.GetString(id); }

        internal static int GetLength(object text) { return ((string)text).Length; }

        internal static object Concatenate(object first, object second) { return string.Concat(first, second); }

        internal static object ConcatenateFour(object first, object second, object third, object fourth) { return string.Concat(first, second, third, fourth); }

        internal static char GetCharAt(object text, int index) { return ((string)text)[index]; }

        internal static byte ToByte(char value) { return Convert.ToByte(value); }

        internal static object GetStreamBytes(object stream) { return ((MemoryStream)stream).ToArray(); }

        internal static void WriteBuffer(object stream, byte[] buffer, int offset, int count) { ((Stream)stream).Write(buffer, offset, count); }

        internal static int ReadBuffer(object stream, byte[] buffer, int offset, int count) { return ((Stream)stream).Read(buffer, offset, count); }

        internal static long GetStreamLength(object stream) { return ((Stream)stream).Length; }

        internal static void CloseStream(object stream) { ((Stream)stream).Close(); }

        internal static object GetUnicodeEncoding() { return Encoding.Unicode; }

        internal static object GetEncodedBytes(object encoding, object text) { return ((Encoding)encoding).GetBytes((string)text); }

        internal static object DecodeBytes(object encoding, byte[] bytes, int index, int count) { return ((Encoding)encoding).GetString(bytes, index, count); }

        internal static void CreateDirectoryPath(object path) { Directory.CreateDirectory((string)path); }

        internal static object ParentDirectory(object path) { return Path.GetDirectoryName((string)path); }

        // The symmetric cipher: AES with a 32-byte key and a 16-byte IV.
        internal static object CreateCipher() { return Aes.Create(); }

        internal static void SetCipherMode(object algorithm, CipherMode mode) { ((SymmetricAlgorithm)algorithm).Mode = mode; }

        internal static object BuildEncryptor(object algorithm, byte[] key, byte[] iv) { return ((SymmetricAlgorithm)algorithm).CreateEncryptor(key, iv); }

        internal static object BuildDecryptor(object algorithm, byte[] key, byte[] iv) { return ((SymmetricAlgorithm)algorithm).CreateDecryptor(key, iv); }

        internal static void FinishCryptoStream(object stream) { ((CryptoStream)stream).FlushFinalBlock(); }

        internal static void ShowMessage(object text) { System.Windows.MessageBox.Show((string)text); }

        // Start-up hooks of the runtime: nothing to do.
        internal static void InitializeRuntime() { }

        internal static void CallBaseConstructor(object instance) { }

        internal static void PrepareRuntime() { }

        internal static void InitializeBase(object instance) { }

        internal static void RunStartup() { }

        internal static void ClearState() { }

        // Hardware id: one CRC-32 a chosen component (CPU, main board, network card, disk), read only on Windows.
        internal static object ComposeHardwareID(bool cpu, bool board, bool mac, bool disk)
        {
            ArrayList parts = (ArrayList)CreateList();
            if (cpu)
                parts.Add(Crc32Table.ToHexString(ReadFirstValue(CreateProcessorClass(), "ProcessorId")));
            if (board)
                parts.Add(Crc32Table.ToHexString(ReadFirstValue(CreateBoardSerialSearcher(), "SerialNumber")));
            if (mac)
                parts.Add(Crc32Table.ToHexString(OperatingSystem.IsWindows() ? AdapterInfoReader.ReadValue() : ""));
            if (disk)
                parts.Add(Crc32Table.ToHexString(OperatingSystem.IsWindows() ? DiskSerialReader.GetDiskSerialNumber() : ""));
            return string.Join("-", (string[])parts.ToArray(typeof(string)));
        }

        internal static object ComposeLabel(bool cpu, bool board, bool mac, bool disk) { return ComposeHardwareID(cpu, board, mac, disk); }

        internal static object ComposeDigest(bool cpu, bool board, bool mac, bool disk) { return ComposeHardwareID(cpu, board, mac, disk); }

        internal static object ComposeChecksum(bool cpu, bool board, bool mac, bool disk) { return ComposeHardwareID(cpu, board, mac, disk); }

        internal static object AssembleEncodedText(bool cpu, bool board, bool mac, bool disk) { return ComposeHardwareID(cpu, board, mac, disk); }

        // The first non-empty value of a WMI property, from a class or a search; "" off Windows or on failure.
        private static string ReadFirstValue(object source, string property)
        {
            if (!OperatingSystem.IsWindows())
                return "";
            try
            {
                ManagementObjectCollection items = source is ManagementClass
                    ? (ManagementObjectCollection)ColorCodec.GetManagementInstances(source)
                    : (ManagementObjectCollection)ColorCodec.ExecuteSearch(source);
                foreach (ManagementBaseObject item in items)
                {
                    object value = ColorCodec.GetPropertyValue(item, property);
                    if (value != null && ((string)ColorCodec.TrimText(value.ToString())).Length > 0)
                        return value.ToString().Trim();
                }
            }
            catch
            {
            }
            return "";
        }

        internal static object CreateProcessorClass() { return OperatingSystem.IsWindows() ? new ManagementClass("Win32_Processor") : null; }

        internal static object CreateBoardSerialSearcher() { return OperatingSystem.IsWindows() ? new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BaseBoard") : null; }

        internal static object CreateMacAddressSearcher() { return OperatingSystem.IsWindows() ? new ManagementObjectSearcher("SELECT MACAddress FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = TRUE") : null; }

        internal static object CreateDiskSerialSearcher() { return OperatingSystem.IsWindows() ? new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_PhysicalMedia") : null; }

        internal static object CreateList() { return new ArrayList(); }

        internal partial class AdapterInfoReader
        {
            internal static string ReadValue() { return GetMacAddress(); }

            internal static int GetStructSize(Type type) { return Marshal.SizeOf(type); }

            internal static IntPtr AllocateMemory(IntPtr size) { return Marshal.AllocHGlobal(size); }

            internal static IntPtr ReallocateMemory(IntPtr buffer, IntPtr size) { return Marshal.ReAllocHGlobal(buffer, size); }

            internal static void FreeMemory(IntPtr buffer) { Marshal.FreeHGlobal(buffer); }

            internal static object ReadStructure(IntPtr buffer, Type type) { return Marshal.PtrToStructure(buffer, type); }

            internal static object ConcatStrings(object first, object second) { return string.Concat((string)first, (string)second); }
        }

        internal partial class CustomRsaProvider
        {
            internal static object ComputeDigest(byte[] data) { return MD5.HashData(data); }

            // Left-pads with zeros to the key length.
            internal static byte[] FitToLength(byte[] bytes, int length)
            {
                if (bytes.Length >= length)
                    return bytes;
                byte[] result = new byte[length];
                Buffer.BlockCopy(bytes, 0, result, length - bytes.Length, bytes.Length);
                return result;
            }

            internal static bool RangesEqual(byte[] first, int firstIndex, byte[] second, int secondIndex, int count)
            {
                for (int i = 0; i < count; i++)
                {
                    if (first[firstIndex + i] != second[secondIndex + i])
                        return false;
                }
                return true;
            }

            internal static object ModPow(object value, object exponent, object modulus) { return BigNumber.ModPow((BigNumber)value, (BigNumber)exponent, (BigNumber)modulus); }

            internal static object GetBytesOf(object number) { return number == null ? null : ((BigNumber)number).GetBytes(); }

            internal static bool IsOutOfRange(object number, object modulus) { return ((BigNumber)number).Value >= ((BigNumber)modulus).Value; }

            internal static bool AreEqual(object first, object second) { return first == second; }
        }

        internal sealed partial class Crc32Table
        {
            private static uint[] table;

            internal static void Initialize() { BuildTable(0xEDB88320u); }

            internal static object ComputeHashOf(object text) { return ToHexString(text); }

            internal static void BuildTable(uint polynomial)
            {
                table = new uint[256];
                for (uint i = 0; i < 256; i++)
                {
                    uint entry = i;
                    for (int bit = 0; bit < 8; bit++)
                        entry = (entry & 1) != 0 ? (entry >> 1) ^ polynomial : entry >> 1;
                    table[i] = entry;
                }
            }

            // CRC-32 of the bytes, most significant byte first.
            internal static object ComputeHash(object bytes)
            {
                if (table == null)
                    Initialize();
                uint crc = 0xFFFFFFFFu;
                foreach (byte b in (byte[])bytes)
                    crc = (crc >> 8) ^ table[(crc ^ b) & 0xFF];
                byte[] hash = (byte[])UIntToBytes(~crc);
                Array.Reverse(hash);
                return hash;
            }
        }

        internal sealed partial class KeyValueParser
        {
            internal static void InitializeInstance(object instance) { }
        }

        internal sealed partial class DataSource
        {
            internal void SetPayload(byte[] payload) { keyBytes = payload; }

            internal static object GetReaderStream(object reader) { return ((BinaryReader)reader).BaseStream; }

            internal static object ReadBytes(object reader, int count) { return ((BinaryReader)reader).ReadBytes(count); }

            internal static void CloseReader(object reader) { ((BinaryReader)reader).Close(); }

            internal static object ReadLine(object reader) { return ((StreamReader)reader).ReadLine(); }

            internal static object SplitText(object text, char[] separators) { return ((string)text).Split(separators); }

            internal static byte[] FromBase64(string text) { return Convert.FromBase64String(text); }

            internal static void ImportXmlKey(object rsa, object xml) { ((RSA)rsa).FromXmlString((string)xml); }

            internal static object ExportXmlKey(object rsa, bool includePrivateParameters) { return ((RSA)rsa).ToXmlString(includePrivateParameters); }

            internal object GetRsaProvider() { return rsaProvider; }

            internal static void FillRandom(object rng, object bytes) { ((RandomNumberGenerator)rng).GetBytes((byte[])bytes); }
        }

        internal sealed partial class Section
        {
            private string defaultComment = null;

            public void AddEntry(string key, string value, string comment) { SetEntry(key, value, comment); }
        }

        internal sealed partial class ReportDocument
        {
            public HandlerRegistry Sections { get { return Settings; } }

            public void Save(string path) { SaveToFile(path); }

            private static void EnsureTrace() { }

            private static void InitializeInstance(object instance) { }
        }

        internal partial class HandlerRegistry
        {
            public Section Find(string name) { return this[name]; }

            public Section GetAt(int index) { return this[index]; }
        }

        internal sealed partial class IniFormatException
        {
            public IniFormatException(IniReader reader, string message) : base(message)
            {
                this.reader = reader;
                messageText = message;
            }
        }
    }
}
