// Stand-in for Unity's AudioClip (UnityEngine): a named, silent clip.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
