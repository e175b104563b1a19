/*
 * Places a vegetation object on the terrain surface below it when it starts. UpdateConditions
 * places it again once it has moved more than 1.5 units since the last placement. An object whose
 * downward ray hits something other than a Terrain is destroyed.
 */
using UnityEngine;

namespace SpaceCraft
{
	public class VegetationTree : MonoBehaviour
	{

		float insideGroundValue = 0.1f;
		float distanceDiffToRefreshConditions = 1.5f;


		Vector3 previousCheckPosition;

		void Start()
		{
			StickToTerrain();

		}

		void StickToTerrain()
		{
			// The object's own collider is turned off during the cast so the ray cannot hit it.
			if (GetComponent<Collider>() != null)
			{
				GetComponent<Collider>().enabled = false;
			}
			// The ray starts 50 units above the object and reaches 200 units down, covering from
			// 50 above to 150 below.
			Vector3 raycastPosition = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 50, gameObject.transform.position.z);
			Vector3 raycastDirection = Vector3.up * -1f;
			Ray ray = new Ray(raycastPosition, raycastDirection);

			int layerMask = ~LayerMask.GetMask(GameConfig.commonIgnoredLayers);
			RaycastHit hit;
			// If nothing is hit, the position stays unchanged.
			if (Physics.Raycast(ray, out hit, 200, layerMask))
			{
				if (hit.collider.gameObject.GetComponent<Terrain>() == null)
				{
					Destroy(gameObject);
					return;
				}
				else
				{
					// Placer l'objet au point d'impact du Raycast
					gameObject.transform.position = new Vector3(hit.point.x, hit.point.y - insideGroundValue, hit.point.z);
				}
			}

			if (GetComponent<Collider>() != null)
			{
				GetComponent<Collider>().enabled = true;
			}

			// The check position is stored even when nothing was hit, so UpdateConditions measures
			// from here.
			previousCheckPosition = gameObject.transform.position;
		}



		public void UpdateConditions()
		{
			if (Vector3.Distance(gameObject.transform.position, previousCheckPosition) > distanceDiffToRefreshConditions)
			{
				StickToTerrain();

			}
		}
	}
}
