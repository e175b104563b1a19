// Stand-in for Unity.Mathematics.quaternion (Unity's Mathematics package is not available here).
using System;
using System.Globalization;

// The package's own type name is lower-case.
#pragma warning disable CS8981

namespace Unity.Mathematics
{
    /// <summary>
    /// The Mathematics package's quaternion, reduced to what the game uses: identity and the
    /// implicit conversions to and from UnityEngine.Quaternion. The package keeps the four
    /// components in a float4 named value; here they are plain fields.
    /// </summary>
    [Serializable]
    public struct quaternion : IEquatable<quaternion>
    {
        public static readonly quaternion identity = new quaternion(0f, 0f, 0f, 1f);

        public float x;
        public float y;
        public float z;
        public float w;

        public quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static implicit operator UnityEngine.Quaternion(quaternion q)
        {
            return new UnityEngine.Quaternion(q.x, q.y, q.z, q.w);
        }

        public static implicit operator quaternion(UnityEngine.Quaternion q)
        {
            return new quaternion(q.x, q.y, q.z, q.w);
        }

        public bool Equals(quaternion other)
        {
            return x == other.x && y == other.y && z == other.z && w == other.w;
        }

        public override bool Equals(object other)
        {
            return other is quaternion q && Equals(q);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z, w);
        }

        public override string ToString()
        {
            CultureInfo culture = CultureInfo.InvariantCulture;
            return "quaternion(" + x.ToString(culture) + "f, " + y.ToString(culture) + "f, " + z.ToString(culture) + "f, " + w.ToString(culture) + "f)";
        }
    }
}
