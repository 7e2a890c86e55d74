using UnityEngine;

/// <summary>
/// Fires the race scene's effects on objects.
/// </summary>
public class EffectMgr
{
    public enum EFFECT_TYPE
    {
        PLAYSCENE_BOOSTER,
        PLAYSCENE_RIDE_JUMP_END,
    }

    static EffectMgr instance;

    public static EffectMgr GetInstance()
    {
        if (instance == null)
        {
            instance = new EffectMgr();
        }
        return instance;
    }

    public EffectObj FireEffect(EFFECT_TYPE type, GameObject target, Vector3 offset)
    {
        return null;
    }
}
