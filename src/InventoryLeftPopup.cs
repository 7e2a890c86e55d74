/*
 * Runs a left-side popup with two modes, upgrade and disassemble, which share one panel label, one
 * main button and one cost label. In upgrade mode the player holds add or remove buttons, and
 * Update repeats Progress_EnchantItem at shorter and shorter intervals. Each step changes how many
 * material units are assigned, within the remaining need and the materials owned. Button_Upgrade
 * spends the assigned materials and gold, and the item gains a level once its accumulated count
 * reaches the table total. In disassemble mode up to 10 items are queued and their reward
 * materials are summed per key. Button_Disassemble grants those materials, spends gold and deletes
 * the items. Refresh_Cost runs after each change; it stores the cost that the spend methods later
 * use and sets buttonBlock.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryLeftPopup : MonoBehaviour
{
    public enum LeftPopUp
    {
        Upgrade,
        Disassemble,
    }
    private InventoryUIManager.InventoryTap inventoryTap;
    /// <summary>
    /// Which mode is open; the item handler, cost and close logic all branch on it.
    /// </summary>
    private LeftPopUp state = LeftPopUp.Upgrade;

    [Header("인벤토리 UI 매니저")] [SerializeField] private InventoryUIManager inventoryUI;

    [Header("패널 이름 라벨")] [SerializeField] private UILabel panelLabel;
    [Header("할당된 패널 오브젝트들")] [SerializeField] private GameObject[] changePanels;

    [Header("강화 부분 설정")] [SerializeField] private UpgradeSlot prevSlot;
    [SerializeField] private UpgradeSlot upgradeSlot;
    [Header("강화 퍼센트 라벨")] [SerializeField] private UILabel upgradeLabel;
    [Header("강화 게이지 설정")] [SerializeField] private UISlider currentSlider;
    [SerializeField] private UISlider upgradeSlider;
    [Header("강화 재료 부분")] [SerializeField] private UISprite enchantMaterial;
    [SerializeField] private UILabel enchantMaterialCount;
    [Header("분해 부분 설정")] [SerializeField] private DisassembleSlot[] disassembleSlots;
    [SerializeField] private DisassembleReward[] disassembleRewards;

    [Header("패널의 메인 버튼")] [SerializeField]
    private UIButton panelMainButton;
    [SerializeField] private UILabel mainbuttonLabel;
    [SerializeField] private UILabel costLabel;
    [SerializeField] private GameObject buttonBlock;

    private bool addEnchantItem = false;
    private bool removeEnchantItem = false;
    private float progressTime;

    [Range(0.2f, 0.5f)]
    private float eventTime = 0.5f;

    private ItemInfoUI upgradeItemData;

    /// <summary>
    /// Material units the item needs for one level, from the table.
    /// </summary>
    private int upgradeTotalAmount;
    /// <summary>
    /// Units still needed for the next level: the total minus the item's current enchantCount.
    /// </summary>
    private int upgradeLeftAmount;
    /// <summary>
    /// Units the player has assigned so far; it stays between 0 and upgradeLeftAmount.
    /// </summary>
    private int upgradeAssinAmount;
    private int upgradeCost;
    private ENCHANT_KEY enchantMaterialKey;

    private int disassembleCost;
    private List<ItemInfoUI> disassembleItems = new List<ItemInfoUI>();
    private Dictionary<ENCHANT_KEY, int> disassembleMaterial = new Dictionary<ENCHANT_KEY, int>();
    /// <summary>
    /// The three reward keys shown in the reward slots; Progress_DisassembleRewardSetting replaces
    /// this array with the wear or bike set.
    /// </summary>
    private ITEM_MATERIAL[] material = new ITEM_MATERIAL[3];

    private ITEM_MATERIAL[] wearMaterial = new ITEM_MATERIAL[]
    {
        ITEM_MATERIAL.ENCHANTITEM_09_PLASTIC_PANEL,
        ITEM_MATERIAL.ENCHANTITEM_13_SRWING_MACHINE,
        ITEM_MATERIAL.ENCHANTITEM_14_GLUE,
    };

    private ITEM_MATERIAL[] bikeMaterial = new ITEM_MATERIAL[]
    {
        ITEM_MATERIAL.ENCHANTITEM_07_SPANNER,
        ITEM_MATERIAL.ENCHANTITEM_02_MD400,
        ITEM_MATERIAL.ENCHANTITEM_06_COMPRESSOR,
    };

    private void Awake()
    {
        // Makes sure entry 0 exists. Set_PanelMainButton replaces that entry instead of adding
        // one, so the button only runs the callback of the current mode.
        panelMainButton.onClick.Add(new EventDelegate());
    }

    /// <summary>
    /// Drives hold-to-repeat. Pressing fires one step at once, which moves eventTime from 0.5 to
    /// 0.3. The next steps come after more than 0.3 s, then after more than 0.1 s. After that
    /// eventTime is negative, so a step fires on every frame until release.
    /// </summary>
    private void Update()
    {
        if (addEnchantItem)
        {
            progressTime += Time.deltaTime;

            if (progressTime > eventTime)
            {
                Progress_EnchantItem(1);
            }
        }
        else if (removeEnchantItem)
        {
            progressTime += Time.deltaTime;

            if (progressTime > eventTime)
            {
                Progress_EnchantItem(-1);
            }
        }

        // With neither button held, the timer goes back to its slow start. This also undoes the
        // eventTime decrement made by refresh calls that use amount 0.
        if (!addEnchantItem && !removeEnchantItem)
        {
            eventTime = 0.5f;
            progressTime = 0f;
        }
    }

    /// <summary>
    /// Switching tab closes an open upgrade panel, drops the queued items and swaps the reward
    /// material set, because wear and bike items break into different materials.
    /// </summary>
    public void Set_InventoryTap(InventoryUIManager.InventoryTap tap)
    {
        inventoryTap = tap;
        if (gameObject.activeSelf && state == LeftPopUp.Upgrade)
        {
            Button_Close();
        }
        disassembleItems.Clear();
        Refresh_DisassembleSetting();
        // Refresh_DisassembleSetting runs before the material array is swapped. The queue is
        // already empty at that point, so only zeros are shown, and the next call rewrites the
        // reward slots with the new tab's set.
        Progress_DisassembleRewardSetting();
    }

    public void Init_UpgradePanel(ItemInfoUI selectUI)
    {
        upgradeItemData = selectUI;
        addEnchantItem = false;
        removeEnchantItem = false;
        state = LeftPopUp.Upgrade;
        // Amounts are zeroed before Refresh_UpgradeSetting, which runs Progress_EnchantItem(0) to
        // rebuild them for the new item.
        Init_UpgradeSetting();
        Progress_PanelChange(0);
        panelLabel.TextKey = 60002303;
        mainbuttonLabel.TextKey = 60002303;
        Refresh_UpgradeSetting();
        Refresh_Cost();
        Set_PanelMainButton(Button_Upgrade);
        inventoryUI.Progress_DisableObjTrue();
        this.gameObject.SetActive(true);
    }

    public void Init_DisassemblePanel()
    {
        addEnchantItem = false;
        removeEnchantItem = false;
        state = LeftPopUp.Disassemble;
        // Each opening of this mode starts with an empty queue.
        disassembleItems.Clear();
        Progress_PanelChange(1);
        Refresh_DisassembleSetting();
        panelLabel.TextKey = 60002304;
        mainbuttonLabel.TextKey = 60002304;
        Refresh_Cost();
        Set_PanelMainButton(Button_Disassemble);
        inventoryUI.Progress_DisableObjTrue();
        this.gameObject.SetActive(true);
    }

    private void Set_PanelMainButton(EventDelegate.Callback callback)
    {
        if (panelMainButton.onClick.Count <= 0)
        {
            panelMainButton.onClick.Add(new EventDelegate());
        }

        panelMainButton.onClick[0] = new EventDelegate(callback);
    }

    public void Init_CounsumItemPanel()
    {
        Button_Close();
    }

    /// <summary>
    /// Price is the per-unit table cost times the assigned units; for example, 30 per unit with 4
    /// units assigned gives 120.
    /// </summary>
    private int Get_UpgradePrice()
    {
        int itemprice = 0;
        int price = 0;

        if (upgradeItemData != null)
        {
            itemprice = TableManager.GetInstance().Get_UpgradeCost(upgradeItemData.Get_ItemData());
        }

        price = itemprice * upgradeAssinAmount;

        bool blocked = false;
        Color costColor = Color.black;

        // A zero price means no item or nothing assigned. It blocks the button but keeps the label
        // black; red is shown only when the player lacks the gold.
        if (price <= 0)
        {
            blocked = true;
        }
        else
        {
            blocked = !ItemDB.Check_EnoughMoneyType(TYPE_KEY.RESOURCE_GOLD, price);
            costColor = (blocked == true) ? Color.red : Color.black;
        }

        costLabel.color = costColor;
        buttonBlock.SetActive(blocked);

        return price;
    }

    /// <summary>
    /// Sums the table cost of every queued item; an empty queue gives 0 and blocks the button the
    /// same way as the upgrade price does.
    /// </summary>
    private int Get_DisassemblPrice()
    {
        int price = 0;
        TableManager tableManager = TableManager.GetInstance();

        for (int i = 0; i < disassembleItems.Count; i++)
        {
            ItemData data = disassembleItems[i].Get_ItemData();

            price += tableManager.Get_DisassembleCost(data);
        }

        bool blocked = false;
        Color costColor = Color.black;

        if (price <= 0)
        {
            blocked = true;
        }
        else
        {
            blocked = !ItemDB.Check_EnoughMoneyType(TYPE_KEY.RESOURCE_GOLD, price);
            costColor = (blocked == true) ? Color.red : Color.black;
        }

        costLabel.color = costColor;
        buttonBlock.SetActive(blocked);

        return price;
    }

    /// <summary>
    /// The stored costs are the amounts Process_Upgrade and Progress_Disassemble actually spend, so
    /// this must run after any change to the assignment or the queue.
    /// </summary>
    private void Refresh_Cost()
    {
        if (state == LeftPopUp.Upgrade)
        {
            upgradeCost = Get_UpgradePrice();
            costLabel.text = upgradeCost.ToString();
        }
        else if (state == LeftPopUp.Disassemble)
        {
            disassembleCost = Get_DisassemblPrice();
            costLabel.text = disassembleCost.ToString();
        }
    }

    /// <summary>
    /// amount is +1, -1, or 0 for a pure refresh. The assignment only changes while curEnchantVal
    /// is below 5.
    /// </summary>
    private void Progress_EnchantItem(int amount)
    {
        if (upgradeItemData == null)
        {
            return;
        }

        bool stepped = false;

        eventTime -= 0.2f;
        progressTime = 0f;

        if (upgradeItemData.Get_ItemData().curEnchantVal < 5)
        {
            upgradeAssinAmount += amount;

            // upgradeLeftAmount comes from the previous Refresh_UpgradeMaterialInfo, which runs at
            // the end of this method. Example: 3 left, 3 assigned, +1 gives 4, so the value is
            // clamped back to 3 and no click plays.
            if (upgradeAssinAmount > upgradeLeftAmount)
            {
                upgradeAssinAmount = upgradeLeftAmount;
            }
            else if (upgradeAssinAmount < 0)
            {
                upgradeAssinAmount = 0;
            }
            else
            {
                stepped = true;
            }
        }

        enchantMaterialKey = TableManager.GetInstance().Get_UpgradeMaterial(upgradeItemData.Get_ItemData());

        // This step is undone when the owned materials can't cover the new amount. Example: 2
        // owned, 2 assigned, +1 gives 3, the check fails and it returns to 2.
        if (!ItemDB.Check_EnoughMaterial(enchantMaterialKey, upgradeAssinAmount))
        {
            upgradeAssinAmount -= amount;
            stepped = false;
        }

        ItemData itemdata = upgradeItemData.Get_ItemData();
        int curStat = itemdata.Get_FinalStat();
        // Preview stats: the left slot shows the current final stat, the right slot adds the stat
        // gained at the next level.
        int upgradeStat = TableManager.GetInstance().Get_UpgradeAddStat(itemdata.itemGrade, itemdata.itemType, itemdata.curEnchantVal + 1);

        prevSlot.Refresh_ItemStat(curStat);
        upgradeSlot.Refresh_ItemStat(curStat + upgradeStat);

        // The click only plays when the assignment really moved within bounds; refresh calls with
        // 0 stay silent.
        if (stepped && amount != 0)
        {
            SoundMgr.Instance.PlayOneShot(SoundMgr.Instance.clickSound);
        }

        Refresh_Cost();
        Refresh_UpgradeMaterialInfo();
    }

    private void Refresh_UpgradeSetting()
    {
        prevSlot.Init_SlotData(upgradeItemData);
        upgradeSlot.Init_SlotData(upgradeItemData);

        enchantMaterial.enabled = upgradeItemData != null;
        // With no item the sprite is hidden and its name is cleared.
        enchantMaterial.spriteName = upgradeItemData == null ? string.Empty : TableManager.GetInstance().Get_UpgradeMaterialSprite(upgradeItemData.Get_ItemData());

        Progress_EnchantItem(0);
        Refresh_UpgradeMaterialInfo();
    }

    private void Refresh_UpgradeMaterialInfo()
    {
        enchantMaterialCount.enabled = upgradeItemData != null;

        if (upgradeItemData != null)
        {
            ItemData itemdata = upgradeItemData.Get_ItemData();

            upgradeTotalAmount = TableManager.GetInstance().Get_UpgradeNeedMaterialAmount(itemdata);
            // Example: a total of 10 and an enchantCount of 4 leave 6. With 2 assigned, the label
            // reads (2/6), the current bar is 0.4 and the upgrade bar is 0.6.
            upgradeLeftAmount = upgradeTotalAmount - itemdata.enchantCount;

            enchantMaterialCount.text = string.Format("({0}/{1})", upgradeAssinAmount, upgradeLeftAmount);

            // At level 5 or higher the current bar is full and the upgrade bar is left as it was.
            if (upgradeItemData.Get_ItemData().curEnchantVal >= 5)
            {
                currentSlider.value = 1;
            }
            else
            {
                currentSlider.value = (float)itemdata.enchantCount / (float)upgradeTotalAmount;
                upgradeSlider.value = (float)(itemdata.enchantCount + upgradeAssinAmount) / (float)upgradeTotalAmount;
            }
        }

        Refresh_UpgradeLabel();
    }

    private void Refresh_UpgradeLabel()
    {
        if (upgradeItemData != null)
        {
            // Set items show a fixed 100% with no gain and skip the calculation below.
            if (upgradeItemData.Get_MyItemType().Check_TypeIsBikeSet()
                || upgradeItemData.Get_MyItemType().Check_TypeIsWearSet())
            {
                upgradeLabel.text = string.Format("100% {0}(+0.0%){1}", "[CFFF03FF]", "[-]");
                currentSlider.value = 1.0f;
                return;
            }
        }

        // Example: 2 assigned of a total of 10 gives +20.0%.
        float progress = ((float)upgradeAssinAmount / (float)upgradeTotalAmount) * 100f;
        progress = (progress <= 0f) ? 0f : progress;
        // 나누기 0되면 값이 에러가 남
        if(float.IsNaN(progress))
        {
            progress = 0f;
        }

        string per = string.Format("+{0:f1}%", progress);

        float curProcess = 0f;

        if (upgradeItemData != null)
        {
            // Current progress as a percent, for example enchantCount 4 of 10 gives 40. The label
            // then reads 40% (+20.0%), with the gain inside a colour tag that [-] closes.
            curProcess = (float)upgradeItemData.Get_ItemData().enchantCount / (float)upgradeTotalAmount * 100f;
            if (upgradeItemData.Get_ItemData().curEnchantVal >= 5)
            {
                curProcess = 100f;
                per = "0";
            }
        }

        upgradeLabel.text = string.Format("{0:0}% {2}({1}){3}", curProcess, per, "[CFFF03FF]", "[-]");
    }

    private bool Process_Upgrade()
    {
        ItemData itemdata = upgradeItemData.Get_ItemData();

        // An item already at its maximum level is refused before anything is spent.
        if (itemdata.curEnchantVal >= itemdata.maxEnchantVal)
        {
            return false;
        }

        // Materials and gold are checked again at spend time against the stored upgradeCost.
        if (ItemDB.Check_EnoughMaterial(enchantMaterialKey, upgradeAssinAmount) && ItemDB.Check_EnoughMoneyType(TYPE_KEY.RESOURCE_GOLD, upgradeCost))
        {
            ItemDB.Progress_SpendMaterial((int)enchantMaterialKey, upgradeAssinAmount);
            ItemDB.Process_SpendMoneyType(TYPE_KEY.RESOURCE_GOLD, upgradeCost);
            ItemDB.Get_CharacterDB().Add_StatisticsValue(E_STATISTICS_KEY.KEY_ENCHANT_SPEND, upgradeAssinAmount);
            itemdata.enchantCount += upgradeAssinAmount;

            // Reaching the total raises the level by one and resets the count to 0. Any units
            // above the total are not carried over; for example, 8 plus 5 of 10 becomes level +1
            // with a count of 0.
            if (itemdata.enchantCount >= upgradeTotalAmount)
            {
                itemdata.curEnchantVal += 1;
                itemdata.enchantCount = 0;
            }

            if (itemdata.curEnchantVal >= 5)
            {
                // 통계 - 5강
                ItemDB.Get_CharacterDB().Add_StatisticsValue(itemdata.Get_MaxEnchantStatisticsType(), 1);
            }
            ItemDB.Get_CharacterDB().Add_StatisticsValue(E_STATISTICS_KEY.KEY_SKILL_ENCHANT, 1);

            // The left slot shows the new level and the right slot the level after it.
            prevSlot.Refresh_Star(itemdata.curEnchantVal);
            upgradeSlot.Refresh_Star(itemdata.curEnchantVal + 1);

            // The zeroed amounts are rebuilt by the Progress_ItemHandler call in Button_Upgrade.
            Init_UpgradeSetting();
            inventoryUI.Refresh_Material();
            inventoryUI.Refresh_StatGage();
            upgradeItemData.Refresh_ItemInfo();

            SoundMgr.Instance.PlayOneShot(SoundMgr.Instance.enchantSound);
            return true;
        }

        return false;
    }

    private void Init_UpgradeSetting()
    {
        upgradeAssinAmount = 0;
        upgradeCost = 0;
        upgradeTotalAmount = 0;
        upgradeLeftAmount = 0;
    }

    /// <summary>
    /// Sums rewards per material key; for example, two items giving 3 and 2 of the same key yield
    /// 5. Only the three keys in material are shown, but Progress_Disassemble grants every key in
    /// the dictionary.
    /// </summary>
    private void Refresh_DisassembleMaterial()
    {
        TableManager tableManager = TableManager.GetInstance();
        disassembleMaterial.Clear();

        for (int i = 0; i < disassembleItems.Count; i++)
        {
            ItemData itemdata = disassembleItems[i].Get_ItemData();

            ENCHANT_KEY matieralType = tableManager.Get_DisassembleMaterial(itemdata);
            int matieralAmount = tableManager.Get_DisassembleMaterialAmount(itemdata);

            if (!disassembleMaterial.ContainsKey(matieralType))
            {
                disassembleMaterial.Add(matieralType, matieralAmount);
            }
            else
            {
                disassembleMaterial[matieralType] += matieralAmount;
            }
        }

        for (int i = 0; i < material.Length; i++)
        {
            int amount = 0;

            if (disassembleMaterial.ContainsKey((ENCHANT_KEY)material[i]))
            {
                amount = disassembleMaterial[(ENCHANT_KEY)material[i]];
            }

            // Reward slot i displays material[i], so disassembleRewards needs at least as many
            // entries as material.
            disassembleRewards[i].Init_RewardItem((int)material[i], amount);
        }
    }

    /// <summary>
    /// Fills slots in queue order and clears the rest; the cost and rewards are then recomputed
    /// from the same queue.
    /// </summary>
    private void Refresh_DisassembleSetting()
    {
        for (int i = 0; i < disassembleSlots.Length; i++)
        {
            if (i < disassembleItems.Count)
            {
                disassembleSlots[i].Init_ItemData(disassembleItems[i]);
            }
            else
            {
                disassembleSlots[i].Init_ItemData(null);
            }
        }

        Refresh_Cost();
        Refresh_DisassembleMaterial();
    }

    private void Progress_DisassembleRewardSetting()
    {
        // Tabs other than WEAR and BIKE keep whatever set was last assigned.
        switch (inventoryTap)
        {
            case InventoryUIManager.InventoryTap.WEAR:
                material = wearMaterial;
                break;
            case InventoryUIManager.InventoryTap.BIKE:
                material = bikeMaterial;
                break;
        }

        for (int i = 0; i < disassembleRewards.Length; i++)
        {
            disassembleRewards[i].Init_RewardItem((int)material[i], 0);
        }
    }

    /// <summary>
    /// No gold check is made here; the only check is in Get_DisassemblPrice, which sets
    /// buttonBlock. The granted materials and the spent gold come from values stored by the last
    /// refresh.
    /// </summary>
    private void Progress_Disassemble()
    {
        foreach (KeyValuePair<ENCHANT_KEY, int> iter in disassembleMaterial)
        {
            ItemDB.Set_ObtainItem((int)iter.Key, iter.Value);
        }

        ItemDB.Process_SpendMoneyType(TYPE_KEY.RESOURCE_GOLD, disassembleCost);

        for (int i = 0; i < disassembleItems.Count; i++)
        {
            ItemDB.Set_DeleteItem(disassembleItems[i].Get_ItemData().uID);
        }

        // Clearing and refreshing resets the slots, rewards and cost to their empty state.
        disassembleItems.Clear();
        Refresh_DisassembleSetting();
        inventoryUI.Refresh_InventoryUI();
        SoundMgr.Instance.PlayOneShot(SoundMgr.Instance.itemRepairSound);
    }

    public bool Check_PanelState(LeftPopUp key)
    {
        return state == key;
    }

    /// <summary>
    /// Index 0 is the upgrade panel and index 1 the disassemble panel; only the matching entry
    /// stays active.
    /// </summary>
    private void Progress_PanelChange(int index)
    {
        for (int i = 0; i < changePanels.Length; i++)
        {
            changePanels[i].SetActive(index == i);
        }
    }

    public void Progress_ItemHandler(ItemInfoUI tInfoUI)
    {
        if (state == LeftPopUp.Upgrade)
        {
            // In upgrade mode a new selection replaces the target and resets the assignment.
            upgradeItemData = tInfoUI;
            Init_UpgradeSetting();
            Refresh_UpgradeSetting();
        }
        else if (state == LeftPopUp.Disassemble)
        {
            if (!tInfoUI.Check_CanDisassemble())
            {
                return;
            }

            // The queue is capped at 10 items, regardless of how many slots are assigned. Items
            // that can't be disassembled and items already queued are ignored.
            if (disassembleItems.Count >= 10) return;

            if (!disassembleItems.Contains(tInfoUI))
            {
                disassembleItems.Add(tInfoUI);
                Refresh_DisassembleSetting();
            }
        }
    }

    public void Remove_DisassemleItem(ItemInfoUI titem)
    {
        // Removing an item that is not queued changes nothing, but the views are still refreshed.
        disassembleItems.Remove(titem);
        Refresh_DisassembleSetting();
    }

    public void Button_Disassemble()
    {
        Progress_Disassemble();
    }

    public void Button_Upgrade()
    {
        // The handler is called again with the same item whether or not the upgrade succeeded, so
        // the preview, cost and bars match the item's new level.
        Process_Upgrade();
        Progress_ItemHandler(upgradeItemData);
    }

    public void ButtonPress_AddEnchantItem()
    {
        addEnchantItem = true;
        // Press gives one immediate step; Update handles the repeats while the flag stays set.
        Progress_EnchantItem(1);
    }

    public void ButtonRelease_AddEnchantItem()
    {
        addEnchantItem = false;
    }

    public void ButtonPress_RemoveEnchantItem()
    {
        removeEnchantItem = true;
        Progress_EnchantItem(-1);
    }

    public void ButtonRelease_RemoveEnchantItem()
    {
        removeEnchantItem = false;
    }

    public void Button_Close()
    {
        // Closing in upgrade mode drops the assignment, while a disassemble queue is kept until
        // the next opening or tab change clears it.
        if (state == LeftPopUp.Upgrade)
        {
            upgradeAssinAmount = 0;
        }
        else if (state == LeftPopUp.Disassemble)
        {
        }

        // The click sound only plays when the popup was actually visible.
        if (this.gameObject.activeSelf)
        {
            SoundMgr.Instance.PlayOneShot(SoundMgr.Instance.clickSound);
        }
        inventoryUI.Progress_DisableObjFalse();
        this.gameObject.SetActive(false);
    }
}
