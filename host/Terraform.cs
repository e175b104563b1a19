using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using static SpaceCraft.Host.SceneBuilder;

namespace SpaceCraft.Host
{
    /// <summary>
    /// What makes the environment follow the terraformation in the game scene: the global values that blend the
    /// start and end environments up to the blue sky stage (and toward night) for EnvironmentUpdater, the colour
    /// grading of its global volume, which the blended environments shift, and the clouds; in the planet scene, the
    /// lake that rises, its ice sheet, a sign of the blue sky stage and another planet in the sky.
    /// </summary>
    public static class Terraform
    {
        public static void Build()
        {
            EnvironmentUpdater updater = Object.FindObjectOfType<EnvironmentUpdater>();
            VolumeProfile profile = updater.globalVolume.profile;
            if (!profile.Has<ColorAdjustments>())
            {
                profile.Add<ColorAdjustments>(true);
            }

            EnvironmentGlobalValues global = Make<EnvironmentGlobalValues>("EnvironmentGlobalValues");
            global.updateTimer = 1f;
            global.blueSkyTerraformStage = GameData.Stage("BlueSky");
            global.envDataStart = Resources.Load<EnvironmentVolumeVariables>("Environment/Start");
            global.envDataEnd = Resources.Load<EnvironmentVolumeVariables>("Environment/End");
            global.envDataNight = Resources.Load<EnvironmentVolumeVariables>("Environment/Night");
            // The clouds fade in toward the rain stage.
            CloudsHandler clouds = Make<CloudsHandler>("Clouds");
            clouds.startCloudsTerraStage = GameData.Stage("Clouds");
            clouds.fullCloudsTerraStage = GameData.Stage("Rain");
            clouds.cloudsParticles = new List<ParticleSystem> { Go("CloudsParticles", clouds.gameObject).AddComponent<ParticleSystem>() };
        }

        /// <summary>
        /// In the planet scene: the lake rises from the liquid water stage to the lakes stage, under an ice sheet that is
        /// gone past the liquid water stage; another planet hangs far in the sky, its colour tinted by the environment.
        /// </summary>
        public static void PlanetParts(GameObject _lake)
        {
            WorldUnitPositioning positioning = Add<WorldUnitPositioning>(_lake);
            positioning.startTerraformStage = GameData.Stage("Water");
            positioning.endTerraformStage = GameData.Stage("Lakes");
            positioning.startPosition = _lake.transform.position;
            positioning.endPosition = _lake.transform.position + new Vector3(0f, 3f, 0f);
            GameObject ice = Go("IceSheet", _lake);
            ice.transform.localPosition = new Vector3(0f, 2f, 0f);
            HideDependingOnTerraStage hide = Add<HideDependingOnTerraStage>(ice);
            hide.hideIfGreater = true;
            hide.terraformStage = GameData.Stage("Water");
            hide.hideQuickerAsPossible = true;
            GameObject planet = Go("OtherPlanet");
            planet.transform.position = new Vector3(1000f, 2500f, 4000f);
            planet.transform.localScale = new Vector3(300f, 300f, 300f);
            planet.AddComponent<MeshFilter>().sharedMesh = Resources.Load<Mesh>("Art/Sphere");
            planet.AddComponent<MeshRenderer>().sharedMaterial = Resources.Load<Material>("Art/OtherPlanet");
            Add<EnvironmentOtherPlanet>(planet);
        }

        /// <summary>Beside a landing site, a sign that shows the blue sky stage's value when aimed at.</summary>
        public static void PlaceStageSign(Vector3 _site)
        {
            GameObject sign = Go("StageSign");
            sign.transform.position = _site + new Vector3(-3f, 0f, -6f);
            BoxCollider signCollider = sign.AddComponent<BoxCollider>();
            signCollider.center = new Vector3(0f, 1f, 0f);
            signCollider.size = new Vector3(1f, 2f, 0.2f);
            ActionDisplayTextAndTerraValu display = Add<ActionDisplayTextAndTerraValu>(sign);
            display.localizedStringId = "TERRASTAGE_BlueSky";
            display.terraStage = GameData.Stage("BlueSky");
        }
    }
}
