/*
 * Holds the player's saved profile: unlocked characters, the last played character, tutorial
 * progress, a timer for the next character pick, and graphics, sound and language options.
 * Tutorial progress is a single rising key; reaching 11 finishes the tutorial and starts the
 * character timer, which each later unlock restarts. The Refresh methods push quality and volume
 * to Unity, while mute and unmute apply at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#region Save Data

[System.Serializable]
public class UserData
{
    string UID;
    string userName;
    string mailAddress;

    [OptionalField()]
    private ELANGUAGE language;

    [OptionalField]
    private int graphicQuality = 1;

    [OptionalField]
    private float soundVolume = 1f;
    
    [OptionalField(VersionAdded = 4)]
    private int taskCount;
    
    [OptionalField(VersionAdded = 3)]
    private int tutorialVersionKey = -1;
    
    /// <summary>
    /// Characters the player has unlocked, keyed by bodyID; its count picks the wait for the next
    /// character.
    /// </summary>
    Dictionary<int, CharacterDB> openCharacter = new Dictionary<int, CharacterDB>();
    public Dictionary<int, CharacterDB> allCharacter = new Dictionary<int, CharacterDB>();
        
    int recentlyPlayCharacterID;

    [OptionalField(VersionAdded = 3)]
    public DateTime nextCharacterTime = DateTime.MinValue;


    /// <summary>
    /// Waits in minutes: 72 hours while at most one character is unlocked, 96 hours after that.
    /// </summary>
    const int secondCharacter = 72 * 60;
    const int thirdCharacter = 96 * 60;

    [OptionalField(VersionAdded = 5)]
    public bool firstWorldGrandPrix = true;

    [OptionalField(VersionAdded = 5)]
    public bool firstFreeMode = true;

    public UserData() { }

    /// <summary>
    /// Runs before stored values are restored, so a save lacking an optional field keeps these
    /// defaults instead of zeroes.
    /// </summary>
    [OnDeserializing]
    void Init_MissingFields(StreamingContext sc)
    {
        nextCharacterTime = DateTime.MinValue;
        taskCount = 0;
        graphicQuality = 1;
        soundVolume = 1f;
        tutorialVersionKey = -1;
        firstWorldGrandPrix = true;
        firstFreeMode = true;
    }

    public bool Check_HaveRecentlyPlayCharacter()
    {
        // An ID of 0 means no character has been played.
        return recentlyPlayCharacterID != 0;
    }

    public int Get_HaveCharacterCount()
    {
        return openCharacter.Count;
    }

    public void Progress_AddOpenCharacter(CharacterDB character)
    {
        if(openCharacter.ContainsKey(character.bodyID))
        {
            return;
        }

        openCharacter.Add(character.bodyID, character);

        // After the tutorial, each newly added character restarts the wait from now.
        if (Check_TutorialFinished())
        {
            nextCharacterTime = DateTime.Now;
        }
    }

    public void Progress_OpenAllCharacter()
    {
        // Adds the three pack characters without touching the timer.
        if (!openCharacter.ContainsKey(ItemDB.dBPackDevito.bodyID))
            openCharacter.Add(ItemDB.dBPackDevito.bodyID, ItemDB.dBPackDevito);
        if (!openCharacter.ContainsKey(ItemDB.dBPackSteve.bodyID))
            openCharacter.Add(ItemDB.dBPackSteve.bodyID, ItemDB.dBPackSteve);
        if (!openCharacter.ContainsKey(ItemDB.dBPackMarie.bodyID))
            openCharacter.Add(ItemDB.dBPackMarie.bodyID, ItemDB.dBPackMarie);
    }

    public string Get_LeftNextCharacterSelectTime()
    {

        var tUnlockParam = (openCharacter.Count <= 1) ? secondCharacter : thirdCharacter;


        if (!Check_TutorialFinished())
        {
            // Before the tutorial the full wait is shown; 4320 minutes gives 72:00:00.
            TimeSpan tFakeLeftTimeSpan = TimeSpan.FromMinutes(tUnlockParam);

            var tFakeHours = (float)tFakeLeftTimeSpan.TotalHours % 5760;
            var tFakeMinutes = (float)tFakeLeftTimeSpan.TotalMinutes % 60;
            return tFakeHours.ToString("00") + ":" + tFakeMinutes.ToString("00") + ":" + "00";
        }



        TimeSpan leftSpan = nextCharacterTime.AddMinutes(tUnlockParam) - DateTime.Now;
        int tDays = leftSpan.Days;
        // Days fold into hours: 1 day 3 h 5 min 9 s left shows 27:05:09.
        var tHours = leftSpan.Hours + (tDays * 24);
        var tMinutes = leftSpan.Minutes;
        var tSeconds = leftSpan.Seconds;

        
        return tHours.ToString("00") + ":" + tMinutes.ToString("00") + ":" + tSeconds.ToString("00");
    }

    public void Set_CharacterTime(int value)
    {
        // Moves the timer's start, so a positive value delays the next pick and a negative one
        // brings it closer.
        nextCharacterTime = nextCharacterTime.AddMinutes(value);
    }

    public bool Check_CanGetCharacter()
    {
        var tUnlockParam = (openCharacter.Count <= 1) ? secondCharacter : thirdCharacter;

        if(!Check_TutorialFinished())
        {
            return false;
        }

        // False throughout the tutorial, whatever the timer says.
        return nextCharacterTime.AddMinutes(tUnlockParam) <= DateTime.Now;
    }

    public bool Check_TutorialFinished()
    {
        // Thresholds rise with the key: 1 for race, 2 for character select, 7 for home and 11 for
        // the whole tutorial.
        return tutorialVersionKey >= 11;
    }

    public bool Check_TutoFinishedRace()
    {
        return tutorialVersionKey >= 1;
    }

    public bool Check_TutoFinishedCharacterSelect()
    {
        return tutorialVersionKey >= 2;
    }
    public bool Check_TutoFinishedHome()
    {
        return tutorialVersionKey >= 7;
    }
    public int Get_TutorialVersionKey()
    {
        return tutorialVersionKey;
    }

    public void Set_TutorialVersionKey(int tutoVersionKey)
    {
        // Only raises the key; lower or equal values are ignored, and only a call with exactly 11
        // starts the timer.
        if (tutorialVersionKey < tutoVersionKey)
        {
            if(tutoVersionKey == 11)
            {
                nextCharacterTime = DateTime.Now;
            }
            tutorialVersionKey = tutoVersionKey;
        }
    }
    public void Init_TutoTaskCount()
    {
        taskCount = 0;
    }
    public void Progress_AddTutorialCount()
    {
        taskCount++;
    }

    public bool Check_TutoTaskFinish()
    {
        // True after two Progress_AddTutorialCount calls since Init_TutoTaskCount.
        return taskCount >= 2;
    }


    #region Option

    public int Get_GraphicQuality()
    {
        return graphicQuality;
    }

    public void Refresh_Quality()
    {
        // The quality steps only change the stored level; this call applies it.
        QualitySettings.SetQualityLevel(graphicQuality);
    }


    public void Progress_QualityDown()
    {
        graphicQuality--;
        // Clamps the level to 0..2 together with Progress_QualityUp.
        if (graphicQuality <= 0)
        {
            graphicQuality = 0;
        }
    }

    public void Progress_QualityUp()
    {
        graphicQuality++;
        if (graphicQuality >= 3)
        {
            graphicQuality = 2;
        }
    }


    public void Refresh_Sound()
    {
        AudioListener.volume = soundVolume;
    }

    public float Get_SoundVolume()
    {
        return soundVolume;
    }

    public void Progress_Mute()
    {
        soundVolume = 0f;
        AudioListener.volume = soundVolume;
    }

    public void Progress_UnMute()
    {
        soundVolume = 1f;
        AudioListener.volume = soundVolume;
    }


    public ELANGUAGE Get_Language()
    {
        return language;
    }

    public bool Check_Language(ELANGUAGE check)
    {
        return language == check;
    }


    public void Set_Language(ELANGUAGE value)
    {
        language = value;
    }

    public void Progress_NextLanguage()
    {
        int tNextLanguage = (int)language + 1;

        // Past the last language, the index wraps to KOREAN.
        if (tNextLanguage >= (int)(ELANGUAGE.MAX_VALUE))
        {
            tNextLanguage = (int)ELANGUAGE.KOREAN;
        }
        language = (ELANGUAGE)tNextLanguage;
    }

    public void Progress_PrevLanguage()
    {
        int tPrevLanguage = (int)language - 1;

        // Stepping back from 1 lands on the last value, so this step never selects value 0.
        if (tPrevLanguage <= 0)
        {
            tPrevLanguage = (int)ELANGUAGE.MAX_VALUE - 1;
        }
        language = (ELANGUAGE)tPrevLanguage;
    }

    #endregion

    public bool Check_HaveCharacter()
    {
        return (openCharacter.Count >= 1);
    }

    public bool Check_HaveCharacter(KEY_CHARACTER_LIST character)
    {
        return openCharacter.ContainsKey((int)character);
    }

    public KEY_CHARACTER_LIST Get_PlayCharacterEnum()
    {
        // Only the three known IDs map to an enum value; any other ID gives NONE.
        if (recentlyPlayCharacterID == 0) { return KEY_CHARACTER_LIST.NONE; }
        switch (recentlyPlayCharacterID)
        {
            case (int)KEY_CHARACTER_LIST.KEY_CHARACTER_STEVE:
                return KEY_CHARACTER_LIST.KEY_CHARACTER_STEVE;
            case (int)KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO:
                return KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO;
            case (int)KEY_CHARACTER_LIST.KEY_CHARACTER_MARIE:
                return KEY_CHARACTER_LIST.KEY_CHARACTER_MARIE;
            default:
                break;
        }

        return KEY_CHARACTER_LIST.NONE;
    }


    public CharacterDB Get_CharacterDB(int key)
    {
        // Throws KeyNotFoundException for a key not in allCharacter.
        return allCharacter[key];
    }

    public void Set_SelectCharacter(CharacterDB character)
    {
        // Stores bodyID, so Get_PlayCharacterEnum returns NONE for a body outside the three known
        // keys.
        recentlyPlayCharacterID = character.bodyID;
    }

    public void Set_SelectCharacter(KEY_CHARACTER_LIST character)
    {
        recentlyPlayCharacterID = (int)character;
    }
}
#endregion
