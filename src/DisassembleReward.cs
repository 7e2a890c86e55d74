using UnityEngine;

/// <summary>
/// A material the disassembly gives, with its amount.
/// </summary>
public class DisassembleReward : MonoBehaviour
{
    public void Init_RewardItem(int itemKey, int amount)
    {
    }
}
