using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using static SpaceCraft.Host.SceneBuilder;

namespace SpaceCraft.Host
{
    /// <summary>
    /// What makes the environment follow the terraformation in the game scene: the global values that blend the
    /// start and end environments up to the blue sky stage (and toward night) for EnvironmentUpdater, and the colour
    /// grading of its global volume, which the blended environments shift.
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
        }
    }
}
