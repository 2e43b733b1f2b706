using UnityEngine;

/// <summary>
/// The menu background. Nothing is called on it.
/// </summary>
public class BackgroundEffect : MonoBehaviour
{
}
