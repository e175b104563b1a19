/*
 * In prologue mode, shows an alert HUD whenever a chosen world unit exceeds a terraform stage's
 * start value, checking once per second. Outside prologue, the HUD is destroyed.
 */
namespace SpaceCraft
{
	using System.Collections;
	using UnityEngine;

	public class PrologueHandler : MonoBehaviour
	{
		public TerraformStage prologueTerraformStage;
		public GameObject alertHud;
		/// <summary>
		/// Static, so it is fetched once and shared by every instance.
		/// </summary>
		private static WorldUnitsHandler worldUnitsHandler;

        private void Start()
		{
			if (worldUnitsHandler == null)
			{
				worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
			}
			if (GameConfig.IsPrologue)
			{
				StartCoroutine(SetAlertDisplay(1));
			}
			else
			{
				Destroy(alertHud);
			}
		}

		private IEnumerator SetAlertDisplay(float timeRepeat)
		{
			// Runs for the object's lifetime. Checks are skipped until units are initialized.
			while (true)
			{
				yield return new WaitForSeconds(timeRepeat);
				if (worldUnitsHandler != null)
				{
					if (worldUnitsHandler.AreUnitsInited())
					{
						// The test is strictly greater, so at exactly the start value the alert is
						// hidden.
						bool _displayAlert = worldUnitsHandler.GetUnit(prologueTerraformStage.GetWorldUnitType()).GetValue() > prologueTerraformStage.GetStageStartValue();
						alertHud.SetActive(_displayAlert);
					}
				}
			}
		}
	}
}
