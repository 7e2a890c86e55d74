using UnityEngine;

/// <summary>
/// Builds a character model from its parts' setup and material paths.
/// </summary>
public static class AssemblyCharacter
{
    public static void Process_CharacterAssembly(GameObject target, string setupPath, string materialPath, int index)
    {
    }

    public static void Progress_ClearSkinnedMeshData(GameObject target)
    {
    }

    public static void Progress_WearEquip(GameObject target, CharacterDB character)
    {
    }

    public static void Progress_BikeEquip(GameObject target, CharacterDB character)
    {
    }
}
