/*
 * Builds the inventory screen once per test in Scene, with item slots, the left popup's upgrade
 * and disassemble parts and the sound manager, on a save from Reset and NewSave plus the items
 * each test obtains. Tests drive it through slot taps, the popup's press and release of the add
 * button with engine time between them, and the main button, then read labels, sliders, stars,
 * resources and statistics. The disassemble queue and the upgrade assignment both stay in the
 * popup until its main button spends them. The last tests cover the item trigger, the cart, stat
 * rows and random box counts and times.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests
{
    /// <summary>
    /// Item keys as ints, the form Set_ObtainItem and Get_Resource take.
    /// </summary>
    const int Gold = (int)TYPE_KEY.RESOURCE_GOLD;
    const int Glue = (int)ENCHANT_KEY.ENCHANTITEM_14_GLUE;
    const int Panel = (int)ENCHANT_KEY.ENCHANTITEM_09_PLASTIC_PANEL;
    const int Spanner = (int)ENCHANT_KEY.ENCHANTITEM_07_SPANNER;

    /// <summary>
    /// The inventory screen as a scene holds it: the item slots, the left popup with its upgrade
    /// and disassemble parts, and the sound manager.
    /// </summary>
    class Scene
    {
        public InventoryUIManager ui;
        public InventoryLeftPopup popup;
        public ItemInfoUI[] slots;
        public UILabel[] materials;
        public UILabel stat, panelLabel, count, percent, cost;
        public UpgradeSlot prev, next;
        public GameObject[] prevStars, nextStars;
        public DisassembleSlot[] dSlots;
        public DisassembleReward[] rewards;
        public GameObject block, dim;
        public UIButton button;
        public UISprite mat;
        public UISlider up;
        public AudioSource audio;

        /// <summary>
        /// The order matters: the popup needs ui and its slots, and the slots, disassemble slots
        /// and ui get leftPopup only once the popup exists.
        /// </summary>
        public Scene()
        {
            audio = TestKit.Sound().myAudio;

            // Thirty item slots and six material labels; the tests read glue from materials[5] and
            // plastic panels from materials[3].
            slots = Many(30, i => Slot());
            materials = Many(6, i => L());
            dim = TestKit.Obj("dim", false);
            ui = TestKit.Make<InventoryUIManager>("Inventory", "itemSlots", slots, "materialLabels", materials, "statGageLabel", stat = L(),
                "wearMiddleToggles", Many(7, i => TestKit.Widget<UIToggle>("w")), "bikeMiddleToggles", Many(7, i => TestKit.Widget<UIToggle>("b")),
                "disableObjs", new[] { dim });
            prevStars = Many(5, i => TestKit.Obj("star"));
            nextStars = Many(5, i => TestKit.Obj("star"));
            // enchantOffset 0 shows the current level and 1 the next, so a fresh helmet reads 10
            // and 12.
            prev = Side(prevStars, 0);
            next = Side(nextStars, 1);
            dSlots = Many(10, i => TestKit.Make<DisassembleSlot>("dslot", "slotItem", Slot()));
            rewards = Many(3, i => TestKit.Make<DisassembleReward>("reward", "rewardIcon", TestKit.Widget<UISprite>("icon"), "amountLabel", L()));
            popup = TestKit.Make<InventoryLeftPopup>("LeftPopup", "inventoryUI", ui, "panelLabel", panelLabel = L(),
                "changePanels", new[] { TestKit.Obj("upgrade"), TestKit.Obj("disassemble") }, "prevSlot", prev, "upgradeSlot", next,
                "upgradeLabel", percent = L(), "currentSlider", TestKit.Widget<UISlider>("cur"), "upgradeSlider", up = TestKit.Widget<UISlider>("up"),
                "enchantMaterial", mat = TestKit.Widget<UISprite>("mat"), "enchantMaterialCount", count = L(), "disassembleSlots", dSlots,
                "disassembleRewards", rewards, "panelMainButton", button = TestKit.Widget<UIButton>("button"), "mainbuttonLabel", L(),
                "costLabel", cost = L(), "buttonBlock", block = TestKit.Obj("block"));
            // Concat<Component> lets the two slot arrays and ui share one loop.
            foreach (Component c in slots.Concat<Component>(dSlots).Append(ui))
            {
                TestKit.Set(c, "leftPopup", popup);
            }
            // The popup starts closed, and one step lets every component run its first update
            // before a test reads anything.
            popup.gameObject.SetActive(false);
            Engine.Step();
        }

        UpgradeSlot Side(GameObject[] stars, int offset)
        {
            return TestKit.Make<UpgradeSlot>("side", "slotItem", Slot(), "statLabel", L(), "stars", stars, "enchantOffset", offset);
        }

        public string Stat(UpgradeSlot side) => TestKit.Get<UILabel>(side, "statLabel").text;
        public int Stars(GameObject[] stars) => stars.Count(s => s.activeSelf);
        /// <summary>
        /// Name of the last clip played, or null when none has been.
        /// </summary>
        public string Played => audio.playedClips.Count == 0 ? null : audio.playedClips.Last().name;
        /// <summary>
        /// Icon name and amount joined by "x", as in "ENCHANTITEM_09_PLASTIC_PANELx4".
        /// </summary>
        public string Reward(int i) => TestKit.Get<UISprite>(rewards[i], "rewardIcon").spriteName + "x" + TestKit.Get<UILabel>(rewards[i], "amountLabel").text;
        /// <summary>
        /// Item queued in disassemble slot i; null once the slot is emptied.
        /// </summary>
        public ItemData Queued(int i) => TestKit.Get<ItemInfoUI>(dSlots[i], "slotItem").Get_ItemData();

        /// <summary>
        /// Holds the add button down for the given time; the first test shows one material added at
        /// once, then a repeat after a wait.
        /// </summary>
        public void Hold(float seconds)
        {
            popup.ButtonPress_AddEnchantItem();
            Engine.RunFor(seconds);
            popup.ButtonRelease_AddEnchantItem();
        }
    }

    /// <summary>
    /// An array of n values made from the indexes 0 to n-1.
    /// </summary>
    static T[] Many<T>(int n, System.Func<int, T> make) => Enumerable.Range(0, n).Select(make).ToArray();
    static UILabel L() => TestKit.Widget<UILabel>("label");
    static ItemInfoUI Slot() => TestKit.Make<ItemInfoUI>("slot", "enchantLabel", L());
    static int Value(E_STATISTICS_KEY key) => ItemDB.Get_CharacterDB().statisticsContainer.Get_Value(key);

    [Fact]
    public void Upgrade_HoldingAssignsUpToWhatIsLeftAndOwned_AndReachingTheTotalRaisesTheLevel()
    {
        TestKit.Reset();
        CharacterDB character = TestKit.NewSave();
        // 1000 gold and 30 glue; the fresh helmet in slot 0 gives the stat label 120.
        ItemDB.Set_ObtainItem(Gold, 1000);
        ItemDB.Set_ObtainItem(Glue, 30);
        Scene s = new Scene();
        ItemData helmet = s.slots[0].Get_ItemData();
        Assert.Equal("120", s.stat.text);

        // The wear tab lists the helmet first; its slot's tap opens the popup and the dimmed objects.
        s.slots[0].Button_ItemSlot();
        Assert.True(s.dim.activeSelf);
        Assert.Equal("Upgrade", s.panelLabel.text);
        // A level 0 helmet: stat 10 now and 12 next, none of 20 glue assigned, no cost, and the
        // button blocked.
        Assert.Equal(("10", "12", "(0/20)", "0", "Icon_Glue"), (s.Stat(s.prev), s.Stat(s.next), s.count.text, s.cost.text, s.mat.spriteName));
        Assert.True(s.block.activeSelf);

        // The repeat waits before it starts, then stops at the 20 left to the next level.
        Engine.Step();
        s.popup.ButtonPress_AddEnchantItem();
        // 0.25 s in, only the first glue is assigned; 1.5 s more reach the cap, one click sound
        // per glue.
        Engine.RunFor(0.25f);
        Assert.Equal("(1/20)", s.count.text);
        Engine.RunFor(1.5f);
        s.popup.ButtonRelease_AddEnchantItem();
        Assert.Equal("(20/20)", s.count.text);
        Assert.Equal(20, s.audio.playedClips.Count(c => c.name == "clickSound"));
        // Twenty glue cost 600 gold, 30 each; the cost is black while affordable and the block
        // lifts, and the full assignment previews +100%.
        Assert.Equal("600", s.cost.text);
        Assert.Equal(Color.black, s.cost.color);
        Assert.False(s.block.activeSelf);
        Assert.Equal("0% [CFFF03FF](+100.0%)[-]", s.percent.text);
        Assert.Equal(1f, s.up.value);

        // Spending leaves glue 30 - 20 = 10 and gold 1000 - 600 = 400, reaches level 1 with the
        // part reset to 0, shows stars 1 and 2, the slot label +1 and the stat 120 + 2 = 122; the
        // next level needs 25.
        s.button.CallClick();
        Assert.Equal((1, 0), (helmet.curEnchantVal, helmet.enchantCount));
        Assert.Equal((10, 400), (character.Get_Resource(Glue), character.Get_Resource(Gold)));
        Assert.Equal((20, 1), (Value(E_STATISTICS_KEY.KEY_ENCHANT_SPEND), Value(E_STATISTICS_KEY.KEY_SKILL_ENCHANT)));
        Assert.Equal((1, 2), (s.Stars(s.prevStars), s.Stars(s.nextStars)));
        Assert.Equal("+1", TestKit.Get<UILabel>(s.slots[0], "enchantLabel").text);
        Assert.Equal(("10", "122"), (s.materials[5].text, s.stat.text));
        Assert.Equal("enchantSound", s.Played);
        Assert.Equal(("12", "14", "(0/25)"), (s.Stat(s.prev), s.Stat(s.next), s.count.text));

        // Only the 10 owned can be assigned; a part short of the total keeps the level.
        s.Hold(1.5f);
        Assert.Equal("(10/25)", s.count.text);
        // Ten of 25 keeps level 1, stores the 10 as progress and uses up the glue: 10/25 shows as
        // 40%.
        s.button.CallClick();
        Assert.Equal((1, 10, 0), (helmet.curEnchantVal, helmet.enchantCount, character.Get_Resource(Glue)));
        Assert.Equal("40% [CFFF03FF](+0.0%)[-]", s.percent.text);
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void Upgrade_BlocksWhenGoldIsShort_CountsTheMaxEnchant_AndStopsAtLevelFive()
    {
        TestKit.Reset();
        CharacterDB character = TestKit.NewSave();
        ItemDB.Set_ObtainItem(Glue, 100);
        ItemDB.Set_ObtainItem(Gold, 10);
        Scene s = new Scene();
        ItemData helmet = s.slots[0].Get_ItemData();
        // Level 4, the last before the cap at 5.
        helmet.curEnchantVal = 4;

        s.popup.Init_UpgradePanel(s.slots[0]);
        // One press assigns glue whose cost the 10 gold cannot pay: the cost turns red and the
        // button stays blocked.
        s.popup.ButtonPress_AddEnchantItem();
        s.popup.ButtonRelease_AddEnchantItem();
        Assert.Equal(Color.red, s.cost.color);
        Assert.True(s.block.activeSelf);

        ItemDB.Set_ObtainItem(Gold, 5000);
        // Level 4 needs 40 glue; two seconds of holding assign all of it with gold to spare.
        s.Hold(2f);
        Assert.Equal("(40/40)", s.count.text);
        s.button.CallClick();
        Assert.Equal(5, helmet.curEnchantVal);
        // Reaching level 5 counts once for the D-grade and the overall max-enchant statistics.
        Assert.Equal((1, 1), (Value(E_STATISTICS_KEY.KEY_ITEM_D_MAX_ENCHANT), Value(E_STATISTICS_KEY.KEY_ITEM_ENCHANT_MAX)));

        // At level 5 nothing can be assigned and the upgrade spends nothing.
        s.Hold(1f);
        // At level 5 nothing is assigned, the preview reads 100% with (0), and the click leaves
        // glue at 100 - 40 = 60, gold unchanged and the skill-enchant statistic still 1.
        Assert.Equal("(0/0)", s.count.text);
        Assert.Equal("100% [CFFF03FF](0)[-]", s.percent.text);
        int gold = character.Get_Resource(Gold);
        s.button.CallClick();
        Assert.Equal((5, 60, gold), (helmet.curEnchantVal, character.Get_Resource(Glue), character.Get_Resource(Gold)));
        Assert.Equal(1, Value(E_STATISTICS_KEY.KEY_SKILL_ENCHANT));

        // A set item shows a fixed 100%.
        s.slots[1].Init_ItemData(new ItemData { itemType = ITEM_TYPE.EQUIP_WEAR_SET, itemGrade = ITEM_GRADE.D });
        s.popup.Progress_ItemHandler(s.slots[1]);
        Assert.Equal("100% [CFFF03FF](+0.0%)[-]", s.percent.text);
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void Disassemble_QueuesFreeItemsOnce_GrantsTheMergedMaterials_AndDeletesTheItems()
    {
        TestKit.Reset();
        CharacterDB character = TestKit.NewSave();
        ItemDB.Set_ObtainItem(Gold, 1000);
        // Three kinds of item to disassemble, two of the first and one each of the others, which
        // the tests find from slot 6 on.
        ItemDB.Set_ObtainItem(42020202, 2);
        ItemDB.Set_ObtainItem(42050202, 1);
        ItemDB.Set_ObtainItem(41020101, 1);
        Scene s = new Scene();
        s.popup.Init_DisassemblePanel();
        Assert.Equal("Disassemble", s.panelLabel.text);
        Assert.True(s.block.activeSelf);

        // The second tap on slot 6 and the tap on slot 0 are ignored: only 6, 7 and 8 fill the
        // queue, leaving its fourth slot empty. Three items cost 60 gold, 20 each, and rewards of
        // the same material are merged.
        foreach (int i in new[] { 6, 7, 8, 6, 0 })
        {
            s.popup.Progress_ItemHandler(s.slots[i]);
        }
        Assert.Equal(s.slots[8].Get_ItemData(), s.Queued(2));
        Assert.False(TestKit.Get<ItemInfoUI>(s.dSlots[3], "slotItem").gameObject.activeSelf);
        Assert.Equal("60", s.cost.text);
        Assert.False(s.block.activeSelf);
        Assert.Equal(new[] { "ENCHANTITEM_09_PLASTIC_PANELx4", "ENCHANTITEM_13_SRWING_MACHINEx0", "ENCHANTITEM_14_GLUEx2" }, Many(3, s.Reward));

        s.button.CallClick();
        // Spending grants 4 panels and 2 glue, costs 1000 - 60 = 940 gold, deletes the three items
        // and empties the queue.
        Assert.Equal((4, 2, 940), (character.Get_Resource(Panel), character.Get_Resource(Glue), character.Get_Resource(Gold)));
        Assert.Equal(13, character.items.Count);
        Assert.False(s.slots[6].gameObject.activeSelf);
        Assert.Equal(("4", "itemRepairSound"), (s.materials[3].text, s.Played));
        Assert.Null(s.Queued(0));

        // Closing hides the popup and the dimmed objects with a click sound.
        s.popup.Button_Close();
        Assert.False(s.popup.gameObject.activeSelf);
        Assert.False(s.dim.activeSelf);
        Assert.Equal("clickSound", s.Played);
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void Disassemble_QueuesAtMostTenItems()
    {
        TestKit.Reset();
        TestKit.NewSave();
        ItemDB.Set_ObtainItem(42020202, 11);
        Scene s = new Scene();
        s.popup.Init_DisassemblePanel();

        // Eleven items from slot 6, but only ten are queued: the last one in the queue is slot 15,
        // cost 10 x 20 = 200 and 20 panels.
        for (int i = 6; i < 17; i++)
        {
            s.popup.Progress_ItemHandler(s.slots[i]);
        }
        Assert.Equal(s.slots[15].Get_ItemData(), s.Queued(9));
        Assert.Equal("200", s.cost.text);
        Assert.Equal("ENCHANTITEM_09_PLASTIC_PANELx20", s.Reward(0));
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void BikeTab_SlotTapsQueueAndTakeBackItems_AndTheRewardsShownAreGranted()
    {
        TestKit.Reset();
        CharacterDB character = TestKit.NewSave();
        ItemDB.Set_ObtainItem(Gold, 1000);
        ItemDB.Set_ObtainItem(Glue, 5);
        ItemDB.Set_ObtainItem(41020101, 1);
        ItemDB.Set_ObtainItem(41040101, 1);
        Scene s = new Scene();
        // Glue assigned to the helmet; the bike tab closes the upgrade panel.
        s.slots[0].Button_ItemSlot();
        s.Hold(1f);
        // Only 5 glue are owned, so holding stops at 5 of 20.
        Assert.Equal("(5/20)", s.count.text);

        // The bike tab hides the open popup and lists its own items: slot 7 is bike gear and slot
        // 8 is hidden.
        s.ui.Button_BikeTap();
        Assert.False(s.popup.gameObject.activeSelf);
        Assert.Equal((ITEM_TYPE.EQUIP_BIKE_GEAR, false), (s.slots[7].Get_ItemData().itemType, s.slots[8].gameObject.activeSelf));
        s.popup.Init_DisassemblePanel();
        foreach (int i in new[] { 6, 7 })
        {
            // With the disassemble panel open a slot tap queues its item instead of opening the
            // upgrade panel.
            s.slots[i].Button_ItemSlot();
        }
        Assert.Equal(new[] { "ENCHANTITEM_07_SPANNERx3", "ENCHANTITEM_02_MD400x3", "ENCHANTITEM_06_COMPRESSORx0" }, Many(3, s.Reward));
        // Taking slot 1 back keeps slot 6's item first and zeroes the MD400 reward it brought.
        s.dSlots[1].Button_RemoveItem();
        Assert.Equal((s.slots[6].Get_ItemData(), null), (s.Queued(0), s.Queued(1)));
        Assert.Equal("ENCHANTITEM_02_MD400x0", s.Reward(1));

        // Only the shown rewards are granted: 3 spanners, no MD400, and the 5 glue assigned
        // earlier were never spent.
        s.button.CallClick();
        Assert.Equal((3, 0, 5), (character.Get_Resource(Spanner), character.Get_Resource((int)ENCHANT_KEY.ENCHANTITEM_02_MD400), character.Get_Resource(Glue)));
        s.popup.Button_Close();
        // Bike gear upgrades with spanners: 0 of 20 assigned.
        s.slots[6].Button_ItemSlot();
        Assert.Equal((ITEM_TYPE.EQUIP_BIKE_GEAR, "(0/20)", "Icon_Spanner"), (s.slots[6].Get_ItemData().itemType, s.count.text, s.mat.spriteName));
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void ItemSlotEnteringTheTrigger_HighlightsTheMiddleToggleOfItsPart()
    {
        TestKit.Reset();
        TestKit.NewSave();
        Scene s = new Scene();
        InventoryItemCheck check = TestKit.Make<InventoryItemCheck>("check", "inventoryUIManager", s.ui);
        UIToggle[] wear = TestKit.Get<UIToggle[]>(s.ui, "wearMiddleToggles");
        UIToggle[] bike = TestKit.Get<UIToggle[]>(s.ui, "bikeMiddleToggles");

        // Starter slots, in key order: 2 is the pants on the wear tab, 5 the saddle on the bike tab.
        foreach (int i in new[] { 2, 5 })
        {
            s.slots[i].gameObject.tag = "UIItemSlot";
            // Slot 2 enters on the wear tab; Button_BikeTap then switches tabs before slot 5
            // enters.
            check.SendMessage("OnTriggerEnter", s.slots[i].gameObject.AddComponent<BoxCollider>());
            s.ui.Button_BikeTap();
        }
        // The pants light wear toggle 2 and the saddle bike toggle 3; the others stay off.
        Assert.Equal(new[] { false, false, true, false, false, false, false }, wear.Select(t => t.value));
        Assert.Equal(new[] { false, false, false, true, false, false, false }, bike.Select(t => t.value));
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void Cart_SumsPrices_AndAStatRowShowsTheIconOfItsType()
    {
        TestKit.Reset();
        TableManager table = TableManager.GetInstance();
        CartSystem cart = new CartSystem { addedItem = new List<ItemData> { table.Get_DBItem(42020202), table.Get_DBItem(41020101) } };
        // The two items' prices sum to 250.
        Assert.Equal(250, cart.Get_TotalPrice());

        AbilityInfo row = new AbilityInfo { abilityIcon = TestKit.Widget<UISprite>("icon"), abilityVal = L() };
        // A STAT_JUMP row shows the jump icon and the value as text.
        row.SetAttributeInfo((int)ITEM_TYPE.STAT_JUMP, 7);
        Assert.Equal(("jump icon", "7"), (row.abilityIcon.spriteName, row.abilityVal.text));
    }

    [Fact]
    public void BoxOpens_CountForTheirTypeAndTheTotal_AcrossASaveAndLoad()
    {
        TestKit.Reset();
        TestKit.NewSave();
        // Each round opens a gold box, saves and reloads, so the counts must survive the save.
        for (int round = 0; round < 2; round++)
        {
            RandomBoxContainer boxes = ItemDB.Get_CharacterDB().randomBoxContainer;
            RandomBox box = new RandomBox((int)TYPE_KEY.RANDOMBOX_GOLD, 10f);
            boxes.Process_ObtainBox(box);
            boxes.Progress_RemoveBox(box);
            ItemDB.Progress_Save();
            ItemDB.userData = null;
            ItemDB.Set_Load();
        }
        Assert.Equal((2, 2, 0), (Value(E_STATISTICS_KEY.KEY_BOX_GOLD_OPEN), Value(E_STATISTICS_KEY.KEY_BOX_TOTAL_OPEN), Value(E_STATISTICS_KEY.KEY_BOX_SILVER_OPEN)));

        // Removing another box keeps the opening one tracked, so a second box cannot start.
        RandomBoxContainer held = new RandomBoxContainer();
        RandomBox[] three = { new RandomBox((int)TYPE_KEY.RANDOMBOX_GOLD, 10f), new RandomBox((int)TYPE_KEY.RANDOMBOX_GOLD, 10f), new RandomBox((int)TYPE_KEY.RANDOMBOX_GOLD, 10f) };
        foreach (RandomBox each in three)
            held.Process_ObtainBox(each);
        Assert.True(held.Process_OpeningBox(three[0]));
        held.Progress_RemoveBox(three[1]);
        Assert.False(held.Process_OpeningBox(three[2]));

        // Before opening, the box shows its own duration.
        RandomBox ten = new RandomBox(0, 10f), ninety = new RandomBox(0, 90f);
        // Durations are minutes: 10 shows "00:10:00" and 90 "01:30:00", the same from both
        // left-time methods before opening.
        Assert.Equal(new[] { "00:10:00", "00:10:00", "01:30:00", "01:30:00" }, new[] { ten.Get_LeftTime(), ten.Get_LeftSecondTime(), ninety.Get_LeftTime(), ninety.Get_LeftSecondTime() });
        RandomBox twoDays = new RandomBox(0, 2880f);
        twoDays.Progress_StartRandomBoxOpen();
        // 2880 minutes are 48 hours; once opening has started, less than that is left, so hours
        // read 47 without wrapping at 24.
        Assert.Equal(("47:", "47:"), (twoDays.Get_LeftTime()[..3], twoDays.Get_LeftSecondTime()[..3]));
    }
}
