/*
 * Sends a position, a rotation, a colour and an id list through DataTreatments' text form and
 * back, and requires each to come back equal.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// The text forms in which a save keeps positions, rotations, colours and id lists.
    /// </summary>
    public class SaveFormatTests
    {
        [Fact]
        public void SavedValuesReadBackAsWritten()
        {
            Vector3 position = new Vector3(12.5f, -3.25f, 800.125f);
            Assert.Equal(position, DataTreatments.StringToVector3(DataTreatments.Vector3ToString(position)));
            Quaternion rotation = Quaternion.Euler(10f, 200f, 0f);
            Assert.Equal(rotation, DataTreatments.StringToQuaternion(DataTreatments.QuaternionToString(rotation)));
            Color color = new Color(0.5f, 0.25f, 1f, 1f);
            Assert.Equal(color, DataTreatments.StringToColor(DataTreatments.ColorToString(color)));
            Assert.Equal(new List<int> { 3, 14, 15 }, DataTreatments.StringToIntList(DataTreatments.IntListToString(new List<int> { 3, 14, 15 })));
            // A string with only two components does not fail; it reads as Vector3.zero.
            Assert.Equal(Vector3.zero, DataTreatments.StringToVector3("1,2"));
        }
    }
}
