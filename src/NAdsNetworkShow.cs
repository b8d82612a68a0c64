using UnityEngine;

/// <summary>
/// Has no behavior yet.
/// </summary>
public class NAdsNetworkShow : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    public void ShowChartboostInter()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
