using UnityEngine;

namespace SpaceCraft
{
    [RequireComponent(typeof(RectTransform))]
    public class RectTransformAutoRotate : MonoBehaviour
    {
        public float speed;
        public bool inversed;
        public float xAxis;
        public float yAxis;
        public float zAxis;

        // Start is called before the first frame update
        void Start()
        {
            // Flipping the signs once at Start reverses the direction of rotation.
            if (inversed)
            {
                xAxis *= -1;
                yAxis *= -1;
                zAxis *= -1;
            }
        }

        // Update is called once per frame
        void Update()
        {
            // The rotation is speed × axis in degrees per second, scaled by frame time.
            GetComponent<RectTransform>().Rotate(xAxis * speed * Time.deltaTime, yAxis * speed * Time.deltaTime, zAxis * speed * Time.deltaTime);
        }
    }
}
