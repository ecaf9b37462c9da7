// Stand-in for the Unity engine: renderers and mesh filters (materials and bounds kept as data).
namespace UnityEngine
{
    public class Renderer : Component
    {
        bool enabledField = true;
        Material[] mats;
        bool boundsSet;
        Bounds boundsField;

        public bool enabled { get { return enabledField; } set { enabledField = value; } }
        public int sortingOrder { get; set; }

        public Material sharedMaterial
        {
            get { return mats != null && mats.Length > 0 ? mats[0] : null; }
            set { if (mats == null || mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }
        // Unity gives each renderer its own copy the first time `material` is read.
        public Material material
        {
            get
            {
                Material m = sharedMaterial;
                if (m == null) sharedMaterial = m = new Material((Shader)null) { name = name };
                return m;
            }
            set { sharedMaterial = value; }
        }
        public Material[] materials
        {
            get { if (mats == null || mats.Length == 0) { Material m = material; } return mats; }
            set { mats = value; }
        }

        // Unit cube at the transform, scaled, unless the bounds were set.
        public Bounds bounds
        {
            get
            {
                if (boundsSet) return boundsField;
                MeshFilter mf = gameObject.GetComponent<MeshFilter>();
                Mesh mesh = this is SkinnedMeshRenderer s && s.sharedMesh != null ? s.sharedMesh : mf?.sharedMesh;
                Vector3 c = Vector3.zero, h = new Vector3(0.5f, 0.5f, 0.5f);
                if (mesh != null && mesh.bounds.size != Vector3.zero) { c = mesh.bounds.center; h = mesh.bounds.extents; }
                Bounds b = new Bounds(transform.TransformPoint(c - h), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
                return b;
            }
            set { boundsField = value; boundsSet = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform rootBone;
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
    }
}
