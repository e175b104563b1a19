/*
 * Places this object at a pose picked at random from GameConfig.positionsForEscapePod. logPosRot
 * writes the current pose as "new Vector3(...f),new Quaternion(...f)" text to both the log and the
 * system clipboard, with each component rounded by formatFloat.
 */
using UnityEngine;
using System;

namespace SpaceCraft
{
    public class EscapePodPlacer : MonoBehaviour
    {
        int positionIndex = 0;

        void logPosRot()
        {
            Vector3 pos = gameObject.transform.position;
            Quaternion rot = gameObject.transform.rotation;
            string posStr = "new Vector3(" + formatFloat(pos.x) + "f," + formatFloat(pos.y) + "f," + formatFloat(pos.z) + "f)";
            string rotStr = "new Quaternion(" + formatFloat(rot.x) + "f," + formatFloat(rot.y) + "f," + formatFloat(rot.z) + "f," + formatFloat(rot.w) + "f)";
            string value = posStr + "," + rotStr;
            Debug.Log(value);
            GUIUtility.systemCopyBuffer = value;
        }

        public void SetPosition()
        {
            // The int overload excludes the upper bound, so index runs from 0 to Count-1.
            int index = UnityEngine.Random.Range(0,GameConfig.positionsForEscapePod.Count);
            PositionAndRotation posRot = GameConfig.positionsForEscapePod[index];
            
            gameObject.transform.position = posRot.position;
            gameObject.transform.rotation = posRot.rotation;
        }

        string formatFloat(float _float)
        {
            // Culture-dependent ToString may give a comma separator; swapping it means 1.234
            // prints as "1.23" rather than "1,23".
            return Math.Round(_float, 2).ToString().Replace(',', '.');
        }
    }
}
