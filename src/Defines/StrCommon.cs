/*
 * Holds the game's fixed strings and numbers: resource paths for prefabs, models and materials,
 * tag names, camera field-of-view values, roll and steer angles, and small lookups that turn enum
 * values into sprite names or resource paths. Every lookup is a stateless switch. The sprite and
 * shop lookups return string.Empty for an unmatched value. The wear lookups fall back to the
 * helmet entry, and to SteveUnderWear for an unmatched character. BasicRaceWear chooses one of
 * three per-character classes by character, and each of those pairs a model setup path with a
 * material path for each of five wear categories.
 */
namespace Defines
{
    using UnityEngine;

    /// <summary>
    /// Const strings are copied into every caller at compile time, so changing a value here takes
    /// effect only in code that is rebuilt against it.
    /// </summary>
    public class StrCommon
    {
        public const string GameStructStr = "DownHillInfoStruct";
        public const string NextSceneInfoName = "NextSceneInfo";
    }


    public class StrSpriteName
    {
        /// <summary>
        /// Maps an item type to a sprite name by a plain switch. Any ITEM_TYPE value without a case
        /// gets string.Empty instead of an exception, so callers see an empty name rather than an
        /// error.
        /// </summary>
        public static string Get_SpriteNamToType(ITEM_TYPE type)
        {
            switch (type)
            {
                // Each stat case names the icon sprite for that stat, and this table is the only
                // place the pairing is kept.
                case ITEM_TYPE.STAT_MAXBOOSTER:
                    return "handling icon";
                case ITEM_TYPE.STAT_BOOSTER_CHARGE:
                    return "booster";
                case ITEM_TYPE.STAT_RUNSPEED:
                    return "durability icon";
                case ITEM_TYPE.STAT_JUMP:
                    return "jump icon";
                case ITEM_TYPE.STAT_TOPSPEED:
                    return "speed icon";
                case ITEM_TYPE.STAT_ZERO_TO_HUNDRED:
                    return "o to100 icon";
                // The resource cases share sprite names with the PRICE_TYPE overload below: gold
                // gives "gold" and cash gives "gem" in both. Edit the two overloads together to
                // keep price and reward icons alike.
                case ITEM_TYPE.RESOURCE_GOLD:
                    return "gold";
                case ITEM_TYPE.RESOURCE_CASH:
                    return "gem";
                case ITEM_TYPE.RESOURCE_ACTION_POINT:
                    return "action";
                case ITEM_TYPE.RESOURCE_EXP:
                    return "exp_text";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Overload for prices: only CASH and GOLD have sprites, and any other PRICE_TYPE yields
        /// string.Empty.
        /// </summary>
        public static string Get_SpriteNamToType(PRICE_TYPE type)
        {
            switch (type)
            {
                case PRICE_TYPE.CASH:
                    return "gem";
                case PRICE_TYPE.GOLD:
                    return "gold";
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// Two prefab paths per character, one for the rider setup and one for the carry or runner
    /// setup, all under Prefabs/RiderRace.
    /// </summary>
    public class StrRiderModelPath
    {
        public const string SteveRiderSetup = "Prefabs/RiderRace/st_Base_Rider_Steve";
        public const string SteveRunnerSetup = "Prefabs/RiderRace/st_Base_Carry_Setup";
        public const string DevitoRiderSetup = "Prefabs/RiderRace/de_Base_Rider_Devito";
        public const string DevitoRunnerSetup = "Prefabs/RiderRace/de_Base_Carry_Setup";
        public const string MarieRiderSetup = "Prefabs/RiderRace/ma_Base_Rider_Marie";
        public const string MarieRunnerSetup = "Prefabs/RiderRace/ma_Base_Carry_Setup";
    }

    /// <summary>
    /// Tag strings must match tags defined in the Unity project. RiderCrashSensor compares against
    /// the literals "TrickyTag" and "RespawnObj" instead of these constants, so renaming a tag
    /// means editing both places.
    /// </summary>
    public class StrTag
    {
        public const string RespawnObj_Tag = "RespawnObj";
        public const string GhostSaveObj_Tag = "GhostSaveObj";
        public const string GhostCollider_Tag = "GhostCollider";
        public const string TrickTag_Tag = "TrickyTag";
        public const string SelectRider_Tag = "SelectRider";
    }

    public class ShopInvenCharPath
    {
        public const string shopCharSteve = "Prefabs/RiderShop/ShopInvenSteve";
        public const string shopCharDevito = "Prefabs/RiderShop/ShopInvenDevito";
        public const string shopMarie = "Prefabs/RiderShop/ShopInvenMarie";

        /// <summary>
        /// Matches charDb.bodyID against KEY_CHARACTER_LIST values cast to int, and returns the
        /// shop prefab path for that character. An unknown body ID returns string.Empty. A null
        /// charDb throws NullReferenceException when bodyID is read.
        /// </summary>
        public static string Get_CharacterPath(CharacterDB charDb)
        {
           switch(charDb.bodyID)
            {
                case (int)KEY_CHARACTER_LIST.KEY_CHARACTER_STEVE:
                    return shopCharSteve;
                case (int)KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO:
                    return shopCharDevito;
                case (int)KEY_CHARACTER_LIST.KEY_CHARACTER_MARIE:
                    return shopMarie;
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Field-of-view values are split by player count, 1P to 4P, with separate normal and boost
    /// sets. The boost value is 20 above normal for 1P (45 against 25) and 10 above for 2P to 4P,
    /// for example 60 against 50 with two players.
    /// </summary>
    public class CamDefine
    {
        public const float lookAtCamDist = 4.0f;
        public const float VScamFiledOfView = 45f;

        public const float camFieldOfView1P = 25.0f;
        public const float camFieldOfView2P = 50.0f;
        public const float camFieldOfView3P = 55.0f;
        public const float camFieldOfView4P = 60.0f;

        public const float boostFieldOfView1P = 45.0f;
        public const float boostFieldOfView2P = 60.0f;
        public const float boostFieldOfView3P = 65.0f;
        public const float boostFieldOfView4P = 70.0f;

        public const float JumpFiledOfView = 45.0f;
    }

    /// <summary>
    /// TrickRollAngle is 3 above NormalRollAngle.
    /// </summary>
    public class BikeTurnAngleNum
    {
        public const float NormalRollAngle = 12.0f;
        public const float TrickRollAngle = 15.0f;
    }

    /// <summary>
    /// The private constructor means the only instance comes from getInstance, which creates it on
    /// the first read and returns the same object afterwards. GetPlayerSuffix is static and needs
    /// no instance.
    /// </summary>
    public class PublicFunc
    {
        private PublicFunc()     { }
        static PublicFunc instance;
        public static PublicFunc getInstance
        {
            get
            {
                if (instance == null)
                    instance = new PublicFunc();
                return instance;
            }
        }

        /// <summary>
        /// Builds per-player name suffixes, for example Player_Num3 gives "_P3". Any value other
        /// than Player_Num2, Player_Num3 or Player_Num4 gives string.Empty, so that player's names
        /// carry no suffix.
        /// </summary>
        public static string GetPlayerSuffix(PlayerNum playerNum)
        {
            if (playerNum == PlayerNum.Player_Num2)
            {
                return "_P2";
            }
            else if (playerNum == PlayerNum.Player_Num3)
            {
                return "_P3";
            }
            else if (playerNum == PlayerNum.Player_Num4)
            {
                return "_P4";
            }

            return string.Empty;
        }
    }

    public class SuccessSkillPoint
    {
        public const float SteveSkillSmallPoint = 5.0f;
        public const float SteveSkillMiddlePoint = 10.0f;
        public const float SteveSkillLargePoint = 20.0f;
    }

    public class BoostSpeedVal
    {
        public const float SpeedVal = 5.0f;
    }

    /// <summary>
    /// All three steer limits hold the same value, so tuning one mode means changing only its own
    /// constant.
    /// </summary>
    public class RiderSteerAngle
    {
        public const float NormalMaxSteerAngle = 7.0f;
        public const float TrickyMaxSteerAngle = 7.0f;
        public const float WillyMaxSteerAngle = 7.0f;
    }

    /// <summary>
    /// Atlas paths for item icons. The two model prefixes below are repeated in full inside every
    /// underwear path further down instead of being built from these constants, so moving the model
    /// folder means editing both.
    /// </summary>
    public class ResourcePath
    {
        public const string ItemIconAtlasPath = "Atlas/ItemIcon/AllItemIcon";
        public const string MaterialIconAtlasPath = "Atlas/ItemIcon/ItemIcon";

        // 전체 모델 경로 
        public const string AllModelPath = "FBXModels/AllModel/";

        // 전체 머테리얼 경로
        public const string AllModelMaterialPath = "FBXModels/AllModel/Materials/";
    }

    public class BasicRaceWear
    {
        /// <summary>
        /// Chooses the underwear class by character and returns its setup path for the given
        /// category. A character without a case falls back to SteveUnderWear. Example:
        /// KEY_CHARACTER_MARIE with Wear_Pants gives "FBXModels/AllModel/ma_04_c_001_setup".
        /// </summary>
        public static string Get_Setup(KEY_CHARACTER_LIST character, EQUIPMENT_CATEGORY parts)
        {
            switch (character)
            {
                case KEY_CHARACTER_LIST.KEY_CHARACTER_STEVE:
                    return SteveUnderWear.Get_Setup(parts);
                case KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO:
                    return DevitoUnderWear.Get_Setup(parts);
                case KEY_CHARACTER_LIST.KEY_CHARACTER_MARIE:
                    return MarieUnderWear.Get_Setup(parts);
            }
            return SteveUnderWear.Get_Setup(parts);
        }

        /// <summary>
        /// Mirrors Get_Setup case for case, so the setup and the material for the same inputs
        /// always come from the same class.
        /// </summary>
        public static string Get_Material(KEY_CHARACTER_LIST character, EQUIPMENT_CATEGORY parts)
        {
            switch (character)
            {
                case KEY_CHARACTER_LIST.KEY_CHARACTER_STEVE:
                    return SteveUnderWear.Get_Material(parts);
                case KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO:
                    return DevitoUnderWear.Get_Material(parts);
                case KEY_CHARACTER_LIST.KEY_CHARACTER_MARIE:
                    return MarieUnderWear.Get_Material(parts);
            }
            return SteveUnderWear.Get_Material(parts);
        }
    }

    /// <summary>
    /// Each wear slot pairs a "_setup" model path with a material path under Materials. Steve's
    /// pairs share the same code, st_04_x_001.
    /// </summary>
    public class SteveUnderWear
    {
        public const string sUWHeadSetup = "FBXModels/AllModel/st_04_a_001_setup";
        public const string sUWHeadMaterial = "FBXModels/AllModel/Materials/st_04_a_001";

        public const string sUWUpperBodySetup = "FBXModels/AllModel/st_04_b_001_setup";
        public const string sUWUpperBodyMaterial = "FBXModels/AllModel/Materials/st_04_b_001";

        public const string sUWLowerBodySetup = "FBXModels/AllModel/st_04_c_001_setup";
        public const string sUWLowerBodyMaterial = "FBXModels/AllModel/Materials/st_04_c_001";

         public const string sUWGloveSteup = "FBXModels/AllModel/st_04_d_001_setup";
        public const string sUWGloveMaterials = "FBXModels/AllModel/Materials/st_04_d_001";

        public const string sUWShoseSetup = "FBXModels/AllModel/st_04_f_001_setup";
        public const string sUWShoseMaterial = "FBXModels/AllModel/Materials/st_04_f_001";

        /// <summary>
        /// Any category other than the five wear slots falls back to the head setup, never to an
        /// empty string. Code that checks for string.Empty will not see a miss.
        /// </summary>
        public static string Get_Setup(EQUIPMENT_CATEGORY parts)
        {
            switch (parts)
            {
                case EQUIPMENT_CATEGORY.Wear_Helmet:
                    return sUWHeadSetup;
                case EQUIPMENT_CATEGORY.Wear_Jersy:
                    return sUWUpperBodySetup;
                case EQUIPMENT_CATEGORY.Wear_Pants:
                    return sUWLowerBodySetup;
                case EQUIPMENT_CATEGORY.Wear_Gloves:
                    return sUWGloveSteup;
                case EQUIPMENT_CATEGORY.Wear_Shoes:
                    return sUWShoseSetup;
            }
            return sUWHeadSetup;
        }

        /// <summary>
        /// Same fallback as Get_Setup: unmatched categories get the head material.
        /// </summary>
        public static string Get_Material(EQUIPMENT_CATEGORY parts)
        {
            switch (parts)
            {
                case EQUIPMENT_CATEGORY.Wear_Helmet:
                    return sUWHeadMaterial;
                case EQUIPMENT_CATEGORY.Wear_Jersy:
                    return sUWUpperBodyMaterial;
                case EQUIPMENT_CATEGORY.Wear_Pants:
                    return sUWLowerBodyMaterial;
                case EQUIPMENT_CATEGORY.Wear_Gloves:
                    return sUWGloveMaterials;
                case EQUIPMENT_CATEGORY.Wear_Shoes:
                    return sUWShoseMaterial;
            }
            return sUWHeadMaterial;
        }
    }

    /// <summary>
    /// Devito's basic underwear, paired by equipment category like Steve's.
    /// </summary>
    public class DevitoUnderWear
    {
        /// <summary>
        /// Devito's paths follow the same layout, with the de_ prefix.
        /// </summary>
        public const string dUWHeadSetup = "FBXModels/AllModel/de_04_a_001_setup";
        public const string dUWHeadMaterial = "FBXModels/AllModel/Materials/de_04_a_001";

        public const string dUWUpperBodySetup = "FBXModels/AllModel/de_04_b_001_setup";
        public const string dUWUpperBodyMaterial = "FBXModels/AllModel/Materials/de_04_b_001";

        public const string dUWLowerBodySetup = "FBXModels/AllModel/de_04_c_001_setup";
        public const string dUWLowerBodyMaterial = "FBXModels/AllModel/Materials/de_04_c_001";

        public const string dUWGloveSteup = "FBXModels/AllModel/de_04_d_001_setup";
        public const string dUWGloveMaterials = "FBXModels/AllModel/Materials/de_04_d_001";

        public const string dUWShoseSetup = "FBXModels/AllModel/de_04_f_001_setup";
        public const string dUWShoseMaterial = "FBXModels/AllModel/Materials/de_04_f_001";

        /// <summary>
        /// Unmatched categories fall back to the head setup, as in the other wear classes.
        /// </summary>
        public static string Get_Setup(EQUIPMENT_CATEGORY parts)
        {
            switch (parts)
            {
                case EQUIPMENT_CATEGORY.Wear_Helmet:
                    return dUWHeadSetup;
                case EQUIPMENT_CATEGORY.Wear_Jersy:
                    return dUWUpperBodySetup;
                case EQUIPMENT_CATEGORY.Wear_Pants:
                    return dUWLowerBodySetup;
                case EQUIPMENT_CATEGORY.Wear_Gloves:
                    return dUWGloveSteup;
                case EQUIPMENT_CATEGORY.Wear_Shoes:
                    return dUWShoseSetup;
            }
            return dUWHeadSetup;
        }

        /// <summary>
        /// Unmatched categories fall back to the head material.
        /// </summary>
        public static string Get_Material(EQUIPMENT_CATEGORY parts)
        {
            switch (parts)
            {
                case EQUIPMENT_CATEGORY.Wear_Helmet:
                    return dUWHeadMaterial;
                case EQUIPMENT_CATEGORY.Wear_Jersy:
                    return dUWUpperBodyMaterial;
                case EQUIPMENT_CATEGORY.Wear_Pants:
                    return dUWLowerBodyMaterial;
                case EQUIPMENT_CATEGORY.Wear_Gloves:
                    return dUWGloveMaterials;
                case EQUIPMENT_CATEGORY.Wear_Shoes:
                    return dUWShoseMaterial;
            }
            return dUWHeadMaterial;
        }
    }

    public class MarieUnderWear
    {
        /// <summary>
        /// For Marie, material codes do not always match the setup codes. The upper body uses
        /// material b_004 and the lower body c_005 with 001 setups, and the shoes use the 17
        /// series. Neither path can be derived from the other.
        /// </summary>
        public const string mUWHeadSetup = "FBXModels/AllModel/ma_04_a_001_setup";
        public const string mUWHeadMaterial = "FBXModels/AllModel/Materials/ma_04_a_001";

        public const string mUWUpperBodySetup = "FBXModels/AllModel/ma_04_b_001_setup";
        public const string mUWUpperBodyMaterial = "FBXModels/AllModel/Materials/ma_04_b_004";

        public const string mUWLowerBodySetup = "FBXModels/AllModel/ma_04_c_001_setup";
        public const string mUWLowerBodyMaterial = "FBXModels/AllModel/Materials/ma_04_c_005";

        public const string mUWGloveSteup = "FBXModels/AllModel/ma_04_d_001_setup";
        public const string mUWGloveMaterials = "FBXModels/AllModel/Materials/ma_04_d_001";

        public const string mUWShoseSetup = "FBXModels/AllModel/ma_17_f_001_setup";
        public const string mUWShoseMaterial = "FBXModels/AllModel/Materials/ma_17_f_001";

         /// <summary>
         /// Unmatched categories fall back to the head setup.
         /// </summary>
         public static string Get_Setup(EQUIPMENT_CATEGORY parts)
        {
            switch (parts)
            {
                case EQUIPMENT_CATEGORY.Wear_Helmet:
                    return mUWHeadSetup;
                case EQUIPMENT_CATEGORY.Wear_Jersy:
                    return mUWUpperBodySetup;
                case EQUIPMENT_CATEGORY.Wear_Pants:
                    return mUWLowerBodySetup;
                case EQUIPMENT_CATEGORY.Wear_Gloves:
                    return mUWGloveSteup;
                case EQUIPMENT_CATEGORY.Wear_Shoes:
                    return mUWShoseSetup;
            }
            return mUWHeadSetup;
        }

        /// <summary>
        /// Unmatched categories fall back to the head material.
        /// </summary>
        public static string Get_Material(EQUIPMENT_CATEGORY parts)
        {
            switch (parts)
            {
                case EQUIPMENT_CATEGORY.Wear_Helmet:
                    return mUWHeadMaterial;
                case EQUIPMENT_CATEGORY.Wear_Jersy:
                    return mUWUpperBodyMaterial;
                case EQUIPMENT_CATEGORY.Wear_Pants:
                    return mUWLowerBodyMaterial;
                case EQUIPMENT_CATEGORY.Wear_Gloves:
                    return mUWGloveMaterials;
                case EQUIPMENT_CATEGORY.Wear_Shoes:
                    return mUWShoseMaterial;
            }
            return mUWHeadMaterial;
        }
    }
}
