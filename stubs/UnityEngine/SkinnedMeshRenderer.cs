// Stand-in for Unity's SkinnedMeshRenderer (UnityEngine): its shared material.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Component
    {
        public Material sharedMaterial;
    }
}
