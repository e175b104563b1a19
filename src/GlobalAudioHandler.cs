/*
 * Plays UI and alert sounds from the clips held in AudioResourcesHandler, through two AudioSources
 * so that UI sounds and alerts use separate channels. Start must run before any Play call, since
 * it fetches the clip holder. Drop and cant-do sounds are throttled by CanPlaySound; all other
 * sounds play every time they are requested.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class GlobalAudioHandler : MonoBehaviour
    {
        public AudioSource soundContainerUi;
        public AudioSource soundContainerAlert;
        private AudioResourcesHandler audioResourcesHandler;
        private float lastTimeSoundPlayed;

        void Start()
        {
            audioResourcesHandler = Managers.GetManager<AudioResourcesHandler>();
            // Setting the timestamp here also blocks drop and cant-do sounds for the first 0.2
            // seconds after Start.
            lastTimeSoundPlayed = Time.time;
        }


		public void PlayUiHover()
		{
            soundContainerUi.PlayOneShot(audioResourcesHandler.uiHoverSound);
		}

		public void PlayUiMove()
		{
			soundContainerUi.PlayOneShot(audioResourcesHandler.uiTransferSound);
		}

		public void PlayUiOpen()
		{
			soundContainerUi.PlayOneShot(audioResourcesHandler.uiOpenSound);
		}

		public void PlayUiClose()
		{
			soundContainerUi.PlayOneShot(audioResourcesHandler.uiCloseSound);
		}

		public void PlayUiSelectElement()
		{
			soundContainerUi.PlayOneShot(audioResourcesHandler.uiSelectElement);
		}
        public void PlayAlertLow()
        {
            soundContainerAlert.PlayOneShot(audioResourcesHandler.alertLowSound);
        }
        public void PlayAlertCritical()
        {
            soundContainerAlert.PlayOneShot(audioResourcesHandler.alertCriticalSound);
        }
        public void PlayCheckTutorial()
        {
            soundContainerAlert.PlayOneShot(audioResourcesHandler.alertTutorialCheck);
        }
        public void PlayEnergyLack()
        {
            soundContainerAlert.PlayOneShot(audioResourcesHandler.energyLack);
        }
        public void PlayEnergyRestored()
        {
            soundContainerAlert.PlayOneShot(audioResourcesHandler.energyRestored);
        }


        public void PlayDropObject()
        {
            if (CanPlaySound())
            {
                soundContainerUi.PlayOneShot(audioResourcesHandler.drop);
            }
        }
        public void PlayCantDo()
        {
            if (CanPlaySound())
            {
                soundContainerUi.PlayOneShot(audioResourcesHandler.cantDo);
            }
        }

        /// <summary>
        /// Shared by both throttled sounds. A drop at 1.00 s plays and stamps the time; a cant-do
        /// at 1.15 s is skipped, because it is not after 1.20; one at 1.25 s plays. Skipped calls
        /// leave the timestamp unchanged.
        /// </summary>
        private bool CanPlaySound()
        {
            if (Time.time > lastTimeSoundPlayed + 0.2f)
            {
                lastTimeSoundPlayed = Time.time;
                return true;
            }
            return false;
        }
	}
}
