using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace App.Core
{
    internal sealed partial class BigMath
    {
        // Kind of an INI line: Key and KeyValue, Empty and Comment are one kind each.
        internal enum EntryKind
        {
            Section,
            Key,
            Empty,
            KeyValue = Key,
            Comment = Empty
        }

        internal enum ParseMode
        {
            Standard,
            ColonSeparated,
            Trimmed
        }

        internal enum WriterState
        {
            Start = 0,
            Preamble,
            Section,
            Closed
        }

        internal enum Sign
        {
            Negative = -1,
            Zero,
            Positive
        }

        // One INI item: a key with its value and comment, or a comment line.
        internal sealed class IniItem
        {
            private string name;
            private string value;
            private EntryKind kind;
            private string comment;

            public IniItem(string name, string value, EntryKind kind, string comment)
            {
                this.name = name;
                this.value = value;
                this.kind = kind;
                this.comment = comment;
            }

            public string Name
            {
                get { return name; }
            }

            public EntryKind GetKind()
            {
                return kind;
            }

            public string GetValue()
            {
                return value;
            }

            public string GetComment()
            {
                return comment;
            }

            public void SetValue(string text)
            {
                value = text;
            }

            public void SetComment(string text)
            {
                comment = text;
            }
        }

        // Non-negative big integer: little-endian 32-bit digits, Length of them in use.
        internal sealed class BigNumber
        {
            public uint Length;
            public uint[] Digits;

            public BigNumber(Sign sign, uint length)
            {
                Digits = new uint[length];
                Length = length;
            }

            public BigNumber(byte[] data) : this(new System.Numerics.BigInteger(data, true, true))
            {
            }

            internal BigNumber(System.Numerics.BigInteger value)
            {
                byte[] bytes = value.ToByteArray(true, false);
                Digits = new uint[Math.Max(1, (bytes.Length + 3) / 4)];
                for (int i = 0; i < bytes.Length; i++)
                    Digits[i / 4] |= (uint)bytes[i] << (8 * (i % 4));
                Length = (uint)Digits.Length;
                Normalize();
            }

            internal System.Numerics.BigInteger Value
            {
                get
                {
                    byte[] bytes = new byte[Length * 4];
                    for (int i = 0; i < bytes.Length; i++)
                        bytes[i] = (byte)(Digits[i / 4] >> (8 * (i % 4)));
                    return new System.Numerics.BigInteger(bytes, true, false);
                }
            }

            // Drops the leading zero digits.
            public void Normalize()
            {
                while (Length > 1 && Digits[Length - 1] == 0)
                    Length--;
            }

            public byte[] GetBytes()
            {
                return Value.ToByteArray(true, true);
            }

            public static implicit operator BigNumber(int value)
            {
                return new BigNumber(checked((uint)value));
            }

            public static implicit operator BigNumber(uint value)
            {
                return new BigNumber((System.Numerics.BigInteger)value);
            }

            public static BigNumber operator +(BigNumber a, BigNumber b)
            {
                return new BigNumber(a.Value + b.Value);
            }

            public static BigNumber operator *(BigNumber a, BigNumber b)
            {
                return new BigNumber(a.Value * b.Value);
            }

            public static BigNumber operator %(BigNumber a, BigNumber b)
            {
                return new BigNumber(a.Value % b.Value);
            }

            public static uint operator %(BigNumber a, uint b)
            {
                return (uint)(a.Value % b);
            }

            public static BigNumber operator <<(BigNumber a, int shift)
            {
                return new BigNumber(a.Value << shift);
            }

            public static BigNumber operator >>(BigNumber a, int shift)
            {
                return new BigNumber(a.Value >> shift);
            }

            public static bool operator ==(BigNumber a, uint b)
            {
                return a.Value == b;
            }

            public static bool operator !=(BigNumber a, uint b)
            {
                return a.Value != b;
            }

            public static BigNumber ModPow(BigNumber value, BigNumber exponent, BigNumber modulus)
            {
                return new BigNumber(System.Numerics.BigInteger.ModPow(value.Value, exponent.Value, modulus.Value));
            }

            public static BigNumber[] Divide(BigNumber a, BigNumber b)
            {
                System.Numerics.BigInteger remainder;
                System.Numerics.BigInteger quotient = System.Numerics.BigInteger.DivRem(a.Value, b.Value, out remainder);
                return new BigNumber[] { new BigNumber(quotient), new BigNumber(remainder) };
            }
        }

        // Arithmetic modulo a fixed modulus.
        internal sealed class Reducer
        {
            private BigNumber modulus;

            public Reducer(BigNumber modulus)
            {
                this.modulus = modulus;
            }

            // (a - b) mod m, never negative.
            public BigNumber Difference(BigNumber a, BigNumber b)
            {
                System.Numerics.BigInteger m = modulus.Value;
                return new BigNumber(((a.Value - b.Value) % m + m) % m);
            }
        }

        private sealed partial class BigMathOps
        {
            internal static BigNumber[] DivideWithRemainder(object e, object o)
            {
                return BigNumber.Divide((BigNumber)e, (BigNumber)o);
            }

            internal static Sign Compare(object e, object o)
            {
                return (Sign)((BigNumber)e).Value.CompareTo(((BigNumber)o).Value);
            }

            internal static BigNumber AddNumber(object e, uint o)
            {
                return (BigNumber)e + o;
            }
        }

        // IP_ADAPTER_INFO of iphlpapi.
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct AdapterInfo
        {
            public IntPtr Next;
            public int ComboIndex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string AdapterName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
            public string Description;
            public uint AddressLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Address;
            public int Index;
            public uint Type;
            public uint DhcpEnabled;
            public IntPtr CurrentIpAddress;
            public IpAddressString IpAddressList;
            public IpAddressString GatewayList;
            public IpAddressString DhcpServer;
            public bool HaveWins;
            public IpAddressString PrimaryWinsServer;
            public IpAddressString SecondaryWinsServer;
            public long LeaseObtained;
            public long LeaseExpires;
        }

        // IP_ADDR_STRING of iphlpapi.
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        internal struct IpAddressString
        {
            public IntPtr Next;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string IpAddress;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string IpMask;
            public int Context;
        }

        internal enum QueryFlags
        {
            StorageDeviceProperty = 0
        }

        internal enum ReadFlags
        {
            PropertyStandardQuery = 0
        }

        // STORAGE_PROPERTY_QUERY of IOCTL_STORAGE_QUERY_PROPERTY.
        [StructLayout(LayoutKind.Sequential)]
        internal struct StorageQuery
        {
            public QueryFlags PropertyId;
            public ReadFlags QueryType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] AdditionalParameters;
        }

        // STORAGE_DEVICE_DESCRIPTOR of IOCTL_STORAGE_QUERY_PROPERTY.
        [StructLayout(LayoutKind.Sequential)]
        internal struct DeviceDescriptor
        {
            public uint Version;
            public uint Size;
            public byte DeviceType;
            public byte DeviceTypeModifier;
            [MarshalAs(UnmanagedType.U1)]
            public bool RemovableMedia;
            [MarshalAs(UnmanagedType.U1)]
            public bool CommandQueueing;
            public uint VendorIdOffset;
            public uint ProductIdOffset;
            public uint ProductRevisionOffset;
            public uint SerialNumberOffset;
            public uint BusType;
            public uint RawPropertiesLength;
        }
    }
}
