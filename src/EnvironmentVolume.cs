/*
 * Blends one box-shaped region's environment settings into EnvironmentUpdater while the player's
 * collider is inside it. Start adds a second, smaller trigger box scaled by blendDistance and
 * makes a live copy of the settings with a per-instance id. Trigger enter and stay compute a
 * weight: 1 inside the small box, falling to 0 toward the outer box, and the live copy is pushed
 * whenever that weight changes. Trigger exit pushes a weight of 0, which makes the updater drop
 * the entry. An optional linked light follows the same weight and is dimmed further by the
 * day/night value.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace SpaceCraft
{
	[RequireComponent(typeof(BoxCollider))]
	public class EnvironmentVolume : MonoBehaviour
	{
		[Range(0f, 1f)] 
		public float blendDistance;
		public Light linkedLight;
		
		public EnvironmentVolumeVariables environmentVolumeVariables;
		public EnvironmentVolumeVariables liveEnvironmentVolumeVariables;
		public bool constantlyUpdate;
	
		private BoxCollider bigCollider;
		private BoxCollider smallCollider;
		/// <summary>
		/// These statics are shared by every volume and are fetched once from the managers in the
		/// first Start that finds them null.
		/// </summary>
		private static Collider playerCollider;
		private static EnvironmentUpdater environmentUpdater;
		/// <summary>
		/// Static, so the last computed weight is shared across all volumes; it is reset on Start
		/// and on trigger enter or exit.
		/// </summary>
		private static float previousLerpFactor = 0;
		private Vector3 previousPlayerPosition;
		
		private static EnvironmentDayNightCycle environmentDayNightCycle;
		private static float previousDayNightLerpFactor = 0;
		private float originalLightIntensity;
		private float interpFactor;
		private float smallestAxisOfGameObject;

		void Start()
		{
			// A volume placed under a ConstructibleGhost destroys its own object.
			if (GetComponentInParent<ConstructibleGhost>())
			{
				Destroy(gameObject);
			}

			SetCollider();
			if (playerCollider == null)
			{
				playerCollider = Managers.GetManager<PlayersManager>().GetActivePlayerController().gameObject.GetComponent<Collider>();
			}
			if (environmentUpdater == null)
			{
				environmentUpdater = Managers.GetManager<EnvironmentUpdater>();
			}
			if (environmentDayNightCycle == null)
			{
				environmentDayNightCycle = Managers.GetManager<EnvironmentDayNightCycle>();
			}
			
			// The inner box keeps the outer box's center, with its size scaled by blendDistance.
			// For example, a size of 10 with blend 0.4 gives 4.
			smallCollider = gameObject.AddComponent<BoxCollider>();
			smallCollider.center = bigCollider.center;
			smallCollider.size = new Vector3(bigCollider.size.x * blendDistance, bigCollider.size.y * blendDistance, bigCollider.size.z * blendDistance);
			smallCollider.isTrigger = true;

			previousLerpFactor = 0;
			
			// The smallest local scale axis sets the length of the fade band in
			// CalculateLerpRelativeToPositionInCollider.
			smallestAxisOfGameObject = Mathf.Min(gameObject.transform.localScale.x, gameObject.transform.localScale.y);
			smallestAxisOfGameObject = Mathf.Min(smallestAxisOfGameObject, gameObject.transform.localScale.z);
			
			if (linkedLight != null)
			{
				originalLightIntensity = linkedLight.intensity;
				// The light starts off and is only lit by the weight while the player is inside.
				linkedLight.intensity = 0;
			}

			// The live copy is the object handed to the updater; its "Volume-" plus instance id
			// key keeps one stack slot per volume.
			liveEnvironmentVolumeVariables = Object.Instantiate(environmentVolumeVariables);
			liveEnvironmentVolumeVariables.id = "Volume-" + GetInstanceID().ToString();
			
			// constantlyUpdate only has effect inside the editor.
			if (!Application.isEditor)
				constantlyUpdate = false;
		}
	
		private void SetCollider()
		{
			if (bigCollider == null)
			{
				bigCollider = GetComponent<BoxCollider>();
			}
		}
	
		void OnTriggerEnter(Collider other)
		{
			if (other == playerCollider)
			{
				previousLerpFactor = 0;
				CalculateLerpRelativeToPositionInCollider(other);
			}
		}
		
		private void OnTriggerStay(Collider other)
		{
			if (other == playerCollider)
			{
				CalculateLerpRelativeToPositionInCollider(other);
			}
		}
	
		void OnTriggerExit(Collider other)
		{
			if (other == playerCollider)
			{
				// A weight of 0 makes EnvironmentUpdater drop this entry on its next blend, unless
				// it sits first in the stack.
				liveEnvironmentVolumeVariables.lerpValue = 0;
				environmentUpdater.SetVolumeData(liveEnvironmentVolumeVariables);
				previousLerpFactor = 0;
				if (linkedLight != null)
				{
					linkedLight.intensity = 0;
				}
			}
		}
		
		private void CalculateLerpRelativeToPositionInCollider(Collider other)
		{
			if (!enabled)
			{
				return;
			}
			if (smallCollider == null)
			{
				return;
			}
			
			Vector3 playerPosition = playerCollider.gameObject.transform.position;
	
			// Skips the work when the player has not moved, unless constantlyUpdate is set.
			if (playerPosition == previousPlayerPosition && !constantlyUpdate)
			{
				return;
			}
			previousPlayerPosition = playerPosition;
			
			// With blendDistance 1 the two boxes match, so the weight stays 1 anywhere inside the
			// trigger.
			interpFactor = 1;
			if (blendDistance < 1)
			{
				Vector3 closestPointinSmallCollider = smallCollider.ClosestPoint(playerPosition);
				if (closestPointinSmallCollider == playerPosition)
				{
					interpFactor = 1;
				}
				else
				{
					// Example: smallest axis 10 and blend 0.5 give a range of 5. A player 1.25
					// units from the inner box gives distance 2.5 and a weight of 0.5; a distance
					// of 5 or more gives 0.
					float distance = Vector3.Distance(closestPointinSmallCollider, playerPosition) * 2;
					float range = Mathf.Abs((smallestAxisOfGameObject * blendDistance) - smallestAxisOfGameObject);
					interpFactor = Mathf.InverseLerp(range, 0, distance);
				}
			}
			
			if (interpFactor != previousLerpFactor || constantlyUpdate)
			{
				if (constantlyUpdate)
				{
					// Replaces the live copy with a fresh instance, so it carries the source
					// asset's current values on each call.
					Object.Destroy(liveEnvironmentVolumeVariables);
					liveEnvironmentVolumeVariables = Object.Instantiate(environmentVolumeVariables);
					liveEnvironmentVolumeVariables.id = "Volume-" + GetInstanceID().ToString();
				}

				liveEnvironmentVolumeVariables.lerpValue = interpFactor;
				environmentUpdater.SetVolumeData(liveEnvironmentVolumeVariables);
			}

			if (linkedLight != null)
			{
				// Example: original intensity 2 and weight 0.5 give 1. A day/night value of 40
				// becomes 0.4, which scales that to 0.6.
				float dayNightLerpFactor = environmentDayNightCycle.GetDayNightLerpValue()/100f;
				if (interpFactor != previousLerpFactor || constantlyUpdate ||
				    previousDayNightLerpFactor != dayNightLerpFactor)
				{
					linkedLight.intensity = Mathf.Lerp(0, originalLightIntensity, interpFactor);
					linkedLight.intensity = Mathf.Lerp(linkedLight.intensity, 0, dayNightLerpFactor);
					previousDayNightLerpFactor = dayNightLerpFactor;
				}
			}
			
			previousLerpFactor = interpFactor;
		}
	}
}
