// Stand-in for UnityEngine.Light and ReflectionProbe (Unity's engine is not available here): hold the values set.
namespace UnityEngine
{
    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        /// <summary>
        /// Unity's LightType also has area kinds after Point, which this stub lacks.
        /// </summary>
        Point = 2
    }

    public enum LightShadows
    {
        None = 0,
        Hard = 1,
        Soft = 2
    }

    public class Light : Behaviour
    {
        private float intensityValue = 1f;
        private Color colorValue = Color.white;
        private LightType typeValue = LightType.Point;
        private float rangeValue = 10f;
        private LightShadows shadowsValue = LightShadows.None;

        public float intensity
        {
            get { return intensityValue; }
            set { intensityValue = value; }
        }

        public Color color
        {
            get { return colorValue; }
            set { colorValue = value; }
        }

        public LightType type
        {
            get { return typeValue; }
            set { typeValue = value; }
        }

        public float range
        {
            get { return rangeValue; }
            set { rangeValue = value; }
        }

        public LightShadows shadows
        {
            get { return shadowsValue; }
            set { shadowsValue = value; }
        }
    }

    public class ReflectionProbe : Behaviour
    {
        private int renderCount;

        /// <summary>Nothing is rendered; gives an id for the request, as Unity does.</summary>
        public int RenderProbe()
        {
            renderCount++;
            return renderCount;
        }
    }
}
