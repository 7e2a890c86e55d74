/// <summary>
/// Enchant materials are coded as ITEM_TYPE.ENCHANTITEM's 10700000 plus 1 to 14. The numbers 3 and
/// 12 have no member, so stepping through the values by adding one reaches undefined values.
/// </summary>
public enum ITEM_MATERIAL
{
    ENCHANTITEM_01_TAPE             =   10700001,   // 테이프
    ENCHANTITEM_02_MD400            =   10700002,   // 접착제
    ENCHANTITEM_04_CHAIN            =   10700004,   // 체인
    ENCHANTITEM_05_WRLDING_MACHINE  =   10700005,   // 용접기
    ENCHANTITEM_06_COMPRESSOR       =   10700006,   // 콤프레서
    ENCHANTITEM_07_SPANNER          =   10700007,   // 렌치
    ENCHANTITEM_08_RUBBER_PATCH     =   10700008,   // 고무판
    ENCHANTITEM_09_PLASTIC_PANEL    =   10700009,   // 플라스틱판
    ENCHANTITEM_10_MACROMOLECULE    =   10700010,   // 고분자
    ENCHANTITEM_11_WIRE             =   10700011,   // 전선
    ENCHANTITEM_13_SRWING_MACHINE   =   10700013,   // 재봉틀
    ENCHANTITEM_14_GLUE             =   10700014,   // 본드
}
