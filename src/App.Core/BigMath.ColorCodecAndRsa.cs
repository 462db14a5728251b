/*
 * Provides small static wrappers for string, conversion, drawing, list and WMI calls, plus an RSA
 * subclass that keeps its key parts as BigNumber objects and does raw modular exponentiation on
 * fixed-size blocks. The ColorCodec wrappers take loosely typed object arguments, cast them to the
 * concrete type and make one framework or BigMath call each. CustomRsaProvider shares state
 * through its key fields: ImportParameters fills them, PadAndEncrypt, DecryptAndUnpad and
 * ExportParameters read them, and Dispose clears them. ImportParameters must therefore run before
 * any block operation. Signature checking raises the signature to the public exponent and then
 * checks the layout of the recovered block byte by byte.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace App.Core
{
    internal sealed partial class BigMath
    {
        internal partial class ColorCodec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RunInitialization()
            {
                BigMath.Crc32Table.Initialize();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ForwardToTransform(object value)
            {
                return BigMath.Crc32Table.ComputeHashOf(value);
            }

            /// <summary>
            /// The wrappers below cast each object argument to its concrete type, so an argument of
            /// the wrong runtime type throws InvalidCastException inside the wrapper.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ConcatStrings(object first, object second)
            {
                return (string)first + (string)second;
            }

            /// <summary>
            /// Substring throws ArgumentOutOfRangeException when startIndex plus length runs past
            /// the end; for example "abcdef" with 2 and 3 gives "cde".
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object SubstringOf(object text, int startIndex, int length)
            {
                return ((string)text).Substring(startIndex, length);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ConcatStringArray(object values)
            {
                return string.Concat((string[])values);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse()
            {
                return false;
            }

            /// <summary>
            /// These five forwarders pass the four flags through unchanged and in the same order,
            /// so the caller's argument order must match the BigMath method it reaches.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ForwardFlagsToPrimary(bool first, bool second, bool third, bool fourth)
            {
                return BigMath.ComposeHardwareID(first, second, third, fourth);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ForwardFlagsToSecondary(bool first, bool second, bool third, bool fourth)
            {
                return BigMath.ComposeLabel(first, second, third, fourth);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ForwardFlagsToTertiary(bool first, bool second, bool third, bool fourth)
            {
                return BigMath.ComposeDigest(first, second, third, fourth);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ForwardFlagsToQuaternary(bool first, bool second, bool third, bool fourth)
            {
                return BigMath.ComposeChecksum(first, second, third, fourth);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ForwardFlagsToQuinary(bool first, bool second, bool third, bool fourth)
            {
                return BigMath.AssembleEncodedText(first, second, third, fourth);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ReleaseHandles()
            {
                ParserSupport.SupportHelpers.EmptyHook();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ConcatThreeStrings(object first, object second, object third)
            {
                return (string)first + (string)second + (string)third;
            }

            /// <summary>
            /// Convert.ToByte parses decimal text, so "255" gives 255, "256" throws
            /// OverflowException and non-numeric text throws FormatException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static byte ParseByte(object text)
            {
                return Convert.ToByte((string)text);
            }

            /// <summary>
            /// The three-component Color.FromArgb overload sets alpha to 255 and throws
            /// ArgumentException for any component outside 0 to 255.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Color CreateColorFromArgb(int red, int green, int blue)
            {
                return Color.FromArgb(red, green, blue);
            }

            /// <summary>
            /// The x and y values place the icon's top-left corner in the coordinate space of the
            /// Graphics object.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DrawIconAt(object graphics, object icon, int x, int y)
            {
                ((Graphics)graphics).DrawIcon((Icon)icon, x, y);
            }

            /// <summary>
            /// ToUpper uses the current culture, so the same input can map differently on machines
            /// with different culture settings.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ToUpperText(object text)
            {
                return ((string)text).ToUpper();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ReplaceText(object text, object oldValue, object newValue)
            {
                return ((string)text).Replace((string)oldValue, (string)newValue);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object TrimText(object text)
            {
                return ((string)text).Trim();
            }

            /// <summary>
            /// The length counts UTF-16 code units, so a character outside the Basic Multilingual
            /// Plane counts as 2.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int GetStringLength(object text)
            {
                return ((string)text).Length;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ResetState()
            {
                ClearState();
            }

            /// <summary>
            /// The casts make != compare string contents; comparing the raw objects would compare
            /// references instead.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool NotEqualStrings(object first, object second)
            {
                return (string)first != (string)second;
            }

            /// <summary>
            /// ArrayList.Contains calls Equals on each element in turn, so the cost grows linearly
            /// with the list.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ListContains(object list, object item)
            {
                return ((ArrayList)list).Contains(item);
            }

            /// <summary>
            /// Encoding.Unicode is UTF-16 little-endian; passed to EncodeToBytes, "AB" becomes the
            /// four bytes 41 00 42 00, with no byte-order mark.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetUnicodeEncoding()
            {
                return Encoding.Unicode;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CreateProcessorClass()
            {
                return BigMath.CreateProcessorClass();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object EncodeToBytes(object encoding, object text)
            {
                return ((Encoding)encoding).GetBytes((string)text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object LookupEntry(object key)
            {
                return ResourceHost.StringTable.Lookup(key);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CreateList()
            {
                return BigMath.CreateList();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ReadMacAddress()
            {
                return BigMath.AdapterInfoReader.ReadValue();
            }

            /// <summary>
            /// ArrayList.Add returns the zero-based index of the new element, so the first item
            /// added gives 0.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int AddToList(object list, object item)
            {
                return ((ArrayList)list).Add(item);
            }

            /// <summary>
            /// The WMI helpers follow the usual enumerator order: get a collection from here or
            /// ExecuteSearch, take its enumerator, call MoveToNextItem, read GetCurrentItem only
            /// while that returns true, then release the objects with DisposeResource.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetManagementInstances(object managementClass)
            {
                return ((ManagementClass)managementClass).GetInstances();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetCollectionEnumerator(object collection)
            {
                return ((ManagementObjectCollection)collection).GetEnumerator();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetCurrentItem(object enumerator)
            {
                return ((ManagementObjectCollection.ManagementObjectEnumerator)enumerator).Current;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetPropertyValue(object managementObject, object propertyName)
            {
                // The indexer looks the property up by name and can return null when the property
                // holds no value.
                return ((ManagementBaseObject)managementObject)[(string)propertyName];
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool MoveToNextItem(object enumerator)
            {
                return ((ManagementObjectCollection.ManagementObjectEnumerator)enumerator).MoveNext();
            }

            /// <summary>
            /// Collections, enumerators and searchers hold WMI resources; this wrapper lets the
            /// caller release any of them through IDisposable.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DisposeResource(object resource)
            {
                ((IDisposable)resource).Dispose();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CreateMacAddressSearcher()
            {
                return BigMath.CreateMacAddressSearcher();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CreateDiskSerialSearcher()
            {
                return BigMath.CreateDiskSerialSearcher();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CreateBoardSerialSearcher()
            {
                return BigMath.CreateBoardSerialSearcher();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ExecuteSearch(object searcher)
            {
                return ((ManagementObjectSearcher)searcher).Get();
            }

            /// <summary>
            /// As with NotEqualStrings, the casts make == compare contents rather than references.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool EqualStrings(object first, object second)
            {
                return (string)first == (string)second;
            }

            /// <summary>
            /// An index below 0 or at or past the length throws IndexOutOfRangeException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static char GetCharAt(object text, int index)
            {
                return ((string)text)[index];
            }

            /// <summary>
            /// Convert.ToChar(int) maps 65 to 'A' and throws OverflowException for negative values
            /// or values above 65535.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static char ConvertIntToChar(int value)
            {
                return Convert.ToChar(value);
            }
        }

        internal partial class CustomRsaProvider : RSA
        {
            /// <summary>
            /// The default block size is 128 bytes, so KeySize reports 1024 bits.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public CustomRsaProvider()
            {
                PrepareRuntime();
                InitializeBase(this);
                KeySizeBytes = 128;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public CustomRsaProvider(int keySize)
            {
                PrepareRuntime();
                InitializeBase(this);
                // Integer division drops remainders: 2048 gives 256 bytes, while 1020 gives 127
                // bytes, and KeySize then reports 1016.
                KeySizeBytes = keySize / 8;
            }

            /// <summary>
            /// Modulus and Exponent are built every time, while each private part stays null when
            /// absent. After a public-only import, DecryptAndUnpad therefore rejects input at its
            /// PrivateExponent check.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void ImportParameters(RSAParameters parameters)
            {
                Modulus = new BigNumber(parameters.Modulus);
                Exponent = new BigNumber(parameters.Exponent);
                PrimeP = ((parameters.P != null) ? new BigNumber(parameters.P) : null);
                PrimeQ = ((parameters.Q != null) ? new BigNumber(parameters.Q) : null);
                CrtExponentP = ((parameters.DP != null) ? new BigNumber(parameters.DP) : null);
                CrtExponentQ = ((parameters.DQ != null) ? new BigNumber(parameters.DQ) : null);
                CrtCoefficient = ((parameters.InverseQ != null) ? new BigNumber(parameters.InverseQ) : null);
                PrivateExponent = ((parameters.D != null) ? new BigNumber(parameters.D) : null);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override RSAParameters ExportParameters(bool includePrivateParameters)
            {
                RSAParameters result = default(RSAParameters);
                result.Modulus = (byte[])GetBytesOf(Modulus);
                result.Exponent = (byte[])GetBytesOf(Exponent);
                // Private parts are copied only on request, so a public export leaves P, Q, DP,
                // DQ, InverseQ and D unset in the returned structure.
                if (includePrivateParameters)
                {
                    result.P = (byte[])GetBytesOf(PrimeP);
                    result.Q = (byte[])GetBytesOf(PrimeQ);
                    result.DP = (byte[])GetBytesOf(CrtExponentP);
                    result.DQ = (byte[])GetBytesOf(CrtExponentQ);
                    result.InverseQ = (byte[])GetBytesOf(CrtCoefficient);
                    result.D = (byte[])GetBytesOf(PrivateExponent);
                }
                return result;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] PadAndEncrypt(byte[] data)
            {
                // Input must be exactly KeySizeBytes long; with the default size a 127-byte or
                // 129-byte array is rejected before any arithmetic.
                if (data.Length != KeySizeBytes)
                {
                    throw new ArgumentException((string)DecodeString(45392));
                }
                if (AreEqual(Modulus, null))
                {
                    throw new ArgumentException((string)DecodeString(45464));
                }
                BigNumber number = new BigNumber(data);
                // The block, read as a number, must pass IsOutOfRange against the modulus before
                // exponentiation.
                if (IsOutOfRange(number, Modulus))
                {
                    throw new ArgumentException((string)DecodeString(45490));
                }
                // This is raw exponentiation, data to the power Exponent mod Modulus, with no
                // padding bytes added or checked in this method.
                number = (BigNumber)ModPow(number, Exponent, Modulus);
                byte[] bytes = (byte[])GetBytesOf(number);
                // FitToLength gets KeySizeBytes, and VerifySignatureHash reads fixed offsets from
                // the block it returns.
                return FitToLength(bytes, KeySizeBytes);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] DecryptAndUnpad(byte[] data)
            {
                if (data.Length != KeySizeBytes)
                {
                    throw new ArgumentException((string)DecodeString(45392));
                }
                // Decryption uses the plain private exponent; the CRT fields are stored but this
                // path does not read them.
                if (AreEqual(PrivateExponent, null))
                {
                    throw new ArgumentException((string)DecodeString(45536));
                }
                BigNumber number = new BigNumber(data);
                if (IsOutOfRange(number, Modulus))
                {
                    throw new ArgumentException((string)DecodeString(45490));
                }
                number = (BigNumber)ModPow(number, PrivateExponent, Modulus);
                byte[] bytes = (byte[])GetBytesOf(number);
                return FitToLength(bytes, KeySizeBytes);
            }

            /// <summary>
            /// A valid block reads 00, 01, a run of FF bytes, a single 00 separator, then exactly
            /// 34 bytes: an 18-byte prefix matching DigestPrefix followed by a 16-byte hash. Any
            /// other byte in the run, or no separator at all, gives false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool VerifySignatureHash(byte[] hash, byte[] signature)
            {
                if (signature.Length != KeySizeBytes)
                {
                    return false;
                }
                // Raising the signature to the public exponent recovers the block that was signed
                // with the private exponent.
                byte[] block = PadAndEncrypt(signature);
                if (block[0] != 0)
                {
                    return false;
                }
                if (block[1] != 1)
                {
                    return false;
                }
                int length = block.Length;
                int index = 2;
                while (index < length - 1)
                {
                    byte current = block[index];
                    if (current == 0)
                    {
                        index++;
                        // 34 is the 18-byte prefix plus the 16-byte hash. For a 128-byte block the
                        // separator must sit at index 93, which leaves bytes 2 to 92 (91 bytes) as
                        // FF, the prefix at 94 to 111 and the hash at 112 to 127.
                        if (length - index != 34)
                        {
                            return false;
                        }
                        // The byte 13 places after the separator must be 5; it is then set to 0 so
                        // the 18-byte comparison treats that position as zero rather than 5.
                        if (block[index + 13] != 5)
                        {
                            return false;
                        }
                        block[index + 13] = 0;
                        if (!RangesEqual(block, index, (byte[])DigestPrefix, 0, 18))
                        {
                            return false;
                        }
                        // Only the first 16 bytes of hash are compared, so any bytes past that in
                        // a longer hash array are ignored.
                        return RangesEqual(block, index + 18, hash, 0, 16);
                    }
                    if (current != 255)
                    {
                        return false;
                    }
                    index++;
                }
                // The scan reached the last byte without finding the zero separator.
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool VerifySignature(byte[] data, byte[] signature)
            {
                // ComputeDigest's result is passed on as the hash argument, so VerifySignatureHash
                // compares its first 16 bytes.
                byte[] array = (byte[])ComputeDigest(data);
                return VerifySignatureHash(array, signature);
            }

            /// <summary>
            /// The RSA base-class raw operations route to the block methods, so they carry the same
            /// exact-length and key-presence requirements.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override byte[] EncryptValue(byte[] rgb)
            {
                return PadAndEncrypt(rgb);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override byte[] DecryptValue(byte[] rgb)
            {
                return DecryptAndUnpad(rgb);
            }

            public override string KeyExchangeAlgorithm
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return (string)DecodeString(45578);
                }
            }

            public override string SignatureAlgorithm
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return (string)DecodeString(45612);
                }
            }

            public override int KeySize
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return KeySizeBytes * 8;
                }
                // Any assignment throws, so only the constructor sets the block size.
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    throw new ArgumentException();
                }
            }

            /// <summary>
            /// Dropping the references leaves the instance without a key; any later block operation
            /// stops at its null check.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void Dispose(bool disposing)
            {
                PrivateExponent = (CrtCoefficient = (CrtExponentQ = (CrtExponentP = (PrimeQ = (PrimeP = (Exponent = (Modulus = null)))))));
            }

            /// <summary>
            /// This 18-byte table is compared against the block directly after the zero separator.
            /// </summary>
            private static object DigestPrefix = new byte[] { 0x30, 0x20, 0x30, 0x0C, 0x06, 0x08, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x02, 0x00, 0x05, 0x00, 0x04, 0x10 };

            /// <summary>
            /// This is the byte length every input block must have and the length passed to
            /// FitToLength for each result.
            /// </summary>
            private int KeySizeBytes;

            /// <summary>
            /// Key parts are typed as object; in this code they are assigned only BigNumber values
            /// or null, and the arithmetic helpers receive them as they are.
            /// </summary>
            private object Modulus;

            private object Exponent;

            private object PrimeP;

            private object PrimeQ;

            private object CrtExponentP;

            private object CrtExponentQ;

            /// <summary>
            /// This holds the value imported from and exported to RSAParameters.InverseQ.
            /// </summary>
            private object CrtCoefficient;

            private object PrivateExponent;
        }
    }
}
