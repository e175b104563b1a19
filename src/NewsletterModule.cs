/*
 * Shows a newsletter email form. On submit it sends the address as an escaped query parameter in a
 * GET request, then switches to the post-submit view.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace SpaceCraft
{
    public class NewsletterModule: MonoBehaviour
    {
        public TMP_InputField emailInput;
        public GameObject toShowAfterSubmit;
        public GameObject toHideAfterSubmit;

        string urlNewsletter = "http://203.0.113.10:4000/subscribe?mail=";
        string urlNewsletterSource = "&source=PlanetCrafterInGame";

        void Start()
        {
            toShowAfterSubmit.SetActive(false);
            toHideAfterSubmit.SetActive(true);
        }

        public void OnSubmitNewsletter()
        {
            // The request is sent without waiting for a reply, so the post-submit view appears
            // whatever the outcome.
            UnityWebRequest client = UnityWebRequest.Get(urlNewsletter + UnityWebRequest.EscapeURL(emailInput.text) + urlNewsletterSource);
            client.SendWebRequest();

            toShowAfterSubmit.SetActive(true);
            toHideAfterSubmit.SetActive(false);
        }
    }
}
