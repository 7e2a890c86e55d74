/*
 * Keeps the race scene's camera bases, set in the inspector, behind a static instance that Awake
 * sets. A base is fetched by player number, or all are destroyed together.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The players' camera bases in the race scene.
/// </summary>
public class CameraMgr : MonoBehaviour
{
    static CameraMgr instance;

    public static CameraMgr Instance
    {
        get { return instance; }
    }

    [SerializeField]
    private List<CamBasePos> camBasePosList = new List<CamBasePos>();

    void Awake()
    {
        instance = this;
    }

    public CamBasePos GetCamBasePos(PlayerNum playerNum)
    {
        // Player number 1 reads index 0.
        return camBasePosList[(int)playerNum - 1];
    }

    public void DestroyAllCamera()
    {
        for (int i = 0; i < camBasePosList.Count; i++)
        {
            Destroy(camBasePosList[i].gameObject);
        }
        camBasePosList.Clear();
    }
}
