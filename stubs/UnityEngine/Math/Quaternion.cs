// Stand-in for UnityEngine.Quaternion (Unity's engine is not available here).
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// A rotation as a quaternion (x, y, z, w), in Unity's conventions: Euler angles are in
    /// degrees and applied Z first, then X, then Y (about the world axes); a positive angle about
    /// an axis turns clockwise when looking along the axis (AngleAxis(90, up) turns forward into
    /// right).
    ///
    /// == is true when the dot product of the two is above 1 - 1e-6, so q and -q (the same
    /// rotation) are not ==, and the all-zero quaternion is == to nothing, not even itself.
    /// Equals compares the four components exactly.
    /// </summary>
    [Serializable]
    public struct Quaternion : IEquatable<Quaternion>, IFormattable
    {
        public const float kEpsilon = 0.000001f;

        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return x;
                    case 1:
                        return y;
                    case 2:
                        return z;
                    case 3:
                        return w;
                    default:
                        throw new IndexOutOfRangeException("Invalid Quaternion index!");
                }
            }
            set
            {
                switch (index)
                {
                    case 0:
                        x = value;
                        break;
                    case 1:
                        y = value;
                        break;
                    case 2:
                        z = value;
                        break;
                    case 3:
                        w = value;
                        break;
                    default:
                        throw new IndexOutOfRangeException("Invalid Quaternion index!");
                }
            }
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        /// <summary>
        /// The rotation as Euler angles in degrees, each in [0, 360) except that an angle within
        /// about 0.0057 degrees below 0 is given as that small negative number rather than as
        /// almost 360. Setting it is the same as assigning Euler(value).
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return ToEulerDegrees(this); }
            set { this = Euler(value); }
        }

        /// <summary>This quaternion scaled to length 1, or identity when its length is (nearly) zero.</summary>
        public Quaternion normalized
        {
            get { return Normalize(this); }
        }

        public void Set(float newX, float newY, float newZ, float newW)
        {
            x = newX;
            y = newY;
            z = newZ;
            w = newW;
        }

        public void Normalize()
        {
            this = Normalize(this);
        }

        public static Quaternion Normalize(Quaternion q)
        {
            double length = Math.Sqrt((double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w);
            if (length < Mathf.Epsilon)
            {
                return identity;
            }
            return new Quaternion((float)(q.x / length), (float)(q.y / length), (float)(q.z / length), (float)(q.w / length));
        }

        public static float Dot(Quaternion a, Quaternion b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }

        /// <summary>Rotation by z degrees about Z, then x degrees about X, then y degrees about Y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            double halfX = x * (Math.PI / 360.0);
            double halfY = y * (Math.PI / 360.0);
            double halfZ = z * (Math.PI / 360.0);
            double sx = Math.Sin(halfX);
            double cx = Math.Cos(halfX);
            double sy = Math.Sin(halfY);
            double cy = Math.Cos(halfY);
            double sz = Math.Sin(halfZ);
            double cz = Math.Cos(halfZ);

            // The product qY * qX * qZ, written out.
            return new Quaternion(
                (float)(cy * sx * cz + sy * cx * sz),
                (float)(sy * cx * cz - cy * sx * sz),
                (float)(cy * cx * sz - sy * sx * cz),
                (float)(cy * cx * cz + sy * sx * sz));
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        /// <summary>Rotation of angle degrees about axis; identity when axis is (nearly) zero.</summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double length = Math.Sqrt((double)axis.x * axis.x + (double)axis.y * axis.y + (double)axis.z * axis.z);
            if (length < Vector3.kEpsilon)
            {
                return identity;
            }
            double half = angle * (Math.PI / 360.0);
            double s = Math.Sin(half) / length;
            return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
        }

        /// <summary>
        /// Rotation that turns Vector3.forward into forward and keeps the rotated Vector3.up as
        /// close to upwards as possible. Identity when forward is zero; when forward is parallel
        /// to upwards (or upwards is zero), the shortest rotation from Vector3.forward to forward.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 zAxis = forward.normalized;
            if (zAxis.sqrMagnitude < 0.5f)
            {
                return identity;
            }
            Vector3 xAxis = Vector3.Cross(upwards, zAxis);
            float xLength = xAxis.magnitude;
            if (xLength < Vector3.kEpsilon)
            {
                return FromToRotation(Vector3.forward, zAxis);
            }
            xAxis /= xLength;
            Vector3 yAxis = Vector3.Cross(zAxis, xAxis);
            return FromAxes(xAxis, yAxis, zAxis);
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            return LookRotation(forward, Vector3.up);
        }

        /// <summary>Shortest rotation turning the direction fromDirection into toDirection.</summary>
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            Vector3 from = fromDirection.normalized;
            Vector3 to = toDirection.normalized;
            if (from.sqrMagnitude < 0.5f || to.sqrMagnitude < 0.5f)
            {
                return identity;
            }
            double cosine = Vector3.Dot(from, to);
            if (cosine > 1.0 - kEpsilon)
            {
                return identity;
            }
            if (cosine < -1.0 + kEpsilon)
            {
                // Opposite directions: half a turn about any axis at right angles to from.
                Vector3 axis = Vector3.Cross(from, Vector3.right);
                if (axis.sqrMagnitude < 0.01f)
                {
                    axis = Vector3.Cross(from, Vector3.up);
                }
                return AngleAxis(180f, axis);
            }
            Vector3 cross = Vector3.Cross(from, to);
            return Normalize(new Quaternion(cross.x, cross.y, cross.z, (float)(1.0 + cosine)));
        }

        /// <summary>The reverse rotation (the conjugate, which is the inverse for a unit quaternion).</summary>
        public static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
        }

        /// <summary>Angle in degrees (0 to 180) of the rotation that turns a into b.</summary>
        public static float Angle(Quaternion a, Quaternion b)
        {
            float cosine = Math.Min(Math.Abs(Dot(a, b)), 1f);
            if (cosine > 1f - kEpsilon)
            {
                return 0f;
            }
            return (float)(Math.Acos(cosine) * 2.0 * (180.0 / Math.PI));
        }

        /// <summary>Spherical interpolation with t clamped to [0, 1], along the shorter way.</summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return SlerpUnclamped(a, b, Mathf.Clamp01(t));
        }

        public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            a = Normalize(a);
            b = Normalize(b);
            double cosine = Dot(a, b);
            if (cosine < 0.0)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                cosine = -cosine;
            }
            double weightA;
            double weightB;
            if (cosine > 0.9995)
            {
                // Nearly the same rotation: a straight line is accurate enough and avoids 0/0.
                weightA = 1.0 - t;
                weightB = t;
            }
            else
            {
                double angle = Math.Acos(Math.Min(cosine, 1.0));
                double sine = Math.Sin(angle);
                weightA = Math.Sin((1.0 - t) * angle) / sine;
                weightB = Math.Sin(t * angle) / sine;
            }
            return Normalize(new Quaternion(
                (float)(a.x * weightA + b.x * weightB),
                (float)(a.y * weightA + b.y * weightB),
                (float)(a.z * weightA + b.z * weightB),
                (float)(a.w * weightA + b.w * weightB)));
        }

        /// <summary>Component-wise interpolation with t clamped to [0, 1], along the shorter way, then normalized.</summary>
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            return LerpUnclamped(a, b, Mathf.Clamp01(t));
        }

        public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            float sign = Dot(a, b) < 0f ? -1f : 1f;
            float weightA = 1f - t;
            float weightB = t * sign;
            return Normalize(new Quaternion(
                a.x * weightA + b.x * weightB,
                a.y * weightA + b.y * weightB,
                a.z * weightA + b.z * weightB,
                a.w * weightA + b.w * weightB));
        }

        /// <summary>Turns from towards to by at most maxDegreesDelta degrees, never past it.</summary>
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = Angle(from, to);
            if (angle == 0f)
            {
                return to;
            }
            return SlerpUnclamped(from, to, Math.Min(1f, maxDegreesDelta / angle));
        }

        /// <summary>The rotation rhs followed by the rotation lhs.</summary>
        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        /// <summary>The point rotated by rotation.</summary>
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            // v' = v + 2w (q x v) + 2 q x (q x v), with q the vector part.
            float tx = 2f * (rotation.y * point.z - rotation.z * point.y);
            float ty = 2f * (rotation.z * point.x - rotation.x * point.z);
            float tz = 2f * (rotation.x * point.y - rotation.y * point.x);
            return new Vector3(
                point.x + rotation.w * tx + (rotation.y * tz - rotation.z * ty),
                point.y + rotation.w * ty + (rotation.z * tx - rotation.x * tz),
                point.z + rotation.w * tz + (rotation.x * ty - rotation.y * tx));
        }

        public static bool operator ==(Quaternion lhs, Quaternion rhs)
        {
            return Dot(lhs, rhs) > 1f - kEpsilon;
        }

        public static bool operator !=(Quaternion lhs, Quaternion rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object other)
        {
            return other is Quaternion quaternion && Equals(quaternion);
        }

        public bool Equals(Quaternion other)
        {
            return x == other.x && y == other.y && z == other.z && w == other.w;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
        }

        /// <summary>"(x, y, z, w)" with five decimals.</summary>
        public override string ToString()
        {
            return ToString(null, null);
        }

        public string ToString(string format)
        {
            return ToString(format, null);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrEmpty(format))
            {
                format = "F5";
            }
            if (formatProvider == null)
            {
                formatProvider = CultureInfo.InvariantCulture.NumberFormat;
            }
            return "(" + x.ToString(format, formatProvider) + ", " + y.ToString(format, formatProvider) + ", " + z.ToString(format, formatProvider) + ", " + w.ToString(format, formatProvider) + ")";
        }

        /// <summary>Quaternion of the rotation matrix whose columns are the given orthonormal axes.</summary>
        static Quaternion FromAxes(Vector3 xAxis, Vector3 yAxis, Vector3 zAxis)
        {
            double m00 = xAxis.x;
            double m10 = xAxis.y;
            double m20 = xAxis.z;
            double m01 = yAxis.x;
            double m11 = yAxis.y;
            double m21 = yAxis.z;
            double m02 = zAxis.x;
            double m12 = zAxis.y;
            double m22 = zAxis.z;

            double trace = m00 + m11 + m22;
            double qx;
            double qy;
            double qz;
            double qw;
            if (trace > 0.0)
            {
                double s = Math.Sqrt(trace + 1.0) * 2.0;
                qw = 0.25 * s;
                qx = (m21 - m12) / s;
                qy = (m02 - m20) / s;
                qz = (m10 - m01) / s;
            }
            else if (m00 > m11 && m00 > m22)
            {
                double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
                qw = (m21 - m12) / s;
                qx = 0.25 * s;
                qy = (m01 + m10) / s;
                qz = (m02 + m20) / s;
            }
            else if (m11 > m22)
            {
                double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
                qw = (m02 - m20) / s;
                qx = (m01 + m10) / s;
                qy = 0.25 * s;
                qz = (m12 + m21) / s;
            }
            else
            {
                double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
                qw = (m10 - m01) / s;
                qx = (m02 + m20) / s;
                qy = (m12 + m21) / s;
                qz = 0.25 * s;
            }
            return Normalize(new Quaternion((float)qx, (float)qy, (float)qz, (float)qw));
        }

        static Vector3 ToEulerDegrees(Quaternion rotation)
        {
            Quaternion q = Normalize(rotation);
            double x = q.x;
            double y = q.y;
            double z = q.z;
            double w = q.w;

            // Entries of the rotation matrix M = Ry * Rx * Rz: M[1,2] is -sin(X), and
            // (M[1,0], M[1,1]) is cos(X) * (sin(Z), cos(Z)).
            double sinX = 2.0 * (w * x - y * z);
            double m10 = 2.0 * (x * y + w * z);
            double m11 = 1.0 - 2.0 * (x * x + z * z);
            double cosX = Math.Sqrt(m10 * m10 + m11 * m11);
            double angleX = Math.Atan2(sinX, cosX);
            double angleY;
            double angleZ;
            if (cosX > 1e-6)
            {
                angleY = Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
                angleZ = Math.Atan2(m10, m11);
            }
            else
            {
                // Looking straight up or down: Y and Z turn about the same axis, so put it all in Y.
                angleY = Math.Atan2(-2.0 * (x * z - w * y), 1.0 - 2.0 * (y * y + z * z));
                angleZ = 0.0;
            }
            const double toDegrees = 180.0 / Math.PI;
            return new Vector3(
                WrapDegrees(angleX * toDegrees),
                WrapDegrees(angleY * toDegrees),
                WrapDegrees(angleZ * toDegrees));
        }

        /// <summary>
        /// Brings an angle from (-180, 180] into [0, 360), leaving angles a hair below 0 (within
        /// 0.0001 radians) as they are so that they do not turn into almost 360.
        /// </summary>
        static float WrapDegrees(double degrees)
        {
            const double tolerance = 0.0001 * (180.0 / Math.PI);
            if (degrees < -tolerance)
            {
                degrees += 360.0;
            }
            else if (degrees > 360.0 - tolerance)
            {
                degrees -= 360.0;
            }
            float result = (float)degrees;
            if (result == 0f)
            {
                // Turns -0 into 0.
                result = 0f;
            }
            return result;
        }
    }
}
