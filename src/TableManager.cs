/*
 * Reads the game's CSV tables into lookup dictionaries once, on the first GetInstance call, and
 * then answers game queries from that one shared instance. Load_Tables loads each table through
 * Load_Table, which uses Split_Line to turn each text line into a row keyed by header name. The
 * cells are then converted with Get_Int, Get_Float, Get_String and Get_Enum into row objects, or
 * whole rows are kept as raw dictionaries. Most getters return null, 0 or a fallback for an
 * unknown key. The upgrade-material, disassemble and effect getters index directly and throw
 * KeyNotFoundException when a row is missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's data tables, read once from the CSV text assets under Resources/Tables.
/// </summary>
public class TableManager
{
    /// <summary>
    /// Set on the first GetInstance call and never cleared here, so the tables are read at most
    /// once.
    /// </summary>
    static TableManager instance;

    Dictionary<int, string[]> dicText = new Dictionary<int, string[]>();
    /// <summary>
    /// Every header name of the Text table, the Key column included, so each dicText array lines up
    /// with it by index.
    /// </summary>
    string[] textLanguages = new string[0];
    Dictionary<string, string> dicSetting = new Dictionary<string, string>();
    public Dictionary<int, StatisticsKey> dicStatistics = new Dictionary<int, StatisticsKey>();
    Dictionary<int, ItemData> dicItem = new Dictionary<int, ItemData>();
    /// <summary>
    /// Keyed by the Grade and Level cells joined with "/", e.g. "3" in Level gives
    /// "&lt;grade&gt;/3". The Grade cell must hold the ITEM_GRADE name exactly, because
    /// Get_UpgradeRow builds the key from the enum's name.
    /// </summary>
    Dictionary<string, Dictionary<string, string>> dicUpgrade = new Dictionary<string, Dictionary<string, string>>();
    /// <summary>
    /// True holds the row for the wear category and false the row for every other category. A later
    /// row with the same side replaces the earlier one.
    /// </summary>
    Dictionary<bool, Dictionary<string, string>> dicUpgradeMaterial = new Dictionary<bool, Dictionary<string, string>>();
    Dictionary<ITEM_TYPE, Dictionary<string, string>> dicDisassemble = new Dictionary<ITEM_TYPE, Dictionary<string, string>>();
    Dictionary<int, LevelUpInfoData> dicLevelUp = new Dictionary<int, LevelUpInfoData>();
    Dictionary<int, CharTaskData> dicCharTask = new Dictionary<int, CharTaskData>();
    /// <summary>
    /// Sorted so Get_InGameStatData can walk the levels in ascending order.
    /// </summary>
    SortedDictionary<int, InGameStatData> dicInGameStat = new SortedDictionary<int, InGameStatData>();
    Dictionary<int, MultyRacingClothData> dicMultyRacingCloth = new Dictionary<int, MultyRacingClothData>();
    Dictionary<int, WorldGrandPrixBossData> dicWorldGrandPrixBoss = new Dictionary<int, WorldGrandPrixBossData>();
    Dictionary<int, string> dicCharacterPortrait = new Dictionary<int, string>();
    Dictionary<EffectMgr.EFFECT_TYPE, Dictionary<string, string>> dicEffect = new Dictionary<EffectMgr.EFFECT_TYPE, Dictionary<string, string>>();

    public static TableManager GetInstance()
    {
        if (instance == null)
        {
            instance = new TableManager();
            instance.Load_Tables();
        }
        return instance;
    }

    void Load_Tables()
    {
        // The header comes back through out, giving the language columns that Get_Text searches.
        List<Dictionary<string, string>> textRows = Load_Table("Text", out textLanguages);
        foreach (var row in textRows)
        {
            string[] texts = new string[textLanguages.Length];
            for (int i = 0; i < textLanguages.Length; i++)
            {
                texts[i] = row[textLanguages[i]];
            }
            // A later row with the same key replaces the earlier one; an empty Key cell gives key
            // 0.
            dicText[Get_Int(row, "Key")] = texts;
        }

        foreach (var row in Load_Table("Setting"))
        {
            dicSetting[row["Key"]] = row["Value"];
        }

        foreach (var row in Load_Table("Statistics"))
        {
            StatisticsKey key = new StatisticsKey();
            // An empty cell gives default(T), which casts to 0, so a blank UpperKey cell means no
            // upper key.
            key.iKey = (int)Get_Enum<E_STATISTICS_KEY>(row, "Key");
            key.iUpperKey = (int)Get_Enum<E_STATISTICS_KEY>(row, "UpperKey");
            dicStatistics[key.iKey] = key;
        }

        foreach (var row in Load_Table("Item"))
        {
            ItemData item = new ItemData();
            item.itemKey = Get_Int(row, "Key");
            item.itemType = Get_Enum<ITEM_TYPE>(row, "Type");
            item.itemGrade = Get_Enum<ITEM_GRADE>(row, "Grade");
            item.price = Get_Float(row, "Price");
            item.stat = Get_Int(row, "Stat");
            item.maxEnchantVal = Get_Int(row, "MaxEnchant");
            item.setupPath = Get_String(row, "Setup");
            item.materialPath = Get_String(row, "Material");
            dicItem[item.itemKey] = item;
        }

        foreach (var row in Load_Table("Upgrade"))
        {
            // The row is stored whole, and the getters read its Cost, NeedAmount and AddStat cells
            // later.
            dicUpgrade[row["Grade"] + "/" + row["Level"]] = row;
        }

        foreach (var row in Load_Table("UpgradeMaterial"))
        {
            dicUpgradeMaterial[Get_Enum<CATEGORY_TYPE>(row, "Category") == CATEGORY_TYPE.CATEGORY_TYPE_WEAR] = row;
        }

        foreach (var row in Load_Table("Disassemble"))
        {
            dicDisassemble[Get_Enum<ITEM_TYPE>(row, "Type")] = row;
        }

        foreach (var row in Load_Table("LevelUp"))
        {
            LevelUpInfoData data = new LevelUpInfoData();
            data.iLevel = Get_Int(row, "Level");
            data.iTotalExp = Get_Int(row, "TotalExp");
            data.iLevelUpExp = Get_Int(row, "LevelUpExp");
            dicLevelUp[data.iLevel] = data;
        }

        foreach (var row in Load_Table("CharTask"))
        {
            CharTaskData data = new CharTaskData();
            data.iTaskIdx = Get_Int(row, "TaskID");
            data.iTaskTpye = Get_Int(row, "TaskType");
            data.fCoolTime = Get_Float(row, "CoolTime");
            dicCharTask[data.iTaskIdx] = data;
        }

        foreach (var row in Load_Table("InGameStat"))
        {
            InGameStatData data = new InGameStatData();
            data.bikeTopSpeed = Get_Float(row, "bikeTopSpeed");
            data.ZTH = Get_Float(row, "ZTH");
            data.runTopSpeed = Get_Float(row, "runTopSpeed");
            data.jumpPower = Get_Float(row, "jumpPower");
            data.maxPower = Get_Float(row, "maxPower");
            data.powerCharge = Get_Float(row, "powerCharge");
            dicInGameStat[Get_Int(row, "Level")] = data;
        }

        foreach (var row in Load_Table("MultyRacingCloth"))
        {
            MultyRacingClothData data = new MultyRacingClothData();
            // Every other column is named after a field of the cloth data.
            foreach (var field in typeof(MultyRacingClothData).GetFields())
            {
                if (field.FieldType == typeof(string))
                {
                    field.SetValue(data, Get_String(row, field.Name));
                }
            }
            data.iClothIdx = Get_Int(row, "iClothIdx");
            dicMultyRacingCloth[data.iClothIdx] = data;
        }

        foreach (var row in Load_Table("WorldGrandPrixBoss"))
        {
            WorldGrandPrixBossData data = new WorldGrandPrixBossData();
            data.iBossKey = Get_Int(row, "Key");
            data.iNameKey = Get_Int(row, "NameKey");
            data.strTropyBadge = Get_String(row, "TrophyBadge");
            data.strSetupPath = Get_String(row, "Setup");
            data.strMaterialPath = Get_String(row, "Material");
            dicWorldGrandPrixBoss[data.iBossKey] = data;
        }

        foreach (var row in Load_Table("Character"))
        {
            // The raw cell is stored, so an empty Portrait stays an empty string rather than null.
            dicCharacterPortrait[Get_Int(row, "Key")] = row["Portrait"];
        }

        foreach (var row in Load_Table("Effect"))
        {
            dicEffect[Get_Enum<EffectMgr.EFFECT_TYPE>(row, "Type")] = row;
        }
    }

    #region CSV

    static List<Dictionary<string, string>> Load_Table(string tableName)
    {
        string[] header;
        return Load_Table(tableName, out header);
    }

    /// <summary>
    /// Rows keyed by the header's column names; a missing table gives no rows.
    /// </summary>
    static List<Dictionary<string, string>> Load_Table(string tableName, out string[] header)
    {
        List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
        header = new string[0];

        // The as cast also gives null for an asset that is not a TextAsset, which is logged and
        // treated like a missing table.
        TextAsset table = Resources.Load("Tables/" + tableName) as TextAsset;
        if (table == null)
        {
            Debug.LogError("Table not found: " + tableName);
            return rows;
        }

        // Removing \r first lets files with Windows line endings split cleanly. A file holding
        // only a header gives no rows.
        string[] lines = table.text.Replace("\r", "").Split('\n');
        header = Split_Line(lines[0]).ToArray();
        for (int i = 1; i < lines.Length; i++)
        {
            // Blank and whitespace-only lines are skipped, so a trailing newline adds no empty
            // row.
            if (lines[i].Trim().Length == 0)
            {
                continue;
            }
            List<string> cells = Split_Line(lines[i]);
            Dictionary<string, string> row = new Dictionary<string, string>();
            for (int column = 0; column < header.Length; column++)
            {
                // Short lines are padded with empty cells, and cells past the header's width are
                // dropped. With a repeated header name, the later column wins.
                row[header[column]] = column < cells.Count ? cells[column] : string.Empty;
            }
            rows.Add(row);
        }
        return rows;
    }

    /// <summary>
    /// Splits on commas; a cell in double quotes may hold commas, and "" stands for one quote.
    /// </summary>
    static List<string> Split_Line(string line)
    {
        // Example trace: 1,"a,b","""" gives the cells 1, a,b and a single quote. A quote inside an
        // unquoted cell also opens quoting, a trailing comma adds an empty last cell, and spaces
        // are kept.
        List<string> cells = new List<string>();
        System.Text.StringBuilder cell = new System.Text.StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    cell.Append('"');
                    i++;
                }
                else if (c == '"')
                {
                    quoted = false;
                }
                else
                {
                    cell.Append(c);
                }
            }
            else if (c == '"')
            {
                quoted = true;
            }
            else if (c == ',')
            {
                cells.Add(cell.ToString());
                cell.Length = 0;
            }
            else
            {
                cell.Append(c);
            }
        }
        cells.Add(cell.ToString());
        return cells;
    }

    /// <summary>
    /// A missing or empty cell gives 0. Non-numeric text throws FormatException, and int.Parse
    /// follows the current culture.
    /// </summary>
    static int Get_Int(Dictionary<string, string> row, string column)
    {
        string value;
        return row.TryGetValue(column, out value) && value.Length > 0 ? int.Parse(value) : 0;
    }

    /// <summary>
    /// Parsing with the invariant culture makes "1.5" read the same on devices whose locale writes
    /// decimals with a comma.
    /// </summary>
    static float Get_Float(Dictionary<string, string> row, string column)
    {
        string value;
        return row.TryGetValue(column, out value) && value.Length > 0 ? float.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : 0f;
    }

    /// <summary>
    /// Empty becomes null, which is how an unfilled path column reaches the data classes.
    /// </summary>
    static string Get_String(Dictionary<string, string> row, string column)
    {
        string value;
        return row.TryGetValue(column, out value) && value.Length > 0 ? value : null;
    }

    /// <summary>
    /// A missing or empty cell gives the enum's zero value. Enum.Parse is case-sensitive, accepts
    /// numeric text, and throws ArgumentException for an unknown name.
    /// </summary>
    static T Get_Enum<T>(Dictionary<string, string> row, string column) where T : struct
    {
        string value;
        return row.TryGetValue(column, out value) && value.Length > 0 ? (T)Enum.Parse(typeof(T), value) : default(T);
    }

    #endregion

    /// <summary>
    /// The text in the given language, else in English; an unknown key shows as the key itself.
    /// </summary>
    public string Get_Text(int key, ELANGUAGE language)
    {
        string[] texts;
        if (!dicText.TryGetValue(key, out texts))
        {
            return key.ToString();
        }
        // Column 0 holds the key, and -1 means no header parses to this language; both cases, and
        // an empty cell, fall back to the ENText column. For example, UILabel passes NONE when
        // there is no user data, which reads English unless a header is named NONE. The Text table
        // must have an ENText header, or the fallback indexes -1 and throws.
        int column = Array.FindIndex(textLanguages, name => Enum.TryParse(name, out ELANGUAGE value) && value == language);
        if (column < 1 || texts[column].Length == 0)
        {
            column = Array.IndexOf(textLanguages, ELANGUAGE.ENText.ToString());
        }
        return texts[column];
    }

    public PLAY_MODE Get_PlayMode()
    {
        string value;
        // A missing PlayMode setting means solo play, while a value that is not a PLAY_MODE name
        // throws.
        return dicSetting.TryGetValue("PlayMode", out value) ? (PLAY_MODE)Enum.Parse(typeof(PLAY_MODE), value) : PLAY_MODE.PLAY_SOLO_MODE;
    }

    public int Get_UpperKey(int key)
    {
        StatisticsKey statisticsKey;
        // Unknown keys and top-level keys both give 0.
        return dicStatistics.TryGetValue(key, out statisticsKey) ? statisticsKey.iUpperKey : 0;
    }

    #region Item

    /// <summary>
    /// A fresh copy of the item's table row, or null for an unknown key.
    /// </summary>
    public ItemData Get_DBItem(int itemKey)
    {
        ItemData item;
        return dicItem.TryGetValue(itemKey, out item) ? item.Clone() : null;
    }

    /// <summary>
    /// The upgrade row for the item's next enchant level; null once there is none.
    /// </summary>
    Dictionary<string, string> Get_UpgradeRow(ITEM_GRADE grade, int enchantLevel)
    {
        Dictionary<string, string> row;
        return dicUpgrade.TryGetValue(grade + "/" + enchantLevel, out row) ? row : null;
    }

    public int Get_UpgradeCost(ItemData item)
    {
        // Reads the row for the level after the current one, e.g. curEnchantVal 2 reads
        // "<grade>/3". Past the last row the cost is 0, and Get_UpgradeNeedMaterialAmount gives 0
        // the same way.
        Dictionary<string, string> row = Get_UpgradeRow(item.itemGrade, item.curEnchantVal + 1);
        return row == null ? 0 : Get_Int(row, "Cost");
    }

    public int Get_UpgradeNeedMaterialAmount(ItemData item)
    {
        Dictionary<string, string> row = Get_UpgradeRow(item.itemGrade, item.curEnchantVal + 1);
        return row == null ? 0 : Get_Int(row, "NeedAmount");
    }

    public int Get_UpgradeAddStat(ITEM_GRADE grade, ITEM_TYPE type, int enchantLevel)
    {
        // The level is used as given, unlike the cost getters above that add 1, so callers pass
        // the level whose bonus they want.
        Dictionary<string, string> row = Get_UpgradeRow(grade, enchantLevel);
        return row == null ? 0 : Get_Int(row, "AddStat");
    }

    public ENCHANT_KEY Get_UpgradeMaterial(ItemData item)
    {
        // Check_TypeIsWear picks the true or false row; a side with no UpgradeMaterial row throws.
        return Get_Enum<ENCHANT_KEY>(dicUpgradeMaterial[item.Check_TypeIsWear()], "Material");
    }

    public string Get_UpgradeMaterialSprite(ItemData item)
    {
        return dicUpgradeMaterial[item.Check_TypeIsWear()]["Sprite"];
    }

    public int Get_DisassembleCost(ItemData item)
    {
        // The three Disassemble getters throw KeyNotFoundException for an item type with no row.
        return Get_Int(dicDisassemble[item.itemType], "Cost");
    }

    public ENCHANT_KEY Get_DisassembleMaterial(ItemData item)
    {
        return Get_Enum<ENCHANT_KEY>(dicDisassemble[item.itemType], "Material");
    }

    public int Get_DisassembleMaterialAmount(ItemData item)
    {
        return Get_Int(dicDisassemble[item.itemType], "Amount");
    }

    #endregion

    public LevelUpInfoData Get_LevelUpInfoData(int level)
    {
        LevelUpInfoData data;
        return dicLevelUp.TryGetValue(level, out data) ? data : null;
    }

    public CharTaskData GetCharTaskData(int taskIdx)
    {
        CharTaskData data;
        return dicCharTask.TryGetValue(taskIdx, out data) ? data : null;
    }

    public List<int> Get_CharTaskIDs()
    {
        // A new list, so callers can change it without touching the table.
        return new List<int>(dicCharTask.Keys);
    }

    /// <summary>
    /// A task type is the number of its room; other numbers give NONE.
    /// </summary>
    public HOME_ROOM Get_Room(int roomType)
    {
        return Enum.IsDefined(typeof(HOME_ROOM), roomType) ? (HOME_ROOM)roomType : HOME_ROOM.NONE;
    }

    /// <summary>
    /// The stats of the highest table level not above the given one.
    /// </summary>
    public InGameStatData Get_InGameStatData(int level)
    {
        // Example trace with table levels 1, 5 and 10: level 7 takes 1, then 5, and skips 10.
        // Level 0 still takes row 1, because the first row is taken while result is null, so a
        // level below the table gives its lowest row. An empty table gives null.
        InGameStatData result = null;
        foreach (var row in dicInGameStat)
        {
            if (row.Key <= level || result == null)
            {
                result = row.Value;
            }
        }
        return result;
    }

    public MultyRacingClothData GetMultyRacingClothData(int clothIdx)
    {
        MultyRacingClothData data;
        return dicMultyRacingCloth.TryGetValue(clothIdx, out data) ? data : null;
    }

    public WorldGrandPrixBossData Get_WorldGrandPrixBossData(int bossKey)
    {
        WorldGrandPrixBossData data;
        return dicWorldGrandPrixBoss.TryGetValue(bossKey, out data) ? data : null;
    }

    public string Get_CharacterPortrait(int characterKey)
    {
        string portrait;
        // An unknown character gives an empty string, not null.
        return dicCharacterPortrait.TryGetValue(characterKey, out portrait) ? portrait : string.Empty;
    }

    public string Get_EffectPath(EffectMgr.EFFECT_TYPE type)
    {
        // Throws for an effect type with no Effect row.
        return dicEffect[type]["Path"];
    }

    /// <summary>
    /// Seconds the effect stays; 0 keeps it until it is removed.
    /// </summary>
    public float Get_EffectLifeTime(EffectMgr.EFFECT_TYPE type)
    {
        // An empty LifeTime cell reads as 0.
        return Get_Float(dicEffect[type], "LifeTime");
    }
}
