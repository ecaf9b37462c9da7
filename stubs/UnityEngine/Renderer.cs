// Stand-in for the Unity engine: renderers and mesh filters (materials and bounds kept as data).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] mats;
        [System.NonSerialized] bool ownMaterial;

        public Material sharedMaterial
        {
            get { return mats != null && mats.Length > 0 ? mats[0] : null; }
            set { if (mats == null || mats.Length == 0) mats = new Material[1]; mats[0] = value; ownMaterial = false; }
        }
        // Unity gives each renderer its own copy the first time `material` is read (a copy shares nothing with the original).
        public Material material
        {
            get
            {
                Material m = sharedMaterial;
                if (!ownMaterial) { sharedMaterial = m = m == null ? new Material { name = name } : new Material(m); ownMaterial = true; }
                return m;
            }
        }
        public Material[] materials
        {
            get { if (mats == null || mats.Length == 0) { Material m = material; } return mats; }
        }

        // Unit cube at the transform, scaled by the mesh's bounds when it has some.
        public Bounds bounds
        {
            get
            {
                MeshFilter mf = gameObject.GetComponent<MeshFilter>();
                Mesh mesh = this is SkinnedMeshRenderer s && s.sharedMesh != null ? s.sharedMesh : mf?.sharedMesh;
                Vector3 c = Vector3.zero, h = new Vector3(0.5f, 0.5f, 0.5f);
                if (mesh != null && mesh.bounds.size != Vector3.zero) { c = mesh.bounds.center; h = mesh.bounds.extents; }
                Bounds b = new Bounds(transform.TransformPoint(c - h), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
                return b;
            }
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
        public Mesh mesh { set { sharedMesh = value; } }
    }
}
