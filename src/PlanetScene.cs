/*
 * Links a scene object to its PlanetData asset through an inspector field.
 */
namespace SpaceCraft
{
	using UnityEngine;

	public class PlanetScene : MonoBehaviour
	{
        public PlanetData planetData;
	}
}
