/*
 * Converts values to and from flat strings. Vectors and quaternions become comma-separated
 * invariant-culture floats, integer lists become comma-separated integers, colors become four
 * dash-separated channels, and an int flag becomes a bool. The readers return zero values or null
 * for null input or a wrong field count instead of throwing. A field that is present but not a
 * number still makes float.Parse throw.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

namespace SpaceCraft
{
    public static class DataTreatments
    {

        #region vectorsTreatments
        // these function will transfrom string to quaternion or vector
        static char delimiter = ',';
        /// <summary>
        /// Needs exactly three fields: "1,2.5,-3" gives (1, 2.5, -3), while "1,2" or null gives the
        /// zero vector.
        /// </summary>
        public static Vector3 StringToVector3(string _string)
        {
            if (_string == null || _string.Split(delimiter) == null || _string.Split(delimiter).Length != 3)
            {
                return new Vector3(0, 0, 0);
            }
            return new Vector3(
                float.Parse(_string.Split(delimiter)[0], CultureInfo.InvariantCulture),
                float.Parse(_string.Split(delimiter)[1], CultureInfo.InvariantCulture),
                float.Parse(_string.Split(delimiter)[2], CultureInfo.InvariantCulture));
        }

        public static string Vector3ToString(Vector3 _vector3)
        {
            return _vector3.x.ToString(CultureInfo.InvariantCulture) + delimiter + _vector3.y.ToString(CultureInfo.InvariantCulture) + delimiter + _vector3.z.ToString(CultureInfo.InvariantCulture);
        }

        public static Quaternion StringToQuaternion(string _string)
        {
            // Needs exactly four fields in x, y, z, w order, the order QuaternionToString writes;
            // otherwise an all-zero quaternion comes back.
            if (_string == null || _string.Split(delimiter) == null || _string.Split(delimiter).Length != 4)
            {
                return new Quaternion(0, 0, 0, 0);
            }
            return new Quaternion(
                float.Parse(_string.Split(delimiter)[0], CultureInfo.InvariantCulture),
                float.Parse(_string.Split(delimiter)[1], CultureInfo.InvariantCulture),
                float.Parse(_string.Split(delimiter)[2], CultureInfo.InvariantCulture),
                float.Parse(_string.Split(delimiter)[3], CultureInfo.InvariantCulture));
        }
        public static string QuaternionToString(Quaternion _quaternion)
        {
            return _quaternion.x.ToString(CultureInfo.InvariantCulture) + delimiter + _quaternion.y.ToString(CultureInfo.InvariantCulture) + delimiter + _quaternion.z.ToString(CultureInfo.InvariantCulture) + delimiter + _quaternion.w.ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        /// <summary>
        /// Null input gives null rather than an empty list. Fields that are not integers are
        /// dropped, so "4,x,7" gives [4, 7] and "" gives an empty list.
        /// </summary>
        public static List<int> StringToIntList(string _string)
        {
            List<int> IntList = new List<int>();
            if (_string == null)
            {
                return null;
            }
            foreach (string intValue in _string.Split(delimiter))
            {
                if (int.TryParse(intValue, out int intV))
                {
                    IntList.Add(intV);
                }
            }

            return IntList;
        }


        public static string IntListToString(List<int> _intList)
        {
            string IntString = "";
            if (_intList == null)
            {
                return IntString;
            }

            if (_intList.Count == 0)
            {
                return IntString;
            }
            foreach (int intValue in _intList)
            {
                IntString += intValue.ToString() + ",";
            }
            // Every value was followed by a comma, so the last character is cut: [4, 7] builds
            // "4,7," and returns "4,7". The empty check above keeps this slice from getting a
            // negative length.
            return IntString[..(IntString.Length - 1)];
        }
        /// <summary>
        /// A dash separates channels, so a channel written with a comma as decimal mark stays in
        /// one field. ParseStringColor then swaps that comma for a point.
        /// </summary>
        static char colorDelimiter = '-';
        public static Color StringToColor(string _colorString)
        {
            if (_colorString == null)
            {
                return new Color(0, 0, 0, 0);
            }
            if (_colorString == "")
            {
                return new Color(0, 0, 0, 0);
            }
            if (_colorString.Split(colorDelimiter).Length != 4)
            {
                return new Color(0, 0, 0, 0);
            }


            string[] color = _colorString.Split(colorDelimiter);

            return new Color(
                ParseStringColor(color[0]),
                ParseStringColor(color[1]),
                ParseStringColor(color[2]),
                ParseStringColor(color[3]));

        }

        public static string ColorToString(Color _color)
        {
            // Fully transparent black is written as an empty string, which StringToColor reads
            // back as the same color.
            if (_color == new Color(0, 0, 0, 0))
            {
                return "";
            }
            // float.ToString() here uses the current culture, unlike the vector and quaternion
            // writers.
            return _color.r.ToString() + colorDelimiter + _color.g.ToString() + colorDelimiter + _color.b.ToString() + colorDelimiter + _color.a.ToString();
        }

        /// <summary>
        /// A value above 1 is divided by 10 until it drops below 1, for at most 50 steps: 255
        /// becomes 25.5, then 2.55, then 0.255. Values of 1 or less, negatives included, are
        /// returned unchanged.
        /// </summary>
        public static float ParseStringColor(string _float)
        {
            float myFloat = float.Parse(_float.Replace(',', '.'), CultureInfo.InvariantCulture);


            if (myFloat <= 1)
            {
                return myFloat;
            }
            else
            {
                for (int i = 0; i < 50; i++) // we send 50 loop max but normaly 1 to 5 should be enoug
                {
                    myFloat /= 10f;
                    if (myFloat < 1)
                    {
                        break;
                    }
                }
                return myFloat;
            }
        }

        /// <summary>
        /// Only exactly 1 is true; 0, 2 and -1 all give false.
        /// </summary>
        public static bool IntToBool(int _int)
        {
            if (_int == 1)
            {
                return true;
            }
            return false;
        }
    }
}
