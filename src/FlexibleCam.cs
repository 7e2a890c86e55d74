using Defines;
using UnityEngine;

/// <summary>
/// A rider's follow camera, whose field of view widens with the rider count and while boosting.
/// </summary>
public class FlexibleCam : MonoBehaviour
{
    static readonly float[] camFieldOfView = { CamDefine.camFieldOfView1P, CamDefine.camFieldOfView2P, CamDefine.camFieldOfView3P, CamDefine.camFieldOfView4P };
    static readonly float[] boostFieldOfView = { CamDefine.boostFieldOfView1P, CamDefine.boostFieldOfView2P, CamDefine.boostFieldOfView3P, CamDefine.boostFieldOfView4P };

    public float fieldOfView;

    void Start()
    {
        SetCameraFileOfView(DownHillRider.Instance.GetRiderCount());
    }

    public void SetCameraFileOfView(int riderCount)
    {
        fieldOfView = camFieldOfView[riderCount - 1];
    }

    public void SetBoostCameraFiledOfView(int riderCount)
    {
        fieldOfView = boostFieldOfView[riderCount - 1];
    }

    /// <summary>
    /// At the goal the camera looks at the rider from close by, as in the versus scene.
    /// </summary>
    public void PlayArrivalCamera()
    {
        fieldOfView = CamDefine.VScamFiledOfView;
    }
}
