// Stand-in for the EasyFontTextMesh text component: keeps its text.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
    public string text = "";
}
