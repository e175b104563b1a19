/*
 * Fades cloud particle emission in as terraforming advances. A coroutine polls once per second.
 * Once world units are ready, it maps the world value to an emission rate for each listed particle
 * system and stops polling when full coverage is reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft;

public class CloudsHandler : MonoBehaviour
{
	public TerraformStage startCloudsTerraStage;

	public TerraformStage fullCloudsTerraStage;

	public List<ParticleSystem> cloudsParticles;

	private WorldUnitsHandler worldUnitsHandler;

	private float checkEvery = 1f;

	private float maxEmissionClouds = 5f;

	private void Start()
	{
		worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
		SetCloudsRate(0f);
		StartCoroutine(UpdateCloudsEmissionRate(checkEvery));
	}

	private IEnumerator UpdateCloudsEmissionRate(float timeRepeat)
	{
		while (true)
		{
			if (worldUnitsHandler.AreUnitsInited())
			{
				float value = worldUnitsHandler.GetUnit(startCloudsTerraStage.GetWorldUnitType()).GetValue();
				float stageStartValue = fullCloudsTerraStage.GetStageStartValue();
				// Example: with a stage start of 1000, clouds begin above 700. A value of 850
				// gives a progress of 0.5 and a rate of 2.5.
				float cloudsStartValue = stageStartValue * 0.7f;
				if (value > cloudsStartValue)
				{
					float cloudsProgress = Mathf.InverseLerp(cloudsStartValue, stageStartValue, value);
					float rate = Mathf.Lerp(0f, maxEmissionClouds, cloudsProgress);
					SetCloudsRate(rate);
					if (cloudsProgress >= 1f)
					{
						// Stopping the coroutines leaves the final rate of 5 in place for good.
						StopAllCoroutines();
					}
				}
			}
			yield return new WaitForSeconds(timeRepeat);
		}
	}

	private void SetCloudsRate(float _rate)
	{
		foreach (ParticleSystem cloudsParticle in cloudsParticles)
		{
			ParticleSystem.EmissionModule emission = cloudsParticle.emission;
			emission.rateOverTime = _rate;
		}
	}
}
