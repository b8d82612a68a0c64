using UnityEngine;

/// <summary>
/// Records the local position at Start, so TweenBackOldPos can return the object there.
/// </summary>
public class NStartPos : MonoBehaviour
{
    public Vector3 oldPos;
    // Use this for initialization
    void Start()
    {
        oldPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
