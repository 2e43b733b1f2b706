// Stand-in for 2D Toolkit's tk2dUIMask: keeps its size; Build has nothing to draw.
using UnityEngine;

public class tk2dUIMask : MonoBehaviour
{
    public Vector2 size = new Vector2(1f, 1f);

    public void Build()
    {
    }
}
