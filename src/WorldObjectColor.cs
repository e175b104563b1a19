/*
 * Applies a WorldObject's colour to lights, UI images, particle systems and the marked materials
 * of chosen meshes. SetWorldObjectForColor picks the saved colour or the default. SetColor stores
 * the colour on the WorldObject, writing the zero colour when it equals defaultColor, and then
 * repaints.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
	public class WorldObjectColor : MonoBehaviour
	{
		/// <summary>
		/// Only shared materials whose name contains this text are recoloured.
		/// </summary>
		public string materialIdentifier = "WorldObjectColorize";
		public Color defaultColor;
		public List<GameObject> gameObjectsToColor;

		public List<Light> lights;

		public List<Image> images;

		public List<ParticleSystem> particles;
		
		private WorldObject worldObject;
		
		private Color machineColor;
		
		private void Start()
		{
			if (worldObject == null)
			{
				SetColor(defaultColor);
			}
		}

		public void SetWorldObjectForColor(WorldObject _worldObjectAssociated)
		{
			worldObject = _worldObjectAssociated;
			// A saved zero colour means none was chosen, so the default is shown.
			if (worldObject.GetColor() != new Color(0f, 0f, 0f, 0f))
			{
				SetColor(worldObject.GetColor());
				return;
			}
			SetColor(defaultColor);
		}

		public Color GetColor()
		{
			return machineColor;
		}
		
		public void SetColor(Color _color)
		{
			if (worldObject == null)
			{
				return;
			}
			// The default colour is stored as the "no custom colour" value.
			if (_color != defaultColor)
			{
				worldObject.SetColor(_color);
			}
			else
			{
				worldObject.SetColor(new Color(0f, 0f, 0f, 0f));
			}
			machineColor = _color;
			UpdateMachineColors();
		}

		private void UpdateMachineColors()
		{
			foreach (Light light in lights)
			{
				if (light != null)
				{
					light.color = machineColor;
				}
			}

			// One copy, made from the first matching material, is shared by every matching slot on
			// every listed mesh in this pass; each call makes a fresh copy.
			Material newMaterial = null;
			foreach (GameObject o in gameObjectsToColor)
			{
				
				MeshRenderer mr = o.GetComponent<MeshRenderer>();
				// And we copy the array so Material slots are not shared
				Material[] sharedMats = mr.sharedMaterials;
				for (int i = 0; i < mr.sharedMaterials.Length; i++)
				{
					Material material = mr.sharedMaterials[i];
					if (material.name.Contains(materialIdentifier))
					{
						if (newMaterial == null)
						{
							newMaterial = new Material(material);
						}
						newMaterial.SetColor("_BaseColor", machineColor);
						newMaterial.SetColor("_EmissionColor", machineColor);
						sharedMats[i] = newMaterial;
					}
				}
				mr.sharedMaterials = sharedMats;
			}

			foreach (Image image in images)
			{
				if (image != null)
				{
					image.color = machineColor;
				}
			}

			foreach (ParticleSystem ps in particles)
			{
				// MainModule is a handle onto the particle system, so setting startColor on the
				// local copy takes effect.
				var col = ps.main;
				col.startColor = machineColor;
			}
		}
	}
}
