/*
 * Once at start, writes the reference object's world position into a TextMeshPro label, each axis
 * rounded to a whole number and followed by a colon and a line break; with no reference set, the
 * label is hidden instead.
 */
using UnityEngine;
using TMPro;

namespace SpaceCraft
{
    public class AutoWriteCoordinates : MonoBehaviour
    {
        public GameObject reference;
        public TextMeshProUGUI textContainer;

        // Start is called before the first frame update
        void Start()
        {
            if (reference == null)
            {
                textContainer.gameObject.SetActive(false);
                return;
            }

            textContainer.gameObject.SetActive(true);
            textContainer.text = CleanCoord(reference.transform.position.x) + ":<br>" + CleanCoord(reference.transform.position.y) + ":<br>" + CleanCoord(reference.transform.position.z);
        }

        string CleanCoord(float _coordinate)
        {
            // Mathf.Round sends halves to the even neighbour, so 2.5 becomes "2" and 3.5 becomes
            // "4".
            return Mathf.Round(_coordinate).ToString();
        }
    }
}
