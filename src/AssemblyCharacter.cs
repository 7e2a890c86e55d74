using Defines;
using UnityEngine;

/// <summary>
/// Builds a character model from its parts' setup and material paths.
/// </summary>
public static class AssemblyCharacter
{
    /// <summary>
    /// Adds the part's model at the character's root, wearing the material.
    /// </summary>
    public static void Process_CharacterAssembly(GameObject target, string setupPath, string materialPath, int index)
    {
        GameObject setup = Resources.Load(setupPath) as GameObject;
        GameObject part = Object.Instantiate(setup);
        part.name = setup.name;
        part.transform.parent = target.transform;
        part.transform.localPosition = Vector3.zero;
        part.transform.localRotation = Quaternion.identity;
        part.AddComponent<SkinnedMeshPart>().material = Resources.Load(materialPath);
    }

    /// <summary>
    /// Removes every part mesh at the character's root; props and bones stay.
    /// </summary>
    public static void Progress_ClearSkinnedMeshData(GameObject target)
    {
        foreach (Transform child in target.transform)
        {
            if (child.GetComponent<SkinnedMeshPart>() != null)
            {
                Object.Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Each wear part is the equipped item's model, else the character's basic underwear (which
    /// has no pads).
    /// </summary>
    public static void Progress_WearEquip(GameObject target, CharacterDB character)
    {
        for (EQUIPMENT_CATEGORY parts = EQUIPMENT_CATEGORY.Wear_Helmet; parts <= EQUIPMENT_CATEGORY.Wear_Pads; parts++)
        {
            ItemData item = Get_EquipItem(character, parts);
            if (item != null)
            {
                Process_CharacterAssembly(target, item.setupPath, item.materialPath, 0);
            }
            else if (parts != EQUIPMENT_CATEGORY.Wear_Pads)
            {
                KEY_CHARACTER_LIST characterKey = (KEY_CHARACTER_LIST)character.bodyID;
                Process_CharacterAssembly(target, BasicRaceWear.Get_Setup(characterKey, parts), BasicRaceWear.Get_Material(characterKey, parts), 0);
            }
        }
    }

    public static void Progress_BikeEquip(GameObject target, CharacterDB character)
    {
        for (EQUIPMENT_CATEGORY parts = EQUIPMENT_CATEGORY.Bike_Frame; parts <= EQUIPMENT_CATEGORY.Bike_Saddle; parts++)
        {
            ItemData item = Get_EquipItem(character, parts);
            if (item != null)
            {
                Process_CharacterAssembly(target, item.setupPath, item.materialPath, 0);
            }
        }
    }

    /// <summary>
    /// The equipped item of the part that has a model.
    /// </summary>
    static ItemData Get_EquipItem(CharacterDB character, EQUIPMENT_CATEGORY parts)
    {
        return character.items.Find(item => item.bEquip && (int)item.itemType == (int)parts && item.setupPath != null);
    }
}

/// <summary>
/// A part's mesh on a character, with the material it wears.
/// </summary>
public class SkinnedMeshPart : MonoBehaviour
{
    public Object material;
}
