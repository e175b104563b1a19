/*
 * Repeatedly shows the "Energy_Lack" cursor text for 3 seconds while the energy handler reports
 * too little energy and more than one constructed object exists. Start waits one second before
 * fetching the handler and starting a coroutine that loops for as long as the component runs.
 */
using System.Collections;
using UnityEngine;

namespace SpaceCraft
{
	public class AlertNoEnergy : MonoBehaviour
	{
		private float checkEvery = 40f;
		
		private int onlyCheckIfLessThanObjects = 25;
		public Sprite noEnergyIcon;
		private RequireEnergyHandler requireEnergyHandler;

		private void Start()
		{
			Invoke("LaunchAlertCheck", 1f);
		}

		private void LaunchAlertCheck()
		{
			this.requireEnergyHandler = Managers.GetManager<RequireEnergyHandler>();
			StartCoroutine(CheckIfNoEnergy());
		}
		
		private IEnumerator CheckIfNoEnergy()
		{
			for (;;)
			{
				if (!this.requireEnergyHandler.HasEnoughEnergy() && WorldObjectsHandler.GetConstructedWorldObjects().Count > 1)
				{
					Managers.GetManager<BaseHudHandler>().DisplayCursorText("Energy_Lack", 3f, "");
					// Once a check sees more than 25 constructed objects, the wait grows from 40
					// to 60 seconds and is never lowered again.
					if (WorldObjectsHandler.GetConstructedWorldObjects().Count > this.onlyCheckIfLessThanObjects)
						this.checkEvery = 60f;
				}

				yield return new WaitForSeconds(this.checkEvery);
			}
			
		}
	}
}
