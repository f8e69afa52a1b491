// Loot saved to disk, the journal and case list, the loot locker and the paused inventory grid: one
// scene (stage, HUD, journal with its inventory and case list, loot spot and locker, pause grid).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MoreMountains.InventoryEngine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryScene
{
    public Stage s;
    public GameObject ground, journalLayer, inventoryLayer, caseLayer, questWindow, lootObj, lootMenu, useSpot, door, feet, area, managerMenu;
    public Journal journal;
    public Main_Inventory inventory;
    public List<Main_Slot> slots = new List<Main_Slot>();
    public LootPickup loot;
    public Item_Loot lootSpot;
    public Loot_Locker locker;
    public QuestGiver quests;
    public TextMeshProUGUI boxTitle, boxDescription;
    public Text caseName01, tutName;
    public TextMeshProUGUI tutText;
    public InventoryInputManager manager;
    public Dictionary<string, GameObject> cells = new Dictionary<string, GameObject>();
    public Text coins;

    static readonly string[] buttonStates = { "dynamic_btn_static", "dynamic_btn_highlighted:over", "dynamic_btn_static_confirm:confirm:0.2:dynamic_btn_highlighted" };

    internal static Dynamic_btns Button(string name, GameObject parent)
    {
        var go = World.Obj(name, parent: parent);
        go.Anim(buttonStates);
        var btn = go.Add<Dynamic_btns>();
        btn.check_box_OBJ = World.Obj("check", parent: go);
        return btn;
    }

    static TextAsset Txt(string t) => new TextAsset(t);

    public static InventoryScene Build()
    {
        var x = new InventoryScene();
        x.s = Stage.Build(new[] { "idle:can_attack", "investigate:investigating:1:idle", "loot_open:investigating:1:idle" }, s =>
        {
            s.body.isKinematic = true;
            x.feet = World.Obj("feet", "player_feet_area", s.playerObj);
            x.area = World.Obj("area", "player_area", s.playerObj);
            x.ground = World.Obj("Ground", "platform_ground");
            x.ground.Add<Ground>();
            World.Obj("HUD", "SecondaryCamera", s.camObj);

            // Tutorial box, under the camera as Main_Inventory and QuestGiver look for it.
            var tutObj = World.Obj("TutorialBox", "tutorial", s.camObj);
            tutObj.Anim("idle");
            var tut = tutObj.Add<TutorialBox>();
            tut.ParentObj = World.Obj("TutPanel", parent: tutObj);
            tut.name_data = x.tutName = World.Obj("TutName", parent: tut.ParentObj).Add<Text>();
            tut.Set("dialogue_data", x.tutText = World.Obj("TutText", parent: tut.ParentObj).Add<TextMeshProUGUI>());
            tut.Set("globalAudio", s.audio);
            foreach (var f in typeof(TutorialBox).GetFields().Where(f => f.FieldType == typeof(TextAsset)))
                f.SetValue(tut, Txt(f.Name + " line"));

            // Pause screen with the inventory grid on its backdrop.
            var pauseObj = World.Obj("PauseScreen", "pause_screen", s.camObj);
            var pause = pauseObj.Add<PauseScreen>();
            pause.globalAudio = s.audio;
            foreach (var n in new[] { "imgBackdrop", "imgMenu_Exit_to_title", "main_menu", "settingsScreen", "controlsScreen", "exitScreen", "menu_01", "menu_02", "menu_03", "menu_04" })
                pause.Set(n, World.Obj(n, parent: pauseObj));
            pause.Set("dialogueBox", World.Obj("DialogueBox", parent: pauseObj, active: false).Add<DialogueBox>());
            pause.Set("tutBox", tut);
            foreach (var t in new[] { "", "_02", "_03", "_04", "_05", "_06", "_07", "_08", "_09", "_10" })
            {
                var cell = World.Obj("InventoryItem" + t, parent: pause.imgBackdrop);
                cell.Anim("Inventory_item_static", "Inventory_item_active");
                var c = (MonoBehaviour)cell.AddComponent(typeof(PauseScreen).Assembly.GetType("InventoryItem" + t));
                c.Set("globalAudio", s.audio).Set("tutBoxObj", tut);
                if (t == "_10") c.Set("itemData", x.coins = World.Obj("Coins", parent: cell).Add<Text>());
                else if (t != "") pause.Set("Inventory_Item" + t, cell);
                x.cells["InventoryItem" + t] = cell;
            }

            // The journal: its menu layer (inventory, cases, manager buttons), the inventory page, the case list.
            var journalObj = World.Obj("Journal", "Journal");
            x.journalLayer = World.Obj("JournalLayer", parent: journalObj, active: false);
            x.inventoryLayer = World.Obj("InventoryLayer", parent: journalObj, active: false);
            x.caseLayer = World.Obj("CaseLayer", parent: journalObj, active: false);
            x.journal = journalObj.Add<Journal>();
            x.journal.journal_layer = x.journalLayer;
            x.journal.inventory_layer = x.inventoryLayer;
            x.journal.case_layer = x.caseLayer;

            var invObj = World.Obj("Inventory", "inventory", journalObj);
            x.inventory = invObj.Add<Main_Inventory>();
            x.inventory.TOTAL = 3; x.inventory.ROW = 2; x.inventory.COLUMN = 1; x.inventory.menu_timer_delay_total = 5;
            for (int i = 0; i < 3; i++)
            {
                var slot = World.Obj("Slot" + i, parent: x.inventoryLayer).Add<Main_Slot>();
                slot.SLOT_ID = i; slot.EMPTY = true;
                x.inventory.slot_list.Add(slot.gameObject);
                x.slots.Add(slot);
            }

            var bInv = Button("BtnInventory", x.journalLayer);
            bInv.gameObject.Add<Journal_btn_iventory_open>().Set("menu_parent", x.journal).Set("btn", bInv);
            var bCase = Button("BtnCases", x.journalLayer);
            bCase.gameObject.Add<Case_btn_Open>().Set("menu_parent", x.journal).Set("btn", bCase).Set("menuOBJ_Open", x.caseLayer);
            var bMan = Button("BtnManager", x.journalLayer);
            x.manager = World.Obj("InventoryManager").Add<InventoryInputManager>();
            x.managerMenu = World.Obj("ManagerMenu", active: false);
            bMan.gameObject.Add<Dynamic_btn_open_menu>().Set("btn", bMan).Set("menu_invetory", x.manager).Set("invent", x.manager)
                .Set("menuOBJ", x.managerMenu).Set("audioChannel", World.Channel(bMan.gameObject, "ch"));
            var journalMenu = x.journalLayer.Add<DynamicMenu>();
            journalMenu.menu_list = new List<GameObject> { bInv.gameObject, bCase.gameObject, bMan.gameObject };
            journalMenu.SELECT_SPEED_TOTAL = 2;

            x.quests = x.caseLayer.Add<QuestGiver>();
            x.quests.parent = x.journal;
            x.quests.scrollMenu = World.Obj("Scroll", parent: x.caseLayer);
            x.quests.caseSlotsOBJ = World.Obj("CaseSlots", parent: x.caseLayer);
            x.quests.caseSlotsOBJ.Anim("idle");
            x.quests.Set("case_iventoryOBJ", x.caseLayer);
            x.quests.SELECT_SPEED_TOTAL = 2;
            x.questWindow = World.Obj("QuestWindow", active: false);
            x.boxTitle = World.Obj("BoxTitle").Add<TextMeshProUGUI>();
            x.boxDescription = World.Obj("BoxDescription").Add<TextMeshProUGUI>();
            foreach (var n in new[] { "01", "02" })
            {
                var b = Button("Case" + n, x.quests.caseSlotsOBJ);
                var c = (MonoBehaviour)b.gameObject.AddComponent(typeof(QuestGiver).Assembly.GetType("Dynamic_btn_do_Case_" + n));
                var name = World.Obj("Name", parent: b.gameObject).Add<Text>();
                if (n == "01") x.caseName01 = name;
                c.Set("btn", b).Set("parent", x.quests).Set("Quest_Window", x.questWindow).Set("btn_dynamic_name", name)
                    .Set("Title", Txt("Case " + n)).Set("Description", Txt("case " + n + " opened")).Set("Description_02", Txt("case " + n + " advanced"))
                    .Set("reward", Txt("reward")).Set("NO_DATA", Txt("NO DATA"))
                    .Set("box_title", x.boxTitle).Set("box_description", x.boxDescription)
                    .Set("box_reward", World.Obj("BoxReward").Add<TextMeshProUGUI>()).Set("box_level", World.Obj("BoxLevel").Add<TextMeshProUGUI>());
                x.quests.menu_list.Add(b.gameObject);
            }

            // Loot: a pickup with its data asset and checker, a spot that uses the item, a locker spot.
            var data = ScriptableObject.CreateInstance<LootObject>();
            data.NAME = Txt("Key Card"); data.DESCRIPTION = Txt("Opens the lab door");
            data.ITEM = true; data.QUANTITY = 1; data.SLOT_ITEM_NAME = "key card"; data.SLOT_ITEM_DETAILS = "lab";
            data.L_CARD = 2; data.MONEY = 5;
            x.lootObj = World.Obj("Loot");
            x.lootObj.Add<BoxCollider2D>();
            x.loot = x.lootObj.Add<LootPickup>();
            x.loot.lootObject = data; x.loot.SLOT_UNIQUE_ID = "lab_card"; x.loot.PLAYER_ANIM = "investigate";
            World.Obj("LootChecker").Add<LootChecker>().Set("loot_pickup", x.loot).Set("loot_pkp_OBJ", x.lootObj);

            x.useSpot = World.Obj("UseSpot");
            x.door = World.Obj("Door", active: false);
            x.useSpot.Add<Trigger_Item_use>().Set("OBJECT_01", x.door).Set("REQUEST_ITEM_STRING", "lab_card")
                .Set("PLAYER_STATE", "investigate").Set("PLAYER_STATE_EXIT", "idle").Set("wScreen", World.Obj("WhiteScreen"));

            x.lootMenu = World.Obj("LootMenu", active: false);
            x.locker = x.lootMenu.Add<Loot_Locker>();
            x.locker.parentObj = x.lootMenu;
            x.locker.childObject = x.lootMenu;
            x.locker.CHECK_BOX_MODE = true;
            x.locker.SELECT_SPEED_TOTAL = 2;
            x.locker.Set("Channel_00", World.Channel(x.lootMenu, "ch")).Set("Sound_00", new AudioClip("locker_close"));
            for (int i = 0; i < 3; i++) x.locker.menu_list.Add(Button("Locker" + i, x.lootMenu).gameObject);
            var spotObj = World.Obj("LootSpot");
            spotObj.transform.position = new Vector3(3, 0, 0);
            x.lootSpot = spotObj.Add<Item_Loot>();
            x.lootSpot.Set("transform", spotObj.transform).Set("ACTIVE", true).Set("PLAYER_ANIMATED_STATE", "loot_open")
                .Set("Loot_Menu", x.lootMenu).Set("Channel_00", World.Channel(spotObj, "ch"))
                .Set("Sound_00", new AudioClip("locker_open")).Set("Sound_01", new AudioClip("locker_reset"));
        });
        x.s.anim.Play("idle");
        return x;
    }

    /// <summary>Runs frames with the player standing on the ground and, if given, at a spot: the stay messages come each frame, as the physics sends them.</summary>
    public void Frames(int n, GameObject spot = null, GameObject from = null)
    {
        for (int i = 0; i < n; i++)
        {
            Host.Frame();
            ground.Touch(feet, "OnTriggerStay2D");
            if (spot != null && spot.activeInHierarchy) spot.Touch(from, "OnTriggerStay2D");
        }
    }

    /// <summary>Holds an axis for one frame, then lets the menu's delay run out.</summary>
    public void Step(string axis, float v, int wait = 14)
    {
        Input.SetAxis(axis, v);
        Frames(1);
        Input.SetAxis(axis, 0);
        Frames(wait);
    }

    /// <summary>Holds an axis for three frames coming six times as fast as the physics steps, then lets the menu's delay run out.</summary>
    public void Hold(string axis, float v)
    {
        Time.fixedDeltaTime = 0.1f;
        Input.SetAxis(axis, v); Frames(3); Input.SetAxis(axis, 0);
        Time.fixedDeltaTime = 0.02f; Frames(14);
    }

    public void Press(string button, int frames = 3) { Input.Tap(button); Frames(frames); }

    /// <summary>Reject while standing at a spot.</summary>
    public void RejectAt(GameObject spot, GameObject from, int frames = 45) { Input.Tap("Reject"); Frames(frames, spot, from); }
}

