using UnityEngine;

/// <summary>
/// A material the disassembly gives, with its amount; the sprite is named after the material.
/// </summary>
public class DisassembleReward : MonoBehaviour
{
    [SerializeField] private UISprite rewardIcon;
    [SerializeField] private UILabel amountLabel;

    public void Init_RewardItem(int itemKey, int amount)
    {
        rewardIcon.spriteName = ((ITEM_MATERIAL)itemKey).ToString();
        amountLabel.text = amount.ToString();
    }
}
