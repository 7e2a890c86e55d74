/*
 * Holds up to five boxes and at most one box being opened at a time. A new opening is refused
 * while the current open box is still in the list; removing that box, or Check_CanUnlock finding
 * it gone, frees the slot. Removal also adds one to a statistics counter for the box.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RandomBoxContainer
{
    RandomBox openBox;
    List<RandomBox> randomBoxes = new List<RandomBox>();

    public RandomBoxContainer()
    {
    }

    public bool Process_ObtainBox(RandomBox box)
    {
        if (randomBoxes.Count < 5)
        {
            // Boxes are compared by reference later, so adding the same instance twice is allowed
            // and fills two slots.
            randomBoxes.Add(box);
            return true;
        }
        return false;
    }


    /// <summary>
    /// 클릭 버튼에 적용시키기
    /// </summary>
    public bool Process_OpeningBox(RandomBox box)
    {
        // A tracked box that has already been removed from the list does not block a new opening.
        if (openBox != null)
        {
            for (int i = 0; i < randomBoxes.Count; i++)
            {
                if (randomBoxes[i] == openBox)
                {
                    return false;
                }
            }
        }

        // box must not be null. A box that is already opening or has finished cannot start again.
        if (box.Check_CanOpen())
        {
            box.Progress_StartRandomBoxOpen();
            openBox = box;
            return true;
        }

        return false;
    }

    public bool Check_CanUnlock()
    {
        // Clears openBox as a side effect when it is no longer in the list, so later calls see the
        // slot free.
        if (openBox != null)
        {
            bool tIsExist = false;
            for (int i = 0; i < randomBoxes.Count; i++)
            {
                if (randomBoxes[i] == openBox)
                {
                    tIsExist = true;
                }
            }

            if (!tIsExist)
            {

                openBox = null;
            }
        }

        return openBox == null;
    }

    public bool Check_DismantlingFinish()
    {
        if(openBox == null)
        {
            return false;
        }

        // Only the tracked box is checked; Check_OpenFinishBoxExist scans every box instead.
        return openBox.Check_OpenFinish();
    }

    public bool Check_OpenFinishBoxExist()
    {
        bool tIsFinished;
        for (int i = 0; i < randomBoxes.Count; i++)
        {
            tIsFinished = randomBoxes[i].Check_OpenFinish();
            if (tIsFinished)
            {
                return tIsFinished;
            }
        }
        return false;
    }

    public bool Check_BoxIsOpenBox(RandomBox checkBox)
    {
        return openBox == checkBox;
    }

    public bool Check_CanObtainBox()
    {
        return randomBoxes.Count < 5;
    }

    public int Get_BoxAmount()
    {
        return randomBoxes.Count;
    }

    public int Get_BoxIndex(RandomBox box)
    {
        // -1 when the box is not held.
        return randomBoxes.IndexOf(box);
    }

    public RandomBox Get_RandomBox(int index)
    {
        // Indices past the end give null.
        if (index >= randomBoxes.Count)
        {
            return null;
        }

        return randomBoxes[index];
    }

    /// <summary>
    /// Clears openBox only when that box is removed. It also records an open in statistics, keyed
    /// through the box ID's extension method.
    /// </summary>
    public void Progress_RemoveBox(RandomBox box)
    {
        if (openBox == box)
            openBox = null;
        // The statistics entry is added even when the box was not in the list.
        randomBoxes.Remove(box);

        ItemDB.Get_CharacterDB().Add_StatisticsValue(((TYPE_KEY)box.Get_BoxID()).Get_BoxOpen(), 1);
    }

    public string Get_BoxSlotString()
    {
        // Example: three boxes give "3 / 5".
        return string.Format("{0} / 5", randomBoxes.Count);
    }
}
