using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
public class StatisticsContainer
{
    [OptionalField]
    Dictionary<E_STATISTICS_KEY, StatisticsData> statisticsList = new Dictionary<E_STATISTICS_KEY, StatisticsData>();

    [OptionalField]
    StatisticsObserver statisticsObserver = new StatisticsObserver();


    public StatisticsContainer()
    {

    }

    /// <summary>
    /// Runs before field values are restored, so an older save that lacks a field keeps these.
    /// </summary>
    [OnDeserializing]
    void Init_MissingFields(StreamingContext sc)
    {
        statisticsList = new Dictionary<E_STATISTICS_KEY, StatisticsData>();
        statisticsObserver = new StatisticsObserver();
    }

    /// <summary>
    /// Adds any key from the table missing from older saves, leaving existing values as they are.
    /// Entries of a save without the observer subscribe to the new one; Add_Reciver skips those
    /// already subscribed.
    /// </summary>
    public void Init_StatisticsContainer()
    {
        Dictionary<int, StatisticsKey> dicStatistics = TableManager.GetInstance().dicStatistics;
        foreach (var key in dicStatistics)
        {
            if (!statisticsList.ContainsKey((E_STATISTICS_KEY)key.Key))
            {
                Add_Data((E_STATISTICS_KEY)key.Key, new StatisticsData());
            }
        }
        foreach (var data in statisticsList)
        {
            statisticsObserver.Add_Reciver(data.Key, data.Value);
        }
    }

    /// <summary>
    /// Each data entry subscribes itself, so Add_Value reaches it through the observer.
    /// </summary>
    void Add_Data(E_STATISTICS_KEY key, StatisticsData data)
    {
        if (!statisticsList.ContainsKey(key))
        {
            statisticsList.Add(key, data);
            statisticsObserver.Add_Reciver(key, data);
        }
    }

    public void Add_Reciver(E_STATISTICS_KEY key,IReciver data)
    {
        statisticsObserver.Add_Reciver(key, data);
    }

    public void Remove_Reciver(E_STATISTICS_KEY key, IReciver reciver)
    {
        statisticsObserver.Remove_Reciver(key, reciver);
    }

    public int Get_Value(E_STATISTICS_KEY key)
    {
        if (statisticsList.ContainsKey(key))
        {
            // Values accumulate as float and are read truncated.
            return (int)statisticsList[key].value;
        }

        return 0;
    }

    public void Add_Value(E_STATISTICS_KEY key, int value) { Add_Value(key, (float)value); }
    public void Add_Value(E_STATISTICS_KEY key, float value)
    {
        statisticsObserver.Add_Value(key, value);
    }
}
#region StatisticsData
/// <summary>
/// Accumulates every change sent to it.
/// </summary>
[Serializable]
public class StatisticsData : IReciver
{
    public float value;
    public StatisticsData()
    {
        value = 0;
    }

    public void Set_ValueChange(float tValue)
    {
        value += tValue;
    }
}
#endregion
