/*
 * Slides this object from startPosition to endPosition as the event state advances, jittering it
 * along the way. At state 0 or 1 it snaps exactly to the matching end.
 */
using UnityEngine;


namespace SpaceCraft
{
    public class GameEventTranslateAndShake : GameEvent
    {

        public Vector3 startPosition;
        public Vector3 endPosition;
        public float shakeForce;

        public override void UpdateEvent()
        {
            if (eventState > 0 && eventState < 1)
            {
                transform.position = Vector3.Lerp(startPosition, endPosition, eventState);

                // One random offset within plus or minus shakeForce is added to x, y and z alike,
                // so the jitter runs along the diagonal. States above 1 match neither branch and
                // leave the position as it is.
                float shake = Random.Range(0, 1f) > 0.5f ? Random.Range(0, shakeForce) : Random.Range(0, shakeForce) * -1;
                transform.position = new Vector3(transform.position.x + shake, transform.position.y + shake, transform.position.z + shake);

                OnEventUpdating();
            }
            else if (eventState == 1 || eventState == 0)
            {
                transform.position = Vector3.Lerp(startPosition, endPosition, eventState);
            }
        }

        public override void OnEventUpdating()
        {

            base.OnEventUpdating();
        }


        #region gameMakerTools

        // used tu help setting events position/rotation
        void CopyTransformToStartPosition()
        {
            startPosition = transform.position;
        }

        void CopyTransformToEndPosition()
        {
            endPosition = transform.position;
        }
        #endregion
    }
}
