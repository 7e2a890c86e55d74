/*
 * Routes statistic increments to the receivers registered for a key, then repeats the increment
 * for the table's upper key. A value therefore rolls up through a chain of parent statistics until
 * a key has no parent.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class StatisticsObserver
{
    Dictionary<E_STATISTICS_KEY, List<IReciver>> observer = new Dictionary<E_STATISTICS_KEY, List<IReciver>>();

    public StatisticsObserver()
    {

    }

    public void Add_Reciver(int key, IReciver reciver)
    {
        Add_Reciver((E_STATISTICS_KEY)key, reciver);
    }
    public void Add_Reciver(E_STATISTICS_KEY key, IReciver reciver)
    {
        // NONE is never registered, updated or removed.
        if(key == E_STATISTICS_KEY.NONE)
        {
            return;
        }

        if(!observer.ContainsKey(key))
        {
            observer.Add(key, new List<IReciver>());
        }

        // The same receiver is kept once per key, even if it is added again.
        if(!observer[key].Contains(reciver))
        {
            observer[key].Add(reciver);
        }
    }

    public void Remove_Reciver(int key, IReciver reciver)
    {
        Remove_Reciver((E_STATISTICS_KEY)key, reciver);
    }
    public void Remove_Reciver(E_STATISTICS_KEY key, IReciver reciver)
    {
        if (key == E_STATISTICS_KEY.NONE)
        {
            return;
        }

        if (observer.ContainsKey(key))
        {
            // An emptied list stays registered, so Add_Value still proceeds for that key.
            observer[key].Remove(reciver);
        }
    }

    public void Add_Value(int key, float value) { Add_Value((E_STATISTICS_KEY)key, value); }
    public void Add_Value(E_STATISTICS_KEY key, float value)
    {
        if (key == E_STATISTICS_KEY.NONE)
        {
            return;
        }

        if (!observer.ContainsKey(key))
        {
            // A key with no list stops here before the upper key is looked up, so its parents get
            // nothing.
            return;
        }


        int tUpperKey = TableManager.GetInstance().Get_UpperKey((int)key);
        
        for (int i = 0; i < observer[key].Count; i++)
        {
            observer[key][i].Set_ValueChange(value);
        }

        if (tUpperKey != 0)
        {
            // Example: a key whose upper key is K updates its own receivers, then K's, then those
            // of K's parent, until the upper key is 0.
            Add_Value(tUpperKey, value);
        }
    }
}
