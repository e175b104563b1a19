/*
 * Schedules popup animations at scene start depending on build flags. Outside prologue and trailer
 * builds, the feedback popup is triggered at 5 seconds and again at 10 seconds. In the prologue, a
 * coroutine plays the wishlist popup at once and then every bringWishlistPopupEveryXSecs seconds
 * while the object stays active.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class CanvasEarlyAccess : MonoBehaviour
    {
        public AnimatedPopup feedbackPopup;
        public AnimatedPopup wishlistPopup;
        public float bringWishlistPopupEveryXSecs;

        public void Start()
        {

            if (!GameConfig.IsPrologue && !GameConfig.IsTrailerBuild)
            {
                Invoke("PopFeedback", 5f);
            }
            
            if (!GameConfig.IsPrologue && !GameConfig.IsTrailerBuild)
            {
                Invoke("PopFeedback", 10f);
            }

            if (GameConfig.IsPrologue)
            {
                StartCoroutine(BringPopupWishlist(bringWishlistPopupEveryXSecs));
            }
        }

        private void PopFeedback()
        {
            feedbackPopup.StartAnimation();
        }

        private IEnumerator BringPopupWishlist(float timeRepeat)
        {
            while (true)
            {
                wishlistPopup.StartAnimation();
                yield return new WaitForSeconds(timeRepeat);
            }
        }

    }
}
