/*
 * Holds three public fields that the parameterless constructor fills with random values, and gives
 * the type value equality: two instances are equal when all three fields match, and the hash code
 * mixes the same three fields so equal instances hash alike.
 */
using System;

namespace RalneDor.BelrenexTrc
{
    public class Foo : IEquatable<Foo>
    {
        public int A;
        public float B;
        public bool C;

        public Foo()
        {
            // A comes from Next(), so it is never negative; B comes from NextDouble() and lies in
            // [0, 1); C is true when another Next() draw is even.
            var r = new Random();
            A = r.Next();
            B = (float)r.NextDouble();
            C = r.Next() % 2 == 0;
        }

        public override string ToString()
        {
            return String.Format("{0} {1} {2}", A, B, C);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact type match, so an instance of a derived type never equals a Foo, which keeps
            // equality symmetric.
            if (obj.GetType() != typeof(Foo))
            {
                return false;
            }

            return Equals((Foo)obj);
        }

        public bool Equals(Foo other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return (other.A == A) && (other.B == B) && other.C.Equals(C);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = A;
                result = (result * 397) ^ B.GetHashCode();
                result = (result * 397) ^ C.GetHashCode();
                return result;
            }
        }

        public static bool operator ==(Foo left, Foo right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Foo left, Foo right)
        {
            return !Equals(left, right);
        }
    }
}
