using System;
using System.Numerics;

namespace JaldeNia.Math
{
    /// <summary>
    /// Only has static members, but can still be instantiated because it has no private
    /// constructor.
    /// </summary>
    public sealed class MathHelpers
    {
        /// <summary>
        /// Built once when the type is first used and shared, read-only, by all calls.
        /// </summary>
        static int[] _powersOfTwo = InitializePowersOfTwo();

        /// <summary>
        /// Has 31 entries, for powers 0 to 30; 2^31 would not fit in a positive int.
        /// </summary>
        static int[] InitializePowersOfTwo()
        {
            // Returns a new array each time, though it is only called once to fill the static
            // field.
            return new[]
                                  {
                                    1, 2, 4, 8, 16, 32, 64, 128, 256, 512, 1024, 2048, 4096, 8192, 16384, 32768,
                                    65536, 131072, 262144, 524288, 1048576, 2097152, 4194304, 8388608, 16777216,
                                    33554432, 67108864, 134217728, 268435456, 536870912, 1073741824
                                  };
        }

        /// <summary>
        /// Returns 2 raised to a given power.
        /// Error for power >= 31 because the result will be in the negative range.
        /// </summary>
        /// <param name="power">Any value between 0 and 30 inclusive</param>
        /// <returns></returns>
        public static int PowerOfTwo(int power)
        {
            // Powers 0 to 30 only, matching the table's length of 31.
            if (power >= 31 || power < 0) throw new ArgumentOutOfRangeException("power");

            // A table lookup in place of a shift; the result equals 1 << power within this range.
            return _powersOfTwo[power];
        }

        /// <summary>
        /// Compares two System.Single values, treating them as equal when they differ
        /// by no more than float.Epsilon.
        ///  
        /// Epsilons here at defined here: http://msdn.microsoft.com/en-us/library/system.double.epsilon.aspx
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static bool FloatEqual(float value1, float value2)
        {
            // float.Epsilon is the smallest positive float, so only values exactly equal or one
            // tiny step apart compare equal.
            return System.Math.Abs(value1 - value2) <= float.Epsilon;
        }
    }
}
