/*
 * Collects machine identifiers and loads key material for the enclosing BigMath class.
 * AdapterInfoReader walks the native adapter list from GetAdaptersInfo and turns each adapter's
 * address bytes into a string. DiskSerialReader probes up to 16 device paths and returns the first
 * non-empty serial number that a storage property query reports, or a resource string if none is
 * found. DataSource starts with 32 random bytes and a new CustomRsaProvider, and LoadFromFile can
 * replace that state from either a 32-byte binary file or a text line. Exceptions are caught
 * throughout, so failures show up as empty results, fallbacks or unchanged state rather than
 * thrown errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace App.Core
{
    internal sealed partial class BigMath
    {
        internal partial class AdapterInfoReader
        {
            /// <summary>
            /// 网卡MAC地址
            /// </summary>
            internal static string[] GetMacAddresses()
            {
                var addresses = new List<string>();

                string address;

                try
                {
                    // Start with room for exactly one AdapterInfo; the native call writes the size
                    // it needs back into pLen.
                    int pLen = Marshal.SizeOf(typeof(AdapterInfo));

                    IntPtr buffer = Marshal.AllocHGlobal(new IntPtr(pLen));
                    int retValue = GetAdaptersInfo(buffer, ref pLen);

                    // A return of 111 is handled as "buffer too small": the buffer is resized to
                    // the length written back into pLen and the call is repeated once.
                    if (retValue == 111)
                    {
                        buffer = Marshal.ReAllocHGlobal(buffer, new IntPtr(pLen));
                        retValue = GetAdaptersInfo(buffer, ref pLen);
                    }

                    // Only a zero return walks the list; any other code leaves addresses empty.
                    if (retValue == 0)
                    {
                        IntPtr pointer = buffer;
                        // The adapters form a linked list inside the one buffer: Next holds the
                        // address of the following entry, and zero ends the walk.
                        do
                        {
                            address = string.Empty;

                            var pti = (AdapterInfo)Marshal.PtrToStructure(pointer, typeof(AdapterInfo));

                            // Only the first AddressLength bytes count, each formatted with a
                            // resource format string and joined with no separator.
                            for (var i = 0; i < pti.AddressLength; ++i)
                            {
                                address = address + pti.Address[i].ToString((string)GetResourceString(44524));
                            }

                            addresses.Add(address);

                            pointer = pti.Next;
                        }
                        while (pointer != IntPtr.Zero);
                    }

                    // The buffer is freed only after the walk, because every Next pointer points
                    // into it.
                    Marshal.FreeHGlobal(buffer);
                }
                catch
                {
                }

                // If an exception occurs, this returns whatever addresses were gathered before it,
                // possibly none.
                return addresses.ToArray();
            }

            public AdapterInfoReader()
            {
                CallBaseConstructor(this);
            }

            internal static object GetResourceString(int id)
            {
                return ResourceHost.StringTable.GetString(id);
            }
        }

        internal partial class DiskSerialReader
        {
            [DllImport("kernel32.dll")]
            private static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, int dwShareMode, IntPtr lpSecurityAttributes, int dwCreationDisposition, int dwFlagsAndAttributes, IntPtr hTemplateFile);

            [DllImport("kernel32.dll")]
            private static extern bool CloseHandle(IntPtr hObject);

            [DllImport("kernel32.dll", SetLastError = true)]
            internal static extern bool DeviceIoControl(IntPtr hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize, [Out] IntPtr lpOutBuffer, uint nOutBufferSize, ref uint lpBytesReturned, IntPtr lpOverlapped);

            /// <summary>
            /// 硬盘序列号
            /// </summary>
            internal static string GetDiskSerialNumber()
            {
                try
                {
                    const int maxTryCount = 16;

                    // Tries indices 0 through 15, building each path from a resource prefix plus
                    // the index, for example prefix + "3".
                    for (int i = 0; i < maxTryCount; i++)
                    {
                        var file = (string)GetResourceString(45886) + i.ToString();

                        IntPtr handle;
                        // On Win32NT the indexed path is opened; on any other platform the same
                        // fixed resource path is opened on every try.
                        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                        {
                            handle = CreateFile(file, 0, 3, IntPtr.Zero, 3, 0, IntPtr.Zero);
                        }
                        else
                        {
                            handle = CreateFile((string)GetResourceString(45924), 0, 0, IntPtr.Zero, 1, 0, IntPtr.Zero);
                        }

                        // A handle of -1 means the open failed, so the loop moves on to the next
                        // index.
                        if (handle.ToInt32() == -1)
                        {
                            CloseHandle(handle);
                            continue;
                        }

                        var query = default(StorageQuery);
                        query.PropertyId = QueryFlags.StorageDeviceProperty;
                        query.QueryType = ReadFlags.PropertyStandardQuery;

                        // The query struct is marshalled into unmanaged memory because
                        // DeviceIoControl takes raw pointers.
                        uint querySize = (uint)Marshal.SizeOf(typeof(StorageQuery));
                        IntPtr queryBuffer = Marshal.AllocHGlobal((int)querySize);
                        Marshal.StructureToPtr(query, queryBuffer, true);

                        var buffer = Marshal.AllocHGlobal(1024);

                        uint bytesReceived = 0;

                        // If the control call fails, both buffers and the handle are released
                        // before the next index is tried.
                        if (!DeviceIoControl(handle, 2954240, queryBuffer, querySize, buffer, 1024, ref bytesReceived, IntPtr.Zero))
                        {
                            Marshal.FreeHGlobal(buffer);
                            Marshal.FreeHGlobal(queryBuffer);
                            CloseHandle(handle);

                            continue;
                        }

                        var deviceDescriptor = (DeviceDescriptor)Marshal.PtrToStructure(buffer, typeof(DeviceDescriptor));

                        long bufferAddress = buffer.ToInt64();

                        var serialNumber = string.Empty;

                        // SerialNumberOffset counts bytes from the start of the output buffer, and
                        // zero means there is no serial; an offset of 100 reads a null-terminated
                        // ANSI string starting at buffer+100.
                        if (deviceDescriptor.SerialNumberOffset != 0)
                        {
                            serialNumber = Marshal.PtrToStringAnsi((IntPtr)(bufferAddress + deviceDescriptor.SerialNumberOffset));
                        }

                        // The serial has already been copied into a managed string, so the buffer
                        // can be freed here.
                        Marshal.FreeHGlobal(buffer);
                        Marshal.FreeHGlobal(queryBuffer);
                        CloseHandle(handle);

                        // Null or empty serials move on to the next index instead of being
                        // returned.
                        if (serialNumber == null) continue;
                        if (serialNumber.Length <= 0) continue;

                        return serialNumber;
                    }
                }
                catch
                {
                }

                // Reached when all 16 tries fail or an exception occurs.
                return (string)GetResourceString(45952);
            }

            public DiskSerialReader()
            {
                CallBaseConstructor(this);
            }

            internal static object GetResourceString(int id)
            {
                return ResourceHost.StringTable.GetString(id);
            }
        }

        internal sealed partial class DataSource
        {
            /// <summary>
            /// Held as object and read back through GetRsaProvider.
            /// </summary>
            private object rsaProvider;

            /// <summary>
            /// Holds 32 random bytes from the constructor, or the base64 part of a text key file.
            /// </summary>
            private object keyBytes;

            private object keyXml;

            /// <summary>
            /// Becomes true only when a 32-byte binary file is loaded; the text path sets it back
            /// to false.
            /// </summary>
            private bool isLoaded;

            public DataSource()
            {
                RunStartup();
                // Defaults are set first, so the fields are non-null even if the try block below
                // throws.
                keyBytes = new byte[0];
                keyXml = "";
                CallBaseConstructor(this);
                try
                {
                    RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
                    keyBytes = new byte[32];
                    FillRandom(rng, keyBytes);
                    rsaProvider = new CustomRsaProvider();
                    isLoaded = false;
                }
                catch
                {
                }
            }

            internal void LoadFromFile(string strFilename)
            {
                string[] keyParts;

                try
                {
                    Stream stream = new FileStream(strFilename, FileMode.Open, FileAccess.Read, FileShare.Read);
                    BinaryReader br = new BinaryReader(stream);
                    bool isKeyFile = false;
                    // A file of exactly 32 bytes is treated as raw key data and handed whole to
                    // SetPayload; any other length falls through to the text format.
                    if (GetStreamLength(GetReaderStream(br)) == 32L)
                    {
                        SetPayload((byte[])ReadBytes(br, (int)GetStreamLength(GetReaderStream(br))));
                        isKeyFile = true;
                        isLoaded = true;
                    }
                    CloseReader(br);
                    CloseStream(stream);
                    if (!isKeyFile)
                    {
                        isLoaded = false;
                        using (StreamReader sr = new StreamReader(strFilename))
                        {
                            string strInfo = (string)ReadLine(sr);
                            // The first line is split on '|': part 0 is base64 for keyBytes and
                            // part 1 is the XML key. If the line has no '|', indexing part 1
                            // throws after keyBytes has already been replaced, and the exception
                            // is swallowed.
                            keyParts = (string[])SplitText(strInfo, new char[] { '|' });
                            keyBytes = FromBase64(keyParts[0]);
                            keyXml = keyParts[1];
                            rsaProvider = new CustomRsaProvider();
                            ImportXmlKey(GetRsaProvider(), keyXml);
                            // If the stored XML's length differs from the export made with false,
                            // keyXml is replaced by the export made with true.
                            if (GetLength(keyXml) != GetLength(ExportXmlKey(GetRsaProvider(), false)))
                            {
                                keyXml = ExportXmlKey(GetRsaProvider(), true);
                            }
                        }
                    }
                }
                catch { }
            }
        }
    }
}
