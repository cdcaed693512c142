// Stand-in for F#'s exact rational number BigRat, which the expression library was written against
// and no served package holds: a fraction of two BigIntegers kept in lowest terms, with a positive
// denominator, and the comparison, equality, hash and arithmetic that the library uses.
using System;
using System.Numerics;

namespace Microsoft.FSharp.Math
{
    [Serializable]
    public sealed class BigRat : IComparable
    {
        public BigInteger Numerator { get; }
        public BigInteger Denominator { get; }

        /// <summary>
        /// A zero denominator throws DivideByZeroException, as dividing by zero does.
        /// </summary>
        public BigRat(BigInteger numerator, BigInteger denominator)
        {
            if (denominator.IsZero) throw new DivideByZeroException();
            BigInteger gcd = BigInteger.GreatestCommonDivisor(numerator, denominator);
            if (denominator.Sign < 0) gcd = -gcd;
            Numerator = numerator / gcd;
            Denominator = denominator / gcd;
        }

        public static BigRat operator +(BigRat a, BigRat b) { return new BigRat(a.Numerator * b.Denominator + b.Numerator * a.Denominator, a.Denominator * b.Denominator); }
        public static BigRat operator *(BigRat a, BigRat b) { return new BigRat(a.Numerator * b.Numerator, a.Denominator * b.Denominator); }
        public static BigRat operator /(BigRat a, BigRat b) { return new BigRat(a.Numerator * b.Denominator, a.Denominator * b.Numerator); }
        public static explicit operator double(BigRat r) { return (double)r.Numerator / (double)r.Denominator; }

        public int CompareTo(object obj)
        {
            BigRat other = (BigRat)obj;
            return (Numerator * other.Denominator).CompareTo(other.Numerator * Denominator);
        }
        public override bool Equals(object obj)
        {
            BigRat other = obj as BigRat;
            return other != null && Numerator == other.Numerator && Denominator == other.Denominator;
        }
        public override int GetHashCode() { return Numerator.GetHashCode() * 31 + Denominator.GetHashCode(); }
        public override string ToString() { return Numerator + "/" + Denominator; }
    }
}
