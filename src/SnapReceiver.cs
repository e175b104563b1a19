/*
 * Lists the snap identifiers this object accepts. SnapPoint tests its own identifiers through
 * HasSnapIdentifier, a linear scan that returns true at the first equal entry.
 */
namespace SpaceCraft
{
    using System.Collections.Generic;
    using UnityEngine;

    public class SnapReceiver : MonoBehaviour
    {
        public List<DataConfig.SnapsIdentifier> snapReceiverIdentifiers;

        public bool HasSnapIdentifier(DataConfig.SnapsIdentifier _idToSnap)
        {
            foreach (DataConfig.SnapsIdentifier snapIdentifier in this.snapReceiverIdentifiers)
            {
                if (snapIdentifier == _idToSnap)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
