using System;
using System.Collections.Generic;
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

    Dictionary<EFFECT_TYPE, string[]> dicEffect = new Dictionary<EFFECT_TYPE, string[]>();

    public static EffectMgr GetInstance()
    {
        if (instance == null)
        {
            instance = new EffectMgr();
            instance.Load_EffectTable();
        }
        return instance;
    }

    void Load_EffectTable()
    {
        TextAsset table = Resources.Load("Tables/Effect") as TextAsset;
        string[] lines = table.text.Replace("\r", "").Split('\n');
        // Type,Path,LifeTime
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split(',');
            if (cells.Length == 3)
            {
                dicEffect[(EFFECT_TYPE)Enum.Parse(typeof(EFFECT_TYPE), cells[0])] = cells;
            }
        }
    }

    /// <summary>
    /// Makes the effect as a child of the target at the offset.
    /// </summary>
    public EffectObj FireEffect(EFFECT_TYPE type, GameObject target, Vector3 offset)
    {
        string[] effect = dicEffect[type];
        GameObject effectObj = GameObject.Instantiate(Resources.Load(effect[1])) as GameObject;
        effectObj.transform.parent = target.transform;
        effectObj.transform.localPosition = offset;
        EffectObj effectComp = effectObj.AddComponent<EffectObj>();
        float lifeTime = float.Parse(effect[2], System.Globalization.CultureInfo.InvariantCulture);
        if (lifeTime > 0.0f)
        {
            effectComp.Invoke("DeadSelf", lifeTime);
        }
        return effectComp;
    }
}
