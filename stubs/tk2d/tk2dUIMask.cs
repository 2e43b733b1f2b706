// Stand-in for 2D Toolkit's tk2dUIMask: keeps its size; Build records the size it was built with.
using UnityEngine;

public class tk2dUIMask : MonoBehaviour
{
    public Vector2 size = new Vector2(1f, 1f);
    public Vector2 builtSize;

    public void Build()
    {
        builtSize = size;
    }
}
