/// <summary>
/// Scene keys; KeyValue holds the scene name that is loaded.
/// </summary>
public enum KEY_SCENE_LIST
{
    [KeyValue("Title")]
    KEY_TITLE_SCENE,
    [KeyValue("CharacterSelect")]
    KEY_SELECT_SCENE,
    [KeyValue("Home")]
    KEY_HOME_SCENE,
    [KeyValue("Loading")]
    KEY_LOADING_SCENE,
    [KeyValue("Tutorial")]
    KEY_TUTORIAL_SCENE,
    [KeyValue("SoloPlay")]
    KEY_SOLO_PLAY_SCENE,
    [KeyValue("GhostPlay")]
    KEY_GHOST_PLAY_SCENE,
    [KeyValue("MultyPlayerCharSetting")]
    KEY_MULTY_PLAYER_CHAR_SETTING_SCENE,
}
