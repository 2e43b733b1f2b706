// Stand-in for Unity's TextMesh (UnityEngine): its text.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text = "";
    }
}
