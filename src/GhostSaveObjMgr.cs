using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Positions recorded for the ghost rider of a race.
/// </summary>
public class GhostSaveObjMgr
{
    public List<Vector3> ghostData = new List<Vector3>();

    public void ClearGhostData()
    {
        ghostData.Clear();
    }
}
