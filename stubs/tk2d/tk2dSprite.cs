// Stand-in for 2D Toolkit's tk2dSprite: keeps the sprite name and colour; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName = "";
    public Color color = new Color(1f, 1f, 1f, 1f);

    public void SetSprite(string name) { spriteName = name; }
}
