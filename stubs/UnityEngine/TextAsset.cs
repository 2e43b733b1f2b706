// Stand-in for Unity's TextAsset (UnityEngine).
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string content;

        public TextAsset(string text) { content = text; }

        public string text { get { return content; } }
    }
}
