/*
 * Lives on a GameObject and tells loading screens the next scene's name and the world map name.
 */
using UnityEngine;

/// <summary>
/// Carried across a scene load to tell the loading screens which scene comes next.
/// </summary>
public class NextSceneInfo : MonoBehaviour
{
    public enum NextScene
    {
        [KeyValue("Tutorial")]
        NextScene_Tutorial,
        /// <summary>
        /// GetNextSceneName returns this KeyValue string, "PVE4Play", not the member's own name.
        /// </summary>
        [KeyValue("PVE4Play")]
        NextScene_PVE4Play,
        [KeyValue("WorldGrandPrix")]
        NextScene_WorldGrandPrix,
        [KeyValue("FreeMode")]
        NextScene_FreeMode,
    }

    [SerializeField]
    private NextScene nextScene;

    [SerializeField]
    private string worldMapName = "World_0";

    public void SetNextScene(NextScene scene)
    {
        nextScene = scene;
    }

    public bool Check_NextScene(NextScene scene)
    {
        return nextScene == scene;
    }

    public string GetNextSceneName()
    {
        return KeyEnum.GetKeyValue(nextScene);
    }

    public string Get_WorldMapName()
    {
        return worldMapName;
    }
}
