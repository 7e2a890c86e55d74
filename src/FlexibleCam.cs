using UnityEngine;

/// <summary>
/// A rider's follow camera, whose field of view widens with the rider count and while boosting.
/// </summary>
public class FlexibleCam : MonoBehaviour
{
    public void SetCameraFileOfView(int riderCount)
    {
    }

    public void SetBoostCameraFiledOfView(int riderCount)
    {
    }

    public void PlayArrivalCamera()
    {
    }
}
