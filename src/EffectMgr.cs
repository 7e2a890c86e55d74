using UnityEngine;

/// <summary>
/// Fires the race scene's effects on objects. Each effect's prefab path and life time come from
/// the Effect table; a life time of 0 keeps the effect until DeadSelf.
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

    /// <summary>
    /// Makes the effect as a child of the target at the offset.
    /// </summary>
    public EffectObj FireEffect(EFFECT_TYPE type, GameObject target, Vector3 offset)
    {
        TableManager tableManager = TableManager.GetInstance();
        GameObject effectObj = GameObject.Instantiate(Resources.Load(tableManager.Get_EffectPath(type))) as GameObject;
        effectObj.transform.parent = target.transform;
        effectObj.transform.localPosition = offset;
        EffectObj effectComp = effectObj.AddComponent<EffectObj>();
        float lifeTime = tableManager.Get_EffectLifeTime(type);
        if (lifeTime > 0.0f)
        {
            effectComp.Invoke("DeadSelf", lifeTime);
        }
        return effectComp;
    }
}
