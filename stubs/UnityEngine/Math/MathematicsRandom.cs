// Stand-in for Unity.Mathematics.Random (Unity's Mathematics package is not available here).
using System;

namespace Unity.Mathematics
{
    /// <summary>
    /// A small value-type generator (xorshift32 over a uint state), as in Unity's Mathematics
    /// package: the same non-zero seed gives the same sequence. The seed must not be 0, and a
    /// default-constructed Random must get InitState before use; both mistakes throw here.
    /// </summary>
    [Serializable]
    public struct Random
    {
        public uint state;

        public Random(uint seed = 0x6E624EB7u)
        {
            state = seed;
            CheckInitState();
            NextState();
        }

        /// <summary>Restarts the sequence from seed (which must be non-zero).</summary>
        public void InitState(uint seed = 0x6E624EB7u)
        {
            state = seed;
            CheckInitState();
            NextState();
        }

        /// <summary>A uniformly distributed int (any value).</summary>
        public int NextInt()
        {
            return (int)NextState() ^ int.MinValue;
        }

        /// <summary>An int in [0, max); max must not be negative.</summary>
        public int NextInt(int max)
        {
            CheckNonNegative(max, nameof(max));
            return (int)(((ulong)NextState() * (ulong)max) >> 32);
        }

        /// <summary>An int in [min, max); max must not be less than min. Gives min when they are equal.</summary>
        public int NextInt(int min, int max)
        {
            if (max < min)
            {
                throw new ArgumentException("min must be less than or equal to max");
            }
            uint range = (uint)(max - min);
            return (int)(((ulong)NextState() * range) >> 32) + min;
        }

        /// <summary>A uniformly distributed uint, never uint.MaxValue.</summary>
        public uint NextUInt()
        {
            return NextState() - 1u;
        }

        /// <summary>A uint in [0, max).</summary>
        public uint NextUInt(uint max)
        {
            return (uint)(((ulong)NextState() * max) >> 32);
        }

        /// <summary>A uint in [min, max); max must not be less than min.</summary>
        public uint NextUInt(uint min, uint max)
        {
            if (max < min)
            {
                throw new ArgumentException("min must be less than or equal to max");
            }
            uint range = max - min;
            return (uint)(((ulong)NextState() * range) >> 32) + min;
        }

        /// <summary>A float in [0, 1).</summary>
        public float NextFloat()
        {
            return BitConverter.UInt32BitsToSingle(0x3f800000u | (NextState() >> 9)) - 1f;
        }

        /// <summary>A float in [0, max).</summary>
        public float NextFloat(float max)
        {
            return NextFloat() * max;
        }

        /// <summary>A float in [min, max).</summary>
        public float NextFloat(float min, float max)
        {
            return NextFloat() * (max - min) + min;
        }

        /// <summary>A double in [0, 1).</summary>
        public double NextDouble()
        {
            ulong bits = ((ulong)NextState() << 20) ^ NextState();
            return BitConverter.UInt64BitsToDouble(0x3ff0000000000000UL | bits) - 1.0;
        }

        /// <summary>A double in [min, max).</summary>
        public double NextDouble(double min, double max)
        {
            return NextDouble() * (max - min) + min;
        }

        /// <summary>Returns the current state, then advances it by one xorshift step.</summary>
        uint NextState()
        {
            CheckState();
            uint result = state;
            state ^= state << 13;
            state ^= state >> 17;
            state ^= state << 5;
            return result;
        }

        void CheckInitState()
        {
            if (state == 0)
            {
                throw new ArgumentException("Seed must be non-zero");
            }
        }

        void CheckState()
        {
            if (state == 0)
            {
                throw new InvalidOperationException("Invalid state 0. Random object has not been properly initialized");
            }
        }

        static void CheckNonNegative(int value, string name)
        {
            if (value < 0)
            {
                throw new ArgumentException(name + " must be positive.");
            }
        }
    }
}
