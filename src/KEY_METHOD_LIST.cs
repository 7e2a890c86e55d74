/// <summary>
/// Method names that the scenes invoke by name.
/// </summary>
public enum KEY_METHOD_LIST
{
    [KeyValue("FadeOut")]
    KEY_FADE_OUT,
    [KeyValue("LoadNextScene")]
    KEY_LOAD_NEXT_SCENE,
}
