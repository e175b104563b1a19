/*
 * Holds a terrain layer with its name and surface values, plus a base tint and a custom tint. Each
 * tint has a blend percentage that is divided by 100. UpdateLayerColor writes the combined tint
 * into the layer's diffuse remap maximum.
 */
using UnityEngine;

namespace SpaceCraft;

public class TerrainLayerData
{
	public TerrainLayer layer;

	public string name;

	public float smoothness;

	public float metallic;

	public Color colorBase;

	public Color colorCustom;

	public int colorBaseLerp;

	public int colorCustomLerp;

	public TerrainLayerData(TerrainLayer _layer, string _name, float _smoothness, float _metallic)
	{
		layer = _layer;
		name = _name;
		smoothness = _smoothness;
		metallic = _metallic;
	}

	public void SetColorBase(Color _colorBase)
	{
		// Fully transparent black is stored as white, which stands for no tint.
		colorBase = ((_colorBase == new Color(0f, 0f, 0f, 0f)) ? Color.white : _colorBase);
	}

	public void SetColorCustom(Color _colorCustom)
	{
		colorCustom = ((_colorCustom == new Color(0f, 0f, 0f, 0f)) ? Color.white : _colorCustom);
	}

	public void SetColorBaseLerp(int _colorLerp)
	{
		colorBaseLerp = _colorLerp;
	}

	public void SetColorCustomLerp(int _colorLerp)
	{
		colorCustomLerp = _colorLerp;
	}

	public void UpdateLayerColor()
	{
		// Example: a red base at 50 gives (1, 0.5, 0.5). A custom tint is then mixed in by its own
		// percentage, unless the custom tint is pure white.
		layer.diffuseRemapMax = Color.Lerp(Color.white, colorBase, (float)colorBaseLerp / 100f);
		if (colorCustom != Color.white)
		{
			layer.diffuseRemapMax = Color.Lerp(layer.diffuseRemapMax, colorCustom, (float)colorCustomLerp / 100f);
		}
	}

	public Color GetColorBase()
	{
		// The getters apply the same black-to-white rule to values written straight into the
		// public fields.
		if (!(colorBase == new Color(0f, 0f, 0f, 0f)))
		{
			return colorBase;
		}
		return Color.white;
	}

	public Color GetColorCustom()
	{
		if (!(colorCustom == new Color(0f, 0f, 0f, 0f)))
		{
			return colorCustom;
		}
		return Color.white;
	}

	public int GetColorBaseLerp()
	{
		return colorBaseLerp;
	}

	public int GetColorCustomLerp()
	{
		return colorCustomLerp;
	}

	public string GetName()
	{
		return name;
	}

	public TerrainLayer GetTerrainLayer()
	{
		return layer;
	}
}
