/// <summary>
/// Consumable item keys: active items end in 0x, passive items in 1x.
/// </summary>
public enum CONSUM_KEY
{
    CONSUMABLEITEM_ACTIVE_00    = 22000000, // 유단 바나나 
    CONSUMABLEITEM_ACTIVE_01    = 22000001, // 두툼구름 
    CONSUMABLEITEM_ACTIVE_02    = 22000002, // 스프링 쥬스 
    CONSUMABLEITEM_PASSIVE_00   = 22000010, // 힘의 주스
    CONSUMABLEITEM_PASSIVE_01   = 22000011, // 체력의 주스
    CONSUMABLEITEM_PASSIVE_02   = 22000012, // 교만의 혈청

}
