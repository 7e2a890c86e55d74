/// <summary>
/// Item type keys. The EQUIP values repeat EQUIPMENT_CATEGORY and the STAT values repeat CHAR_STAT,
/// so the enums must be kept in step.
/// </summary>
public enum ITEM_TYPE
{
    RESOURCE_GOLD       = 10111111, // 골드
    RESOURCE_CASH       = 10222222, // 캐시
    RESOURCE_TIME       = 10222223, // 엑션포인트 시간 관리용
    RESOURCE_EXP        = 10333333, // 경험치
    CHRACTER            = 10333334, // 캐릭터
    ItemType_Enemy      = 10333335, // 보스 몬스터
    RESOURCE_TRICK      = 10555555, // 기술 포인트
    MAP_01_SANTORINI    = 30000001, // 맵
    ItemType_SetItem    = 30000002, // 세트이름
    RESOURCE_ACTION_POINT = 10666666,   // 액션포인트

    /// <summary>
    /// Wear set and wear parts, 207001xx.
    /// </summary>
    EQUIP_WEAR_SET      = 20700101, // 웨어 구성 세트
    EQUIP_WEAR_HELMET   = 20700102, // 웨어 헬멧
    EQUIP_WEAR_JERSEY   = 20700103, // 웨어 져지
    EQUIP_WEAR_PANTS    = 20700104, // 웨어 팬츠
    EQUIP_WEAR_SHOES    = 20700105, // 웨어 신발
    EQUIP_WEAR_GLOVES   = 20700106, // 웨어 장갑
    EQUIP_WEAR_PADS     = 20700107, // 웨어 무릎보호대

    /// <summary>
    /// Bike set and bike parts, 207002xx.
    /// </summary>
    EQUIP_BIKE_SET          = 20700201, // 자전거 구성 세트
    EQUIP_BIKE_FRAME        = 20700202, // 바이크 프레임
    EQUIP_BIKE_SUSPENSION   = 20700203, // 바이크 서스펜션
    EQUIP_BIKE_GEAR         = 20700204, // 바이크 기어
    EQUIP_BIKE_FRONTTIRE    = 20700205, // 바이크 전륜
    EQUIP_BIKE_REARTIRE     = 20700206, // 바이크 후륜
    EQUIP_BIKE_SADDLE       = 20700207, // 바이크 안장

    ENCHANTITEM = 10700000, // 아이템 강화

    /// <summary>
    /// Stat types share the 208000xx range with CHAR_STAT; ItemType_None sits at the end of that
    /// range instead of being 0.
    /// </summary>
    STAT_TOPSPEED       = 20800001, // 스텟 최고 속도
    STAT_ZERO_TO_HUNDRED= 20800002, // 스텟 제로에서 백까지
    STAT_RUNSPEED       = 20800003, // 스텟 주행 속력 
    STAT_JUMP           = 20800004, // 스텟 점프력
    STAT_MAXBOOSTER     = 20800005,
    STAT_BOOSTER_CHARGE = 20800006,
    ItemType_GetStat_Endurance      = 20800007,
    ItemType_GetStat_PhysicalStrength= 20800008,
    ItemType_GetStat_Agility        = 20800009,
    ItemType_GetStat_Balance        = 20800010,
    ItemType_None                   = 20800011,
}
