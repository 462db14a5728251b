/*
 * Provides arithmetic for BigNumber values: multiplying by one 32-bit word, a greatest common
 * divisor, and modular inverses for one-word and multi-word moduli. The arithmetic methods work
 * through a set of object-typed wrappers rather than calling BigNumber operators directly.
 * ModularInverse hands one-word moduli to GcdUInt and otherwise runs extended Euclid, using
 * CreateDigitArray for each division and a Reducer for the cofactor updates. A separate nested
 * reader calls the Windows GetAdaptersInfo API and turns the first adapter's hardware address into
 * a string.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace App.Core
{
    internal sealed partial class BigMath
    {
        private sealed partial class BigMathOps
        {
            /// <summary>
            /// Multiplies a BigNumber by one 32-bit word using schoolbook carry propagation. The
            /// result gets one extra digit for the final carry, and Normalize then trims it if
            /// unused. The do-while assumes Length is at least one. Example: digits [0xFFFFFFFF]
            /// times 2 gives a carry of 0x1FFFFFFFE, which stores 0xFFFFFFFE and then 1 in the
            /// extra digit.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static BigNumber MultiplyAdd(object e, uint o)
            {
                BigNumber source = (BigNumber)e;
                BigNumber result = new BigNumber(Sign.Positive, source.Length + 1u);
                uint i = 0u;
                ulong carry = 0uL;
                do
                {
                    // This cannot overflow ulong, because (2^32-1)^2 plus a carry of at most
                    // 2^32-1 equals (2^32-1)*2^32, which is below 2^64.
                    carry += (ulong)source.Digits[i] * o;
                    result.Digits[i] = (uint)carry;
                    carry >>= 32;
                }
                while (++i < source.Length);
                result.Digits[i] = (uint)carry;
                Normalize(result);
                return result;
            }

            /// <summary>
            /// Runs Euclid's algorithm on whole BigNumbers until the divisor fits in one digit,
            /// then finishes with binary GCD on 32-bit words. If x ends at zero, g is the answer:
            /// either the last nonzero divisor, or y when the loop never ran.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static BigNumber Gcd(object e, object o)
            {
                BigNumber x = (BigNumber)e;
                BigNumber y = (BigNumber)o;
                BigNumber g = y;
                while (x.Length > 1u)
                {
                    g = x;
                    x = (BigNumber)ModulusObjects(y, x);
                    y = g;
                }
                if (EqualsUInt(x, 0u))
                {
                    return g;
                }
                // Reducing y modulo the remaining single digit brings both operands into uint
                // range without changing their GCD.
                uint yy = x.Digits[0];
                uint xx = ModulusUInt(y, yy);
                int shift = 0;
                // Shared factors of two are stripped and counted, then shifted back onto the
                // result. Example: 12 and 18 become 6 and 9 with shift 1. The odd loop then ends
                // at 3, and 3 << 1 gives 6.
                while (((xx | yy) & 1u) == 0u)
                {
                    xx >>= 1;
                    yy >>= 1;
                    shift++;
                }
                while (xx != 0u)
                {
                    while ((xx & 1u) == 0u)
                    {
                        xx >>= 1;
                    }
                    while ((yy & 1u) == 0u)
                    {
                        yy >>= 1;
                    }
                    if (xx >= yy)
                    {
                        // Both values are odd here, so their difference is even, and halving it
                        // keeps the GCD unchanged.
                        xx = xx - yy >> 1;
                    }
                    else
                    {
                        yy = yy - xx >> 1;
                    }
                }
                return (BigNumber)ToBigNumber(yy << shift);
            }

            /// <summary>
            /// Computes the multiplicative inverse of e modulo o with a compact extended Euclid
            /// that keeps only two cofactors. It returns 0 when the remainder reaches 0 before 1,
            /// which means e and o share a factor. Example: e = 3 and o = 7 give b = 3, then p0 = 2
            /// and a = 1, so it returns 7 - 2 = 5, and 3 * 5 = 15 is 1 mod 7.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static uint GcdUInt(object e, uint o)
            {
                uint a = o;
                uint b = ModulusUInt(e, o);
                uint p0 = 0u;
                uint p1 = 1u;
                while (b != 0u)
                {
                    if (b == 1u)
                    {
                        return p1;
                    }
                    p0 += a / b * p1;
                    a %= b;
                    if (a == 0u)
                    {
                        break;
                    }
                    if (a == 1u)
                    {
                        // The cofactors alternate in sign, so the value tracked in p0 stands for a
                        // negative coefficient and is turned positive by subtracting it from o.
                        return o - p0;
                    }
                    p1 += b / a * p0;
                    b %= a;
                }
                return 0u;
            }

            /// <summary>
            /// Computes the inverse of e modulo o with extended Euclid over BigNumbers. It throws
            /// ArithmeticException when the GCD is not 1.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static BigNumber ModularInverse(object e, object o)
            {
                BigNumber modulus = (BigNumber)o;
                // One-digit moduli go to the word-sized routine, which returns 0 rather than
                // throwing when there is no inverse.
                if (modulus.Length == 1u)
                {
                    return (BigNumber)ToBigNumber(GcdUIntBoxed(e, modulus.Digits[0]));
                }
                BigNumber[] p = new BigNumber[2];
                p[0] = (BigNumber)IntToBigNumber(0);
                p[1] = (BigNumber)IntToBigNumber(1);
                BigNumber[] q = new BigNumber[2];
                BigNumber[] r = new BigNumber[2];
                r[0] = (BigNumber)IntToBigNumber(0);
                r[1] = (BigNumber)IntToBigNumber(0);
                int step = 0;
                BigNumber a = modulus;
                BigNumber b = (BigNumber)e;
                Reducer reducer = new Reducer(modulus);
                while (NotEqualsUInt(b, 0u))
                {
                    // Cofactor updates lag the divisions by two steps, so the first two passes
                    // only record quotients. Each later pass combines p[0] with p[1] times the
                    // quotient from two steps back, using the reducer's Difference.
                    if (step > 1)
                    {
                        BigNumber next = (BigNumber)ReduceModular(reducer, p[0], MultiplyObjects(p[1], q[0]));
                        p[0] = p[1];
                        p[1] = next;
                    }
                    // Element 0 of the returned pair is kept as the quotient, and element 1 as the
                    // remainder, which becomes the next divisor.
                    BigNumber[] division = (BigNumber[])CreateDigitArray(a, b);
                    q[0] = q[1];
                    q[1] = division[0];
                    r[0] = r[1];
                    r[1] = division[1];
                    a = b;
                    b = division[1];
                    step++;
                }
                // r[0] holds the last nonzero remainder, which is the GCD of e and the modulus;
                // any value but 1 means no inverse exists.
                if (NotEqualsUInt(r[0], 1u))
                {
                    throw new ArithmeticException((string)GetErrorMessage(45860));
                }
                // One more cofactor step is needed because the loop exits before applying the
                // update for its final quotient.
                return (BigNumber)ReduceModular(reducer, p[0], MultiplyObjects(p[1], q[0]));
            }

            /// <summary>
            /// The wrappers below take and return object and cast to BigNumber or Reducer, so an
            /// argument of another type throws InvalidCastException at the cast.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void Normalize(object e) { ((BigNumber)e).Normalize(); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ToBigNumber(uint e) { return (BigNumber)e; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Sign CompareSign(object e, object o) { return Compare(e, o); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object IntToBigNumber(int e) { return (BigNumber)e; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object AddUInt(object e, uint o) { return AddNumber(e, o); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ShiftLeftBoxed(object e, int o) { return (BigNumber)e << o; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ShiftRightBoxed(object e, int o) { return (BigNumber)e >> o; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ModulusObjects(object e, object o) { return (BigNumber)e % (BigNumber)o; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool EqualsUInt(object e, uint o) { return (BigNumber)e == o; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static uint ModulusUInt(object e, uint o) { return (BigNumber)e % o; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static uint GcdUIntBoxed(object e, uint o) { return GcdUInt(e, o); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object MultiplyObjects(object e, object o) { return (BigNumber)e * (BigNumber)o; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ReduceModular(object e, object o, object s) { return ((Reducer)e).Difference((BigNumber)o, (BigNumber)s); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CreateDigitArray(object e, object o) { return DivideWithRemainder(e, o); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool NotEqualsUInt(object e, uint o) { return (BigNumber)e != o; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetErrorMessage(int e) { return global::ResourceHost.StringTable.GetString(e); }
        }

        internal partial class AdapterInfoReader
        {
            [DllImport("iphlpapi.dll", CharSet = CharSet.Ansi, EntryPoint = "GetAdaptersInfo")]
            public static extern int GetAdaptersInfo(IntPtr p0, ref int p1);

            /// <summary>
            /// Returns the hardware address of the first adapter that GetAdaptersInfo reports,
            /// formatting each byte with a resource format string and concatenating the results. On
            /// an API failure or any exception it returns whatever text was built so far, usually
            /// empty.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static string GetMacAddress()
            {
                string text = string.Empty;
                try
                {
                    // The first call is sized for a single structure; when more space is needed,
                    // the API writes the required size back into size.
                    int size = GetStructSize(typeof(AdapterInfo));
                    IntPtr buffer = AllocateMemory(new IntPtr(size));
                    int result = GetAdaptersInfo(buffer, ref size);
                    // 111 is the Win32 buffer-overflow result, so the buffer is grown to the
                    // reported size and the call is retried once.
                    if (result == 111)
                    {
                        buffer = ReallocateMemory(buffer, new IntPtr(size));
                        result = GetAdaptersInfo(buffer, ref size);
                    }
                    if (result != 0)
                    {
                        FreeMemory(buffer);
                    }
                    else
                    {
                        // Only the structure at the start of the buffer is read, so any later
                        // adapters in the list are ignored.
                        AdapterInfo adapterInfo = (AdapterInfo)ReadStructure(buffer, typeof(AdapterInfo));
                        for (int i = 0; i < adapterInfo.AddressLength; i++)
                        {
                            text = (string)ConcatStrings(text, adapterInfo.Address[i].ToString((string)GetResourceString(44524)));
                        }
                        FreeMemory(buffer);
                    }
                }
                catch
                {
                }
                return text;
            }
        }
    }
}