public class InventoryTests
{
    [Fact]
    public void LootIsSavedLoadedBackAtTheNextStartAndSpentAtItsSpot()
    {
        var x = InventoryScene.Build();
        x.Frames(10);
        x.RejectAt(x.lootObj, x.s.playerObj);
        var slot = x.slots[0];
        Assert.False(x.lootObj.activeSelf);
        Assert.Equal(("lab_card", "Key Card", 2, 5, 1, 3), (slot.item_unique_ID, slot.text_asset_name.text, slot.L_CARD, slot.MONEY, slot.PLAYER_DEAL_MINOR_DAMAGE, slot.PLAYER_DEAL_HEAVY_DAMAGE));
        string dir = Application.persistentDataPath;
        Assert.True(File.Exists(Path.Combine(dir, "slot_0.sns")));

        x = InventoryScene.Build(); // the next start, on the same save folder
        Application.persistentDataPath = dir;
        x.Frames(30);
        slot = x.slots[0];
        Assert.Equal(("lab_card", "Key Card", "Opens the lab door", 2, 5, 1, 3), (slot.item_unique_ID, slot.text_asset_name.text, slot.text_asset.text, slot.L_CARD, slot.MONEY, slot.PLAYER_DEAL_MINOR_DAMAGE, slot.PLAYER_DEAL_HEAVY_DAMAGE));
        Assert.False(x.lootObj.activeSelf); // LootChecker: already held
        Assert.Equal(1, x.inventory.NEXT_IN_LINE);

        x.RejectAt(x.useSpot, x.feet);
        Assert.True(x.door.activeSelf);
        Assert.Equal(("", true, "Empty"), (slot.item_unique_ID, slot.EMPTY, slot.text_asset.text));
        var saved = SaveProjectSystem.LoadInventory(x.inventory);
        Assert.Equal(("", true, 0), (saved.item_unique_ID, saved.EMPTY, saved.PLAYER_DEAL_HEAVY_DAMAGE));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ASlotWithNoSaveFileStaysAsItWasAndTheNextLootFillsIt()
    {
        var x = InventoryScene.Build();
        x.slots[0].item_name = "kept";
        x.Frames(5);
        Assert.Equal(("kept", true, 0), (x.slots[0].item_name, x.slots[0].EMPTY, x.inventory.NEXT_IN_LINE));
        x.RejectAt(x.lootObj, x.s.playerObj);
        Assert.Equal("lab_card", x.slots[0].item_unique_ID);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ASaveFileHoldingAnotherTypeIsRefused()
    {
        var x = InventoryScene.Build();
#pragma warning disable SYSLIB0011
        using (var f = File.Create(Path.Combine(Application.persistentDataPath, "slot_0.sns")))
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(f, new List<string> { "lab_card" });
#pragma warning restore SYSLIB0011
        x.Frames(2);
        Assert.IsType<System.Runtime.Serialization.SerializationException>(Assert.Single(Host.Errors));
        Assert.Null(x.slots[0].item_unique_ID);
    }
}

public class JournalTests
{
    [Fact]
    public void JournalOpensItsInventoryAndCaseListGoesBackAndCloses()
    {
        var x = InventoryScene.Build();
        GameManager.OBJECTIVE_MEET_THE_BOSS = true;
        GameManager.CASE_PROGRESS_01 = 1;
        x.Frames(5);
        x.Press("JournalKey");
        Assert.True(x.journalLayer.activeSelf);
        Assert.False(GlobalVars.PLAYER_CONTROLLER);

        x.Press("AttackOne"); // first entry: the inventory
        Assert.True(x.inventoryLayer.activeSelf);
        Assert.False(x.journalLayer.activeSelf);
        x.Step("Horizontal", 1);
        Assert.Equal(1, x.inventory.selector_point);
        x.Press("Evade", 40);
        Assert.True(x.journalLayer.activeSelf);
        Assert.False(x.inventoryLayer.activeSelf);

        x.Hold("Vertical", -1);
        x.Press("AttackOne"); // second entry: the case list, its first case under the cursor
        Assert.True(x.caseLayer.activeSelf);
        Assert.Equal(("Case 01", "case 01 advanced"), (x.boxTitle.text, x.boxDescription.text));
        x.Press("Evade", 40);
        Assert.True(x.journalLayer.activeSelf);
        Assert.False(x.caseLayer.activeSelf);

        x.Press("JournalKey");
        Assert.False(x.journalLayer.activeSelf);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);

        x.Press("JournalKey");
        x.Step("Vertical", -1);
        x.Press("AttackOne"); // third entry: the inventory manager
        Assert.True(x.managerMenu.activeSelf);
        Assert.True(x.manager.InventoryOpen);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CaseTextFollowsCaseProgressAndAnOpenCaseShowsItsWindow()
    {
        var x = InventoryScene.Build();
        x.quests.menu_list.Add(InventoryScene.Button("Case03", x.quests.caseSlotsOBJ).gameObject);
        GameManager.OBJECTIVE_MEET_THE_BOSS = true;
        x.Frames(5);
        x.Press("JournalKey");
        x.Step("Vertical", -1);
        x.Press("AttackOne");
        Assert.Equal("case 01 opened", x.boxDescription.text);
        GameManager.CASE_PROGRESS_01 = 1;
        x.Frames(2);
        Assert.Equal("case 01 advanced", x.boxDescription.text);
        x.Press("AttackOne");    // the first press only wakes the list: case 01 doesn't open
        Assert.False(x.questWindow.activeSelf);

        GameManager.OBJECTIVE_MEET_THE_BOSS = false; // case 01 closed: no data, and confirming it opens nothing
        x.Press("AttackOne");
        Assert.Equal("NO DATA", x.caseName01.text);
        Assert.False(x.questWindow.activeSelf);
        x.Hold("Vertical", -1);    // a held direction steps once at any frame rate
        GameManager.CASE_PROGRESS_02 = 2;
        x.Frames(2);
        Assert.Equal(("Case 02", "case 02 opened"), (x.boxTitle.text, x.boxDescription.text));
        GameManager.CASE_PROGRESS_02 = 3;
        x.Frames(2);
        Assert.Equal("case 02 advanced", x.boxDescription.text);
        x.Press("AttackOne");
        Assert.True(x.questWindow.activeSelf);
        x.quests.CHECK_BOX_MODE = true; // a respawn restores each entry's first state
        var entry = x.quests.menu_list[0].GetComponent<Dynamic_btns>();
        entry.BTN_ACTIVATED_RESPAWN = true;
        entry.GetComponent<Dynamic_btn_do_Case_01>().enabled = false; // (the case's own respawn reset left out)
        GlobalVars.RESPAWN_ENEMIES = true;
        x.Frames(1);
        Assert.True(entry.BTN_ACTIVATED);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void JournalKeyInAScreenClosesTheWholeJournalAndEvadeClosesItsFirstLayer()
    {
        var x = InventoryScene.Build();
        x.Frames(5);
        x.Press("JournalKey");
        x.Press("AttackOne");
        x.Press("JournalKey", 40);
        Assert.False(x.inventoryLayer.activeSelf || x.journalLayer.activeSelf || GlobalVars.MAIN_INVENTORY_ACTIVE || GlobalVars.JOURNEL_ACTIVE);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);

        x.Press("JournalKey");
        x.Step("Vertical", -1);
        x.Press("AttackOne");
        x.Press("JournalKey", 40);
        Assert.False(x.caseLayer.activeSelf || x.journalLayer.activeSelf || GlobalVars.MAIN_CASE_ACTIVE);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);

        x.Press("JournalKey");
        x.Press("Evade");
        Assert.False(x.journalLayer.activeSelf);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
        Assert.Empty(Host.Errors);
    }
}

public class LockerTests
{
    [Fact]
    public void RejectAtALockerOpensItsMenuWhoseEntriesToggleAndEvadeClosesIt()
    {
        var x = InventoryScene.Build();
        x.Frames(5);
        x.RejectAt(x.lootSpot.gameObject, x.area, 3);
        Assert.True(x.lootMenu.activeSelf);
        Assert.True(GlobalVars.LOOT_SCREEN);
        Assert.False(GlobalVars.PLAYER_CONTROLLER);
        Assert.Equal(3f, x.s.playerObj.transform.position.x);

        x.Hold("DpadY", -1);
        Assert.Equal(1, x.locker.CURRENT_SEGMENT);
        x.Step("Vertical", -1);
        x.Step("Vertical", 1);
        Assert.Equal(1, x.locker.CURRENT_SEGMENT);
        x.Press("AttackOne");
        Assert.Equal(new[] { false, true, false }, x.locker.menu_list.Select(b => b.GetComponent<Dynamic_btns>().BTN_ACTIVATED));
        x.Press("AttackOne");
        Assert.False(x.locker.menu_list[1].GetComponent<Dynamic_btns>().BTN_ACTIVATED);
        x.locker.menu_list[2].GetComponent<Dynamic_btns>().BTN_ACTIVATED_RESPAWN = true; // a respawn restores each entry's first state
        x.lootSpot.enabled = false; // (the spot closing the menu on respawn left out)
        GlobalVars.RESPAWN_ENEMIES = true;
        x.Frames(1);
        GlobalVars.RESPAWN_ENEMIES = false;
        Assert.Equal(new[] { false, false, true }, x.locker.menu_list.Select(b => b.GetComponent<Dynamic_btns>().BTN_ACTIVATED));

        x.Press("Evade", 70);
        Assert.False(x.lootMenu.activeSelf);
        Assert.False(GlobalVars.LOOT_SCREEN);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnOnlyThisEntryLocksTheOthersUntilTurnedOffAndTheCursorStopsAtTheEnds()
    {
        var x = InventoryScene.Build();
        var btns = x.locker.menu_list.Select(b => b.GetComponent<Dynamic_btns>()).ToArray();
        btns[0].ONLY_THIS_BUTTON = true;
        x.Frames(5);
        x.RejectAt(x.lootSpot.gameObject, x.area, 3);
        x.Step("Vertical", 1);
        Assert.Equal(0, x.locker.CURRENT_SEGMENT);
        x.Press("AttackOne");
        x.Step("Vertical", -1);
        x.Press("AttackOne");
        Assert.Equal((true, false), (btns[0].BTN_ACTIVATED, btns[1].BTN_ACTIVATED));
        x.Step("Vertical", 1);
        x.Press("AttackOne");
        x.Step("Vertical", -1);
        x.Press("AttackOne");
        Assert.Equal((false, true), (btns[0].BTN_ACTIVATED, btns[1].BTN_ACTIVATED));
        x.Step("Vertical", -1);
        x.Step("Vertical", -1);
        Assert.Equal(2, x.locker.CURRENT_SEGMENT);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ALockerDoesNotOpenWhileHostile()
    {
        var x = InventoryScene.Build();
        GlobalVars.HOSTILITY = true;
        x.Frames(5);
        x.RejectAt(x.lootSpot.gameObject, x.area, 3);
        Assert.False(x.lootMenu.activeSelf || GlobalVars.LOOT_SCREEN);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
    }
}

public class PauseGridTests
{
    string Lit(InventoryScene x) => string.Join(",", x.cells.Where(c => c.Value.activeInHierarchy && c.Value.GetComponent<Animator>().State() == "Inventory_item_active").Select(c => c.Key));

    [Fact]
    public void EachOwnedUpgradeLightsWithItsDescriptionUnderTheCursorAndTheCoinsShow()
    {
        var x = InventoryScene.Build();
        GlobalVars.PLAYER_MIND_BOND_SEDUCE = GlobalVars.PLAYER_MIND_BOND_NIGHTMARE = GlobalVars.PLAYER_MIND_BOND_CAGE = 1;
        GlobalVars.PLAYER_FATTY_CUT = GlobalVars.PLAYER_DOUBLE_DUTCH = GlobalVars.PLAYER_SKIPPING_ROPE = GlobalVars.PLAYER_TRIPLE_MANTIS = 1;
        GlobalVars.MIND_BOND_INTRUDE = 50;
        GlobalVars.MONEY = 42;
        x.Frames(5);
        x.Press("Start");
        Assert.True(GlobalVars.PAUSE_HARD);
        var walk = new (string axis, float v, string cell, string title, string text)[]
        {
            ("Horizontal", 1, "InventoryItem", "Mind Probe", "text_inv_probe line"),
            ("Horizontal", 1, "InventoryItem_02", "Mind Seduce", "text_inv_seduce line"),
            ("Horizontal", 1, "InventoryItem_03", "Mind Time", "text_inv_mind_time line"),
            ("Vertical", -1, "InventoryItem_06", "Fatty Cut", "text_inv_fatty line"),
            ("Horizontal", -1, "InventoryItem_05", "Mind Cage", "text_inv_cage line"),
            ("Horizontal", -1, "InventoryItem_04", "Nightmare", "text_inv_nightmare line"),
            ("Vertical", -1, "InventoryItem_07", "Double Dutch", "text_inv_dutch line"),
            ("Horizontal", 1, "InventoryItem_08", "Skipping Rope", "text_inv_skipping line"),
            ("Horizontal", 1, "InventoryItem_09", "Triple Mantis", "text_inv_mantis line"),
            ("Vertical", -1, "", "Triple Mantis", "text_inv_mantis line"),
            ("Horizontal", -1, "", "Triple Mantis", "text_inv_mantis line"),
            ("Horizontal", -1, "InventoryItem_10", "Data Coins", "text_inv_coins line"),
        };
        foreach (var w in walk)
        {
            x.Step(w.axis, w.v);
            Assert.Equal((w.cell, w.title, w.text), (Lit(x), x.tutName.text, x.tutText.text));
        }
        Assert.Equal("42", x.coins.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnUpgradeNotOwnedStaysDarkAndCoinsAbove99ShowAsCapped()
    {
        var x = InventoryScene.Build();
        GlobalVars.MONEY = 150;
        x.Frames(5);
        x.Press("Start");
        x.Step("Horizontal", 1);
        x.Step("Horizontal", 1);
        Assert.Equal(("", "Mind Probe"), (Lit(x), x.tutName.text));
        Assert.Equal("99+", x.coins.text);
    }
}
