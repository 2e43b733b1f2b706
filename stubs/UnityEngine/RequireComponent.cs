// Stand-in for Unity's RequireComponent attribute (UnityEngine): AddComponent adds the required type too.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : System.Attribute
    {
        public System.Type m_Type0;

        public RequireComponent(System.Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
