/// <summary>
/// Equipment codes are 207001xx for wear and 207002xx for bike, with 01 the set and 02 to 07 the
/// parts. They equal the ITEM_TYPE EQUIP_* values, and the last two digits match COSTUME_PARTS and
/// BIKESET_PARTS, e.g. Bike_Saddle 20700207 pairs with PARTS_SADDLE 7.
/// </summary>
public enum EQUIPMENT_CATEGORY
{
    Wear_Set                                = 20700101,
    Wear_Helmet                             = 20700102,
    Wear_Jersy                              = 20700103,
    Wear_Pants                              = 20700104,
    Wear_Shoes                              = 20700105,
    Wear_Gloves                             = 20700106,
    Wear_Pads                               = 20700107,

    Bike_Set                                = 20700201,
    Bike_Frame                              = 20700202,
    Bike_Suspension                         = 20700203,
    Bike_Gear                               = 20700204,
    Bike_FrontTire                          = 20700205,
    Bike_RearTire                           = 20700206,
    Bike_Saddle                             = 20700207

}
