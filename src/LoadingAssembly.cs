using UnityEngine;

/// <summary>
/// A model on a loading screen: a boss by its key, or else the current character in its gear.
/// </summary>
public class LoadingAssembly : MonoBehaviour
{
    private int bossKey;

    public void Set_BossKey(int key)
    {
        bossKey = key;
    }

    public void Init_Character()
    {
        WorldGrandPrixBossData boss = TableManager.GetInstance().Get_WorldGrandPrixBossData(bossKey);
        if (boss != null)
        {
            AssemblyCharacter.Process_CharacterAssembly(gameObject, boss.strSetupPath, boss.strMaterialPath, 0);
            return;
        }

        AssemblyCharacter.Progress_WearEquip(gameObject, ItemDB.Get_CharacterDB());
    }
}
