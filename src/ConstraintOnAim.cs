using UnityEngine;

namespace SpaceCraft
{
    public class ConstraintOnAim : BuildConstraint
    {
        public float minDistance = 9;
        public GameObject orientationReference;

        private PlayerAimController playerAimController;
        private float distance = 0;
        private bool hasFirstTimeRotated = false;

        private void Start()
        {
            if (gameObject.GetComponent<ConstructibleGhost>() != null)
            {
                playerAimController = gameObject.GetComponent<ConstructibleGhost>().GetPlayerAimController();

                var bounds = BoundsHelper.GetBoundsOfChildren(gameObject);
                float averagedXAndYSize = (bounds.size.x + bounds.size.y) / 2;
                // Example: bounds of 12 x 8 average 10, which exceeds 9, so the ghost sits 13
                // units along the aim ray; smaller objects use minDistance.
                distance = (averagedXAndYSize > minDistance) ? averagedXAndYSize + 3 : minDistance; // Not the best way maybe but rough each part is definning a good
            }
            base.Start();
        }

        private void Update()
        {
            if (playerAimController != null)
            {
                // A different distance field, used only for the preview's placement along the ray.
                gameObject.transform.position = playerAimController.GetAimRay().GetPoint(distance);

                if (orientationReference != null)
                {
                    Vector3 diffAimObjectOrientationRef = (gameObject.transform.position - orientationReference.transform.position);
                    Vector3 diffY = gameObject.transform.position - playerAimController.gameObject.transform.position - diffAimObjectOrientationRef;
                    Debug.Log(diffY.y);
                    Vector3 verticalDirection = new Vector3(0, diffY.y, 0);

                    // The rotation maps the object's right axis onto the world vertical, taking
                    // the sign of the height difference; it is applied on top of the current rotation.
                    Quaternion rotationNeeded = Quaternion.FromToRotation(transform.right, verticalDirection);

                    gameObject.transform.rotation = rotationNeeded * gameObject.transform.rotation;

                    hasFirstTimeRotated = true;
                }
            }
        }
    }
}
