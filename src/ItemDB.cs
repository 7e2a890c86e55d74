/*
 * Holds the player's save in static fields. Set_Load reads UserData once per run, then binds the
 * three character packs, adding any missing pack to the save's allCharacter map so that
 * Progress_Save writes it back. The money, material, item and level calls look up the current
 * character on every call through GlobalDataManager's chosen enum. They therefore need Set_Load to
 * have run and a character to be chosen, since they use the result without a null check.
 * Init_CharBasicDataInsert and Init_CharacterStatTablePerLevel likewise need the packs loaded.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// The player's save: user data with the three characters, read once per run from one file under
/// persistentDataPath and written back by Progress_Save. The money and item calls act on the
/// current character.
/// </summary>
public class ItemDB
{
    /// <summary>
    /// Get_SavePath combines this name with persistentDataPath, so loading and saving always use
    /// the same file.
    /// </summary>
    const string saveFileName = "UserData.dat";

    /// <summary>
    /// ItemDB has no instance fields, so this object carries no data; all state lives in the static
    /// fields below.
    /// </summary>
    static ItemDB instance;

    /// <summary>
    /// Stays null until Set_Load runs. Set_Load treats null as "not loaded", and Progress_Save
    /// treats it as "nothing to write".
    /// </summary>
    public static UserData userData;
    /// <summary>
    /// Each pack is taken from, or added to, userData.allCharacter by Get_SaveCharacter.
    /// </summary>
    public static CharacterDB dBPackSteve;
    public static CharacterDB dBPackDevito;
    public static CharacterDB dBPackMarie;

    static int raceCount;

    public static ItemDB Get_Instance()
    {
        if (instance == null)
        {
            instance = new ItemDB();
        }
        return instance;
    }

    public static string Get_SavePath()
    {
        return Path.Combine(Application.persistentDataPath, saveFileName);
    }

    #region Save

    /// <summary>
    /// Loads only when nothing is loaded yet; a missing or unreadable file starts a new player.
    /// </summary>
    public static void Set_Load()
    {
        // A second call, for example after a scene change, keeps what is in memory and does not
        // read the file again.
        if (userData != null)
        {
            return;
        }

        // userData must be set first, because Get_SaveCharacter reads userData.allCharacter.
        userData = Load_UserData();
        dBPackSteve = Get_SaveCharacter(KEY_CHARACTER_LIST.KEY_CHARACTER_STEVE);
        dBPackDevito = Get_SaveCharacter(KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO);
        dBPackMarie = Get_SaveCharacter(KEY_CHARACTER_LIST.KEY_CHARACTER_MARIE);
    }

    static UserData Load_UserData()
    {
        string path = Get_SavePath();
        // When the file is missing, or reading it throws, control falls through to a fresh
        // UserData; an unreadable file is left in place until the next save overwrites it.
        if (File.Exists(path))
        {
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    // A file that deserializes to some other type throws on the cast, and that
                    // exception is caught as well.
                    return (UserData)new BinaryFormatter().Deserialize(stream);
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("Save data could not be read, starting a new save: " + e.Message);
            }
        }
        return new UserData();
    }

    static CharacterDB Get_SaveCharacter(KEY_CHARACTER_LIST character)
    {
        CharacterDB characterDB;
        // The lookup key is the enum's number, for example 21010001 for Steve.
        if (!userData.allCharacter.TryGetValue((int)character, out characterDB))
        {
            characterDB = new CharacterDB((int)character);
            // Putting the new pack into the map is what makes the next Progress_Save write it.
            userData.allCharacter.Add(characterDB.bodyID, characterDB);
        }
        // Runs for loaded packs and new packs alike, on every load.
        characterDB.statisticsContainer.Init_StatisticsContainer();
        return characterDB;
    }

    public static void Progress_Save()
    {
        // Before Set_Load has run, nothing is written, so a save call cannot replace the file with
        // an empty save.
        if (userData == null)
        {
            return;
        }

        // File.Create truncates any existing file, so the whole save is rewritten on every call.
        using (FileStream stream = File.Create(Get_SavePath()))
        {
            new BinaryFormatter().Serialize(stream, userData);
        }
    }

    #endregion

    public static void Init_RaceCount()
    {
        raceCount = 0;
    }

    /// <summary>
    /// Gives each character its starter gear, equipped, once per save.
    /// </summary>
    public static void Init_CharBasicDataInsert()
    {
        Insert_BasicItems(dBPackSteve, "BASIC_STEVE_");
        Insert_BasicItems(dBPackDevito, "BASIC_DEVITO_");
        Insert_BasicItems(dBPackMarie, "BASIC_MARIE_");
    }

    static void Insert_BasicItems(CharacterDB characterDB, string prefix)
    {
        // The flag set at the end of this method keeps a later call from handing out the gear
        // again.
        if (characterDB.basicItemInserted)
        {
            return;
        }

        // Every BASIC_ITEMS member is looked up in the table. Only members whose name starts with
        // the prefix are kept, for example a name starting with "BASIC_STEVE_" goes to Steve, and
        // members with no table row are skipped.
        foreach (BASIC_ITEMS basicItem in Enum.GetValues(typeof(BASIC_ITEMS)))
        {
            ItemData item = TableManager.GetInstance().Get_DBItem((int)basicItem);
            if (basicItem.ToString().StartsWith(prefix) && item != null)
            {
                // The item is marked equipped before it is added, so starter gear counts toward
                // totals of equipped items, such as the inventory's stat total.
                item.bEquip = true;
                characterDB.Add_Item(item);
            }
        }
        // The flag is set even when no member matched the prefix.
        characterDB.basicItemInserted = true;
    }

    /// <summary>
    /// Fills the current character's race stats from the per-level stat table.
    /// </summary>
    public static void Init_CharacterStatTablePerLevel()
    {
        CharacterDB characterDB = Get_CharacterDB();
        InGameStatData tableStat = TableManager.GetInstance().Get_InGameStatData(characterDB.Get_Level());
        // When the table has no row for the character's level, the previous inGameStatData is
        // kept.
        if (tableStat != null)
        {
            characterDB.inGameStatData = tableStat;
        }
    }

    #region Character

    public static UserData Get_UserData()
    {
        return userData;
    }

    /// <summary>
    /// The character chosen in GlobalDataManager; null while none is chosen.
    /// </summary>
    public static CharacterDB Get_CharacterDB()
    {
        return Get_CharacterDB(GlobalDataManager.GetInstance().Set_CharacterEnum);
    }

    public static CharacterDB Get_CharacterDB(KEY_CHARACTER_LIST character)
    {
        switch (character)
        {
            case KEY_CHARACTER_LIST.KEY_CHARACTER_STEVE:
                return dBPackSteve;
            case KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO:
                return dBPackDevito;
            case KEY_CHARACTER_LIST.KEY_CHARACTER_MARIE:
                return dBPackMarie;
        }
        // NONE, or any value not listed above, gives null.
        return null;
    }

    public static KEY_CHARACTER_LIST Get_CharacterEnum()
    {
        // Reads the save's play character, not the choice held by GlobalDataManager.
        return userData.Get_PlayCharacterEnum();
    }

    public static int Get_CharacterLv()
    {
        return Get_CharacterDB().Get_Level();
    }

    public static void Set_SelectCharacter(KEY_CHARACTER_LIST character)
    {
        userData.Set_SelectCharacter(character);
    }

    public static bool Check_UserHaveCharacter()
    {
        return userData.Check_HaveCharacter();
    }

    public static bool Check_HaveRecentlyPlayCharacter()
    {
        return userData.Check_HaveRecentlyPlayCharacter();
    }

    #endregion

    #region Tutorial

    public static void Set_TutorialVersion(int version)
    {
        userData.Set_TutorialVersionKey(version);
    }

    public static bool Check_TutorialFinished_All()
    {
        return userData.Check_TutorialFinished();
    }

    public static bool Check_TutorialFinished_Race()
    {
        return userData.Check_TutoFinishedRace();
    }

    public static bool Check_TutorialFinished_CharacterSelect()
    {
        return userData.Check_TutoFinishedCharacterSelect();
    }

    #endregion

    #region Money and items

    public static bool Check_EnoughMoneyType(TYPE_KEY type, int amount)
    {
        // The TYPE_KEY number is the resource key, for example 10111111 for gold.
        return Get_CharacterDB().Get_Resource((int)type) >= amount;
    }

    public static void Process_SpendMoneyType(TYPE_KEY type, int amount)
    {
        // Spending adds a negative amount, for example 50 adds -50. There is no balance check
        // here, so call Check_EnoughMoneyType first.
        Get_CharacterDB().Add_Resource((int)type, -amount);
    }

    public static bool Check_EnoughMaterial(ENCHANT_KEY material, int amount)
    {
        return Get_CharacterDB().Get_Resource((int)material) >= amount;
    }

    public static void Progress_SpendMaterial(int materialKey, int amount)
    {
        Get_CharacterDB().Add_Resource(materialKey, -amount);
    }

    /// <summary>
    /// Resources and materials add to their amount; any other item key adds that many items.
    /// </summary>
    public static void Set_ObtainItem(int itemKey, int amount)
    {
        CharacterDB characterDB = Get_CharacterDB();
        // Gold, cash and any key defined in ITEM_MATERIAL only raise a counter. Every other key
        // creates items from the table.
        if (Enum.IsDefined(typeof(ITEM_MATERIAL), itemKey) || itemKey == (int)TYPE_KEY.RESOURCE_GOLD || itemKey == (int)TYPE_KEY.RESOURCE_CASH)
        {
            characterDB.Add_Resource(itemKey, amount);
            return;
        }

        // The item is looked up once per unit, for example amount 3 gives three lookups and three
        // Add_Item calls. An amount of zero or less adds nothing, and a key with no table row adds
        // nothing without any message.
        for (int i = 0; i < amount; i++)
        {
            ItemData item = TableManager.GetInstance().Get_DBItem(itemKey);
            if (item != null)
            {
                characterDB.Add_Item(item);
            }
        }
    }

    public static void Set_DeleteItem(int uID)
    {
        // Removal is by the item's unique uID, not by its table key.
        Get_CharacterDB().Remove_Item(uID);
    }

    #endregion
}
