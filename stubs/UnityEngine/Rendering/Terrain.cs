// Stand-in for UnityEngine.Terrain, TerrainData and TerrainLayer (Unity's engine is not available here): hold the values set.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Terrain : Behaviour
    {
        private TerrainData terrainDataValue;
        private ShadowCastingMode shadowCastingModeValue = ShadowCastingMode.TwoSided;
        private float heightmapPixelErrorValue = 5f;
        private bool drawTreesAndFoliageValue = true;
        private bool drawInstancedValue;

        public TerrainData terrainData
        {
            get { return terrainDataValue; }
            set { terrainDataValue = value; }
        }

        public ShadowCastingMode shadowCastingMode
        {
            get { return shadowCastingModeValue; }
            set { shadowCastingModeValue = value; }
        }

        public float heightmapPixelError
        {
            get { return heightmapPixelErrorValue; }
            set { heightmapPixelErrorValue = value; }
        }

        public bool drawTreesAndFoliage
        {
            get { return drawTreesAndFoliageValue; }
            set { drawTreesAndFoliageValue = value; }
        }

        public bool drawInstanced
        {
            get { return drawInstancedValue; }
            set { drawInstancedValue = value; }
        }
    }

    /// <summary>The terrain asset: its size (bounds are local, from the corner) and its layers.</summary>
    public class TerrainData : Object
    {
        private Vector3 sizeValue = new Vector3(1000f, 600f, 1000f);
        private TerrainLayer[] terrainLayersValue = new TerrainLayer[0];

        public Vector3 size
        {
            get { return sizeValue; }
            set { sizeValue = value; }
        }

        public Bounds bounds
        {
            // The box always spans the whole size from the corner, so the default (1000, 600,
            // 1000) is centred at (500, 300, 500). Unity takes this box's height from the
            // heightmap instead.
            get { return new Bounds(sizeValue * 0.5f, sizeValue); }
        }

        /// <summary>A copy of the layers, as Unity gives; assigning replaces them.</summary>
        public TerrainLayer[] terrainLayers
        {
            get { return (TerrainLayer[])terrainLayersValue.Clone(); }
            set { terrainLayersValue = value != null ? (TerrainLayer[])value.Clone() : new TerrainLayer[0]; }
        }
    }

    public class TerrainLayer : Object
    {
        private float smoothnessValue;
        private float metallicValue;
        private Vector4 diffuseRemapMaxValue = new Vector4(1f, 1f, 1f, 1f);

        public float smoothness
        {
            get { return smoothnessValue; }
            set { smoothnessValue = value; }
        }

        public float metallic
        {
            get { return metallicValue; }
            set { metallicValue = value; }
        }

        public Vector4 diffuseRemapMax
        {
            get { return diffuseRemapMaxValue; }
            set { diffuseRemapMaxValue = value; }
        }
    }
}
