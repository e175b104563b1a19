/*
 * Turns a ghost toward the active player around the vertical axis, adds the angle offset, then
 * rounds the yaw to a multiple of 90 degrees.
 */
using System.Collections;
using UnityEngine;

namespace SpaceCraft
{
    public class ConstraintLookAtPlayer : BuildConstraint
    {
        public float angle;
        private void Start()
        {
            isConstraintRespected = true;
            StartCoroutine(ApplyRotationUpdate(0.1f));
            base.Start();
        }

        private IEnumerator ApplyRotationUpdate(float timeRepeat)
        {
            while (true)
            {
                yield return new WaitForSeconds(timeRepeat);
                ApplyRotation();
                // StopAllCoroutines ends this coroutine after the first pass, so the rotation is
                // applied once, 0.1 s after Start.
                StopAllCoroutines();
            }
        }
        private void ApplyRotation()
        {
            var playerController = Managers.GetManager<PlayersManager>().GetActivePlayerController();
            // Using the ghost's own height for the target keeps LookAt from tilting it.
            var position = new Vector3(playerController.transform.position.x, transform.position.y, playerController.transform.position.z);
            transform.LookAt(position);
            transform.Rotate(new Vector3(0, angle, 0));

            // Example: a yaw of 130 gives 1.44, which rounds to 1, so the yaw becomes 90.
            Vector3 rotation = transform.eulerAngles;
            rotation.y = Mathf.Round(rotation.y / 90f) * 90f; // M‰thode basique pour arondir sur les angles y : 0,90,180,270 qui est compatible avec les trigs pour avoir les bon murs
            transform.eulerAngles = rotation;
        }
    }
}
