// Stand-in for Unity's HideInInspector attribute (UnityEngine): an editor hint, no effect here.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HideInInspector : System.Attribute
    {
    }
}
