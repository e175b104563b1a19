/*
 * Gives the planet and its atmosphere their own material copies, then every 0.05 s after a delay
 * blends their colours from the original values toward the final ones by a growing factor.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class TrailerPlanetChanging : MonoBehaviour
    {
        public float changeSpeed;
        public float delay;
        public MeshRenderer planet;
        public MeshRenderer atmosphere;
        private float startTime;
        private float changeFactor;

        [ColorUsage(true, true)]
        public Color atmosphereFinalColor;
        public Color waterFinalColor;
        public Color baseFinalColor;
        public Color cloudsFinalColor;
        private Color origAtmoPlanet;
        private Color origWaterColor;
        private Color origAtmo;
        private Color origBaseColor;
        private Color origCloudsColor;

        public bool loop = false;
        void Start()
        {
            var spLists = new System.Collections.Generic.List<Material>(planet.sharedMaterials.Length);
            // Only a copy of the first material is assigned, so the colour changes below do not
            // reach the source material, and each renderer is left with a single material.
            Material mat = new Material(planet.sharedMaterials[0]);
            spLists.Add(mat);
            planet.sharedMaterials = spLists.ToArray();

            var spLists2 = new System.Collections.Generic.List<Material>(atmosphere.sharedMaterials.Length);
            Material mat2 = new Material(atmosphere.sharedMaterials[0]);
            spLists2.Add(mat2);
            atmosphere.sharedMaterials = spLists2.ToArray();

        
            origAtmoPlanet = planet.sharedMaterials[0].GetColor("_AtmosphereColor");
            origWaterColor = planet.sharedMaterials[0].GetColor("_WaterColor");
            origBaseColor = planet.sharedMaterials[0].GetColor("_BaseColormodifier");
            origCloudsColor = planet.sharedMaterials[0].GetColor("_ColorA");
            origAtmo = atmosphere.sharedMaterials[0].GetColor("_AtmosphereColor");
            startTime = Time.time;
            StartCoroutine(UpdateTerraformation(0.05f));
        }
        private System.Collections.IEnumerator UpdateTerraformation(float timeRepeat)
        {
            while (true)
            {
                if (Time.time > startTime + delay)
                {

                    planet.sharedMaterials[0].SetColor("_AtmosphereColor", Color.Lerp(origAtmoPlanet, atmosphereFinalColor, changeFactor));
                    planet.sharedMaterials[0].SetColor("_WaterColor", Color.Lerp(origWaterColor, waterFinalColor, changeFactor));
                    planet.sharedMaterials[0].SetColor("_BaseColormodifier", Color.Lerp(origBaseColor, baseFinalColor, changeFactor));

                    // This blend uses the same factor, so the atmosphere reaches its final
                    // colour together with the planet.
                    atmosphere.sharedMaterials[0].SetColor("_AtmosphereColor", Color.Lerp(origAtmo, atmosphereFinalColor, changeFactor));
                    // Color.Lerp clamps the factor at 1, so once the factor reaches 1 the final
                    // colours hold. With changeSpeed 0.01, that takes 100 ticks, about 5 s.
                    changeFactor += changeSpeed;
                }
                // With looping on, the factor restarts at 0 only after reaching 2, so the final
                // colours hold for about as long as the blend took before everything snaps back to
                // the original colours.
                if (loop && changeFactor >= 2)
                {
                    changeFactor = 0;

                }
                yield return new WaitForSeconds(timeRepeat);
            }
        }
    }
}
