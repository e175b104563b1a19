// Stand-in for UnityEngine.Renderer, MeshRenderer, MeshFilter and Mesh (Unity's engine is not available here): hold the materials and mesh set.
using UnityEngine.Rendering;

namespace UnityEngine
{
    /// <summary>Holds the materials and settings of something drawn; nothing is drawn here.</summary>
    public class Renderer : Component
    {
        private bool isEnabled = true;
        private Material[] materialSlots = new Material[0];
        private ShadowCastingMode shadowCastingModeValue = ShadowCastingMode.On;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        public ShadowCastingMode shadowCastingMode
        {
            get { return shadowCastingModeValue; }
            set { shadowCastingModeValue = value; }
        }

        /// <summary>A copy of the material slots, as Unity gives; assigning replaces them.</summary>
        public Material[] sharedMaterials
        {
            get { return (Material[])materialSlots.Clone(); }
            set { materialSlots = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        public Material sharedMaterial
        {
            get { return materialSlots.Length > 0 ? materialSlots[0] : null; }
            set { SetFirstSlot(value); }
        }

        /// <summary>The renderer's own copies of its materials: made on first use, as Unity does.</summary>
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < materialSlots.Length; i++)
                {
                    materialSlots[i] = OwnInstance(materialSlots[i]);
                }
                return (Material[])materialSlots.Clone();
            }
            set { sharedMaterials = value; }
        }

        public Material material
        {
            get
            {
                if (materialSlots.Length == 0) { return null; }
                materialSlots[0] = OwnInstance(materialSlots[0]);
                return materialSlots[0];
            }
            set { SetFirstSlot(value); }
        }

        /// <summary>The world-space box around the local bounds, through the transform.</summary>
        public Bounds bounds
        {
            get
            {
                Bounds local = GetLocalBounds();
                Vector3 min = local.min;
                Vector3 max = local.max;
                Bounds world = new Bounds(transform.TransformPoint(min), Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z);
                    world.Encapsulate(transform.TransformPoint(corner));
                }
                return world;
            }
        }

        /// <summary>Bounds in the object's own space; a renderer without a mesh has an empty box at its origin.</summary>
        internal virtual Bounds GetLocalBounds()
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }

        private void SetFirstSlot(Material _value)
        {
            if (materialSlots.Length == 0)
            {
                materialSlots = new Material[] { _value };
            }
            else
            {
                materialSlots[0] = _value;
            }
        }

        private Material OwnInstance(Material _value)
        {
            if (ReferenceEquals(_value, null) || ReferenceEquals(_value.instanceOwner, this)) { return _value; }
            Material instance = new Material(_value);
            instance.name = _value.name + " (Instance)";
            instance.instanceOwner = this;
            return instance;
        }
    }

    public class MeshRenderer : Renderer
    {
        internal override Bounds GetLocalBounds()
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            if (filter != null && filter.sharedMesh != null)
            {
                return filter.sharedMesh.bounds;
            }
            return base.GetLocalBounds();
        }
    }

    public class MeshFilter : Component
    {
        private Mesh meshValue;

        public Mesh sharedMesh
        {
            get { return meshValue; }
            set { meshValue = value; }
        }

        public Mesh mesh
        {
            get { return meshValue; }
            set { meshValue = value; }
        }
    }

    /// <summary>A blank mesh: only its name and bounds are kept.</summary>
    public class Mesh : Object
    {
        private Bounds boundsValue = new Bounds(Vector3.zero, Vector3.zero);

        public Mesh()
        {
        }

        public Bounds bounds
        {
            get { return boundsValue; }
            set { boundsValue = value; }
        }
    }
}
