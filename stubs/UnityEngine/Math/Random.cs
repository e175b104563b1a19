// Stand-in for UnityEngine.Random (Unity's engine is not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's global random generator: one shared xorshift128 sequence, seeded from the clock
    /// at start-up and re-seedable with InitState or by restoring a saved state. The sequence is
    /// reproducible for a given seed, but it is not the same sequence real Unity gives.
    /// Range(float, float) includes both ends; Range(int, int) excludes the max.
    /// </summary>
    public static class Random
    {
        /// <summary>A snapshot of the generator, to save and restore with Random.state.</summary>
        [Serializable]
        public struct State
        {
            internal uint s0;
            internal uint s1;
            internal uint s2;
            internal uint s3;
        }

        static State current = MakeState(Environment.TickCount ^ Guid.NewGuid().GetHashCode());

        public static State state
        {
            get { return current; }
            set { current = value; }
        }

        /// <summary>Restarts the sequence from seed; the same seed always gives the same sequence.</summary>
        public static void InitState(int seed)
        {
            current = MakeState(seed);
        }

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value
        {
            get { return (NextUInt() >> 9) / 8388607f; }
        }

        /// <summary>A float in [minInclusive, maxInclusive].</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = value;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }

        /// <summary>
        /// An int in [minInclusive, maxExclusive); minInclusive when the two are equal. When
        /// minInclusive is larger, an int in (maxExclusive, minInclusive].
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            uint draw = NextUInt();
            if (minInclusive < maxExclusive)
            {
                long span = (long)maxExclusive - minInclusive;
                return (int)(minInclusive + draw % span);
            }
            long reverseSpan = (long)minInclusive - maxExclusive;
            return (int)(minInclusive - draw % reverseSpan);
        }

        /// <summary>A point uniformly distributed in the disc of radius 1.</summary>
        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = value * 2.0 * Math.PI;
                double radius = Math.Sqrt(value);
                return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
            }
        }

        /// <summary>A point uniformly distributed on the sphere of radius 1.</summary>
        public static Vector3 onUnitSphere
        {
            get
            {
                double z = value * 2.0 - 1.0;
                double angle = value * 2.0 * Math.PI;
                double ring = Math.Sqrt(Math.Max(0.0, 1.0 - z * z));
                return new Vector3((float)(ring * Math.Cos(angle)), (float)(ring * Math.Sin(angle)), (float)z);
            }
        }

        /// <summary>A point uniformly distributed in the ball of radius 1.</summary>
        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 direction = onUnitSphere;
                return direction * (float)Math.Cbrt(value);
            }
        }

        /// <summary>A uniformly distributed random rotation.</summary>
        public static Quaternion rotation
        {
            get
            {
                double u1 = value;
                double u2 = value * 2.0 * Math.PI;
                double u3 = value * 2.0 * Math.PI;
                double a = Math.Sqrt(1.0 - u1);
                double b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }

        /// <summary>Same as rotation.</summary>
        public static Quaternion rotationUniform
        {
            get { return rotation; }
        }

        static State MakeState(int seed)
        {
            // Spreads the seed over the four words. s0 and s1 are never both zero, so the state
            // is never all zero (which xorshift could not leave).
            State result = new State();
            result.s0 = (uint)seed;
            result.s1 = result.s0 * 1812433253u + 1u;
            result.s2 = result.s1 * 1812433253u + 1u;
            result.s3 = result.s2 * 1812433253u + 1u;
            return result;
        }

        static uint NextUInt()
        {
            uint t = current.s0 ^ (current.s0 << 11);
            current.s0 = current.s1;
            current.s1 = current.s2;
            current.s2 = current.s3;
            current.s3 = current.s3 ^ (current.s3 >> 19) ^ t ^ (t >> 8);
            return current.s3;
        }
    }
}
