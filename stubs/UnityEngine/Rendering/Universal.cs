// Stand-in for UnityEngine.Rendering.Universal.ColorAdjustments and the Experimental 2D namespace (Unity's engine is not available here).
using UnityEngine.Rendering;

namespace UnityEngine.Rendering.Universal
{
    /// <summary>The colour grading effect, with Unity's default values and ranges.</summary>
    public class ColorAdjustments : VolumeComponent
    {
        public FloatParameter postExposure = new FloatParameter(0f);
        public ClampedFloatParameter contrast = new ClampedFloatParameter(0f, -100f, 100f);
        public ClampedFloatParameter hueShift = new ClampedFloatParameter(0f, -180f, 180f);
    }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    /// <summary>A 2D light; src only imports the namespace, so the light keeps nothing.</summary>
    public class Light2D : Behaviour
    {
    }
}
