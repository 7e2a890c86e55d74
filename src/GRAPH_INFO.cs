/// <summary>
/// Graph kinds take 1 to 3 after NONE 0, while RENDERQ_NONE is 100 and RENDERQ is 3500, so the
/// values are not contiguous.
/// </summary>
public enum GRAPH_INFO
{
    NONE = 0,
    GRAPH_POWER,
    GRAPH_SPEED,
    GRAPH_TECHNIC,
    RENDERQ_NONE = 100,
    RENDERQ = 3500,
}
