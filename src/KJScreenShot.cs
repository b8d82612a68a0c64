using UnityEngine;

/// <summary>
/// Added beside AdManagerUnity; nothing calls into it.
/// </summary>
public class KJScreenShot : MonoBehaviour
{
}
