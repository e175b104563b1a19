/*
 * Recolors the title-screen planet and its atmosphere to reflect a terraformation value. Start
 * replaces each renderer's first shared material with a private copy and records the starting
 * shader colors. SetColors, called when a save row is hovered, blends from those starting colors
 * toward the configured final colors in steps set by the terraform stages' start values, so it
 * needs Start to have run first.
 */
using SpaceCraft;
using UnityEngine;

namespace SpaceCraft
{
    public class IntroChangePlanet : MonoBehaviour
    {
        public MeshRenderer planet;
        public MeshRenderer atmosphere;
        [ColorUsageAttribute(true, true)]
        public Color atmosphereFinalColor;
        public Color waterFinalColor;
        public Color baseFinalColor;
        Color origAtmoPlanet;
        Color origWaterColor;
        Color origAtmo;
        Color origBaseColor;
        Color origCloudsColor;
        public TerraformStage stageBlueSky;
        public TerraformStage stageClouds;
        public TerraformStage stageWater;
        public TerraformStage stageMoss;
        public TerraformStage stageTrees;

        // Start is called before the first frame update
        void Start()
        {
            // The renderer ends up with only this one copied material, so the shader edits in
            // SetColors do not change the original material asset.
            System.Collections.Generic.List<Material> materialsPlanet = new System.Collections.Generic.List<Material>(planet.sharedMaterials.Length);
            Material instancePlanet = new Material(planet.sharedMaterials[0]);
            materialsPlanet.Add(instancePlanet);
            planet.sharedMaterials = materialsPlanet.ToArray();

            System.Collections.Generic.List<Material> materialsAtmosphere = new System.Collections.Generic.List<Material>(atmosphere.sharedMaterials.Length);
            Material instanceAtmosphere = new Material(atmosphere.sharedMaterials[0]);
            materialsAtmosphere.Add(instanceAtmosphere);
            atmosphere.sharedMaterials = materialsAtmosphere.ToArray();

            origAtmoPlanet = planet.sharedMaterials[0].GetColor("_AtmosphereColor");
            origWaterColor = planet.sharedMaterials[0].GetColor("_WaterColor");
            origBaseColor = planet.sharedMaterials[0].GetColor("_BaseColormodifier");
            origCloudsColor = planet.sharedMaterials[0].GetColor("_ColorA");

            origAtmo = atmosphere.sharedMaterials[0].GetColor("_AtmosphereColor");
        }

        public void SetColors(float _terraformValue)
        {
            // The stages are tested from trees down to blue sky, and the first start value that is
            // exceeded sets t to 1, 0.8, 0.5, 0.25 or 0. A value past the water start but not past
            // the moss start gives 0.5, which is halfway to the final atmosphere color.
            float t = 0f;
            if (_terraformValue > stageTrees.GetStageStartValue())
            {
                t = 1f;
            }
            else if (_terraformValue > stageMoss.GetStageStartValue())
            {
                t = 0.8f;
            }
            else if (_terraformValue > stageWater.GetStageStartValue())
            {
                t = 0.5f;
            }
            else if (_terraformValue > stageBlueSky.GetStageStartValue())
            {
                t = 0.25f;
            }

            planet.sharedMaterials[0].SetColor("_AtmosphereColor", Color.Lerp(origAtmoPlanet, atmosphereFinalColor, t));
            atmosphere.sharedMaterials[0].SetColor("_AtmosphereColor", Color.Lerp(origAtmo, atmosphereFinalColor, t));

            // The ground color stays at its original value until moss, moves halfway past the moss
            // start and reaches the final color past the trees start.
            float t2 = _terraformValue > stageMoss.GetStageStartValue() ? 0.5f : 0f;
            t2 = _terraformValue > stageTrees.GetStageStartValue() ? 1f : t2;
            planet.sharedMaterials[0].SetColor("_BaseColormodifier", Color.Lerp(origBaseColor, baseFinalColor, t2));

            // The clouds keep their original RGB, and only their alpha switches between 0.1 and
            // 0.3.
            float alphaCloud = _terraformValue > stageClouds.GetStageStartValue() ? 0.3f : 0.1f;
            planet.sharedMaterials[0].SetColor("_ColorA", new Color(origCloudsColor.r, origCloudsColor.g, origCloudsColor.b, alphaCloud));

            // Water is switched on past the water stage, while its color is set to the final color
            // for any value.
            float t3 = _terraformValue > stageWater.GetStageStartValue() ? 1f : 0f;
            planet.sharedMaterials[0].SetFloat("_EnableWater", t3);
            planet.sharedMaterials[0].SetColor("_WaterColor", Color.Lerp(origWaterColor, waterFinalColor, 1f));
        }
    }
}
