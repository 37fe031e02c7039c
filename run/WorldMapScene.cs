// The host's part: scene 2_WorldMap, built as its scene file would hold it.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The cash items of the start popup, with their prices in lives.</summary>
    public static readonly string[] CashItems = { "item_shoes_gold", "item_power", "item_wing", "item_time", "item_stun", "item_auto" };

    /// <summary>
    /// A ladder board's tile: its sprite and animator, and the colliders whose relays turn the runner:
    /// down at the middle, right or left when it leaves the upper part, the stop at an arrival.
    /// </summary>
    static GameObject LadderTile
    {
        get
        {
            if (ladderTile) return ladderTile;
            using (Engine.PrefabScope())
            {
                ladderTile = Obj("LadderTile");
                TileParts(ladderTile).Prefab = new GameObject[0];
                Way<LadderWayD>("DownCollider", 0f, 0.4f);
                Way<LadderWayR>("RightCollider", 0.3f, 0.3f);
                Way<LadderWayL>("LeftCollider", 0.3f, 0.3f);
                Way<LadderWayEnd>("ArrivalCollider", 0f, 0.4f);
            }
            return ladderTile;
        }
    }
    static GameObject ladderTile;

    static void Way<T>(string name, float z, float depth) where T : MonoBehaviour
    {
        var go = Obj(name, ladderTile.transform);
        Add<T>(go);
        var box = Add<BoxCollider>(go);
        box.isTrigger = true;
        box.center = new Vector3(0, 0, z);
        box.size = new Vector3(0.4f, 1, depth);
    }

    static void WorldMap()
    {
        // Controllers that others read in Awake and Start come first, as the project's script order has them.
        var (lb, ui) = Popups();
        var cam = Make<Camera>("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 10, 0);
        Add<CameraController>(cam.gameObject);
        Make<TimeReSet>("TimeReSet");
        Make<UpDateCharacter>("UpDateCharacter");
        Make<UpDateMission>("UpDateMission");
        Make<UpdateCoupon>("UpdateCoupon");
        var udc = Make<UpDateChapter>("UpDateChapter");
        var tjm = Make<TapJoyManager>("TapJoyManager");
        tjm.currency = Add<TapJoyGetCurrency>(tjm.gameObject);
        Make<TJDisplayAd>("TJDisplayAd");
        Make<TJNotice>("TJNotice");
        Make<TJVideoAD>("TJVideoAD");
        Make<UnityAdsHelper>("UnityAdsHelper");

        // The world UI, beside the popups.
        ui.WorldMapUI.SetActive(true);
        ui.ChaterIcon.SetActive(true);
        foreach (var s in ui.StarTexture) s.transform.SetParent(ui.GameStartPopup.transform, false);

        // Labels sit in the popups that show them.
        Transform world = ui.WorldMapUI.transform, chapter = ui.ChapterPopup.transform, start = ui.GameStartPopup.transform;
        lb.LifeLB = Label("LifeLB", world);
        lb.Timer = Label("Timer", world);
        foreach (string n in new[] { "ChapterStarLB", "ChapterStageLB", "StageLB", "PuzzlePercentLB", "ChapterNameLB" })
            typeof(LablePrint).GetField(n).SetValue(lb, Label(n, chapter));
        lb.ChapStarFillLB = Make<UISprite>("ChapStarFillLB", chapter);
        foreach (string n in new[] { "StageNameLB", "FoodLB", "CharName", "CharAbilityEx", "CharMissionEx", "CharValue", "ItemEx" })
            typeof(LablePrint).GetField(n).SetValue(lb, Label(n, start));
        lb.ShopLifeLB = Label("ShopLifeLB", ui.ShopPopUp.transform);
        Fill(lb);

        // Chapters: their icons on the map, and the 16 stage tiles of the chapter popup.
        var wmc = Make<WorldMapController>("WorldMapController");
        int chapters = 2;
        udc.Cinfor = new ChapterInformation[chapters];
        wmc.Chapter = new GameObject[chapters];
        for (int i = 0; i < chapters; i++)
        {
            var ci = Make<ChapterInformation>("Chapter_" + i, ui.ChaterIcon.transform);
            ci.transform.position = new Vector3(i * 10, 0, 0);
            ci.ChapIndex = i;
            ci.myCI = ci;
            ci.myLable = Label("ChapterName_" + i, ci.transform);
            ci.mySprite = Make<UISprite>("ChapterIcon_" + i, ci.transform);
            ci.BossRock = Obj("BossRock_" + i, ci.transform);
            Fill(ci);
            udc.Cinfor[i] = ci;
            wmc.Chapter[i] = ci.gameObject;
        }
        wmc.PuzzleCS = new ChapterPuzz[16];
        for (int i = 0; i < 16; i++)
        {
            var cp = Make<ChapterPuzz>("ChapterPuzz_" + i, chapter);
            cp.ChapPuzzleNum = i;
            cp.PuzzTexture = new[] { "PuzzleRock_", "PuzzleChoice_", "Alpha", "PuzzleStar" };
            Fill(cp, null, ("ThemeAtlas", 3), ("StarTexture", 3));
            wmc.PuzzleCS[i] = cp;
        }

        // The start popup: the character card and the cash items.
        var cc = Make<CharacterController>("CharacterController", start);
        Fill(cc);
        var slot = Make<ItemSlot>("ItemSlot", start);
        slot.Item = new[] { "Alpha", "Alpha", "Alpha" };
        slot.ItemCall = new ItemCall[CashItems.Length];
        for (int i = 0; i < CashItems.Length; i++)
        {
            var call = Make<ItemCall>("ItemCall_" + i, start);
            call.IS = slot;
            call.Item = Make<UISprite>("ItemIcon_" + i, call.transform);
            call.Item.spriteName = CashItems[i];
            call.ItemValue = Label("ItemValue_" + i, call.transform, "2");
            Fill(call);
            slot.ItemCall[i] = call;
        }
        Fill(slot);

        // Missions: the popup's tabs and bars.
        // Its Awake registers it, so it stays on an active object; its bars are in the popup.
        var msc = Make<MissionController>("MissionController");
        int bars = 8;
        msc.RewardCSButton = new CallMission[bars];
        for (int i = 0; i < bars; i++)
        {
            var call = Make<CallMission>("RewardButton_" + i, ui.MissionPopUp.transform);
            call.MSC = msc;
            call.MyIndex = i;
            msc.RewardCSButton[i] = call;
        }
        Fill(msc, ui.MissionPopUp.transform, ("Tap", 3), ("TapName", 3), ("MissionBar", bars), ("ClearIMG", bars), ("MissionName", bars),
            ("MissionCount", bars), ("RewardButton", bars));
        for (int i = 0; i < bars; i++)
        {
            msc.MissionName[i].transform.SetParent(msc.MissionBar[i].transform, false);
            msc.MissionCount[i].transform.SetParent(msc.MissionBar[i].transform, false);
        }
        msc.MissionClearIcon.transform.SetParent(world, false);

        // Settings: the coupon box, the volume sliders and the advice pages.
        wmc.Coupon = Make<UIInput>("Coupon", ui.CouponTap.transform);
        wmc.Coupon.label = Label("CouponLabel", wmc.Coupon.transform);
        var music = Make<UIScrollBar>("Sound", ui.EnvironmentTap.transform);
        Add<Sound>(music.gameObject);
        var effects = Make<UIScrollBar>("BGMSound", ui.EnvironmentTap.transform);
        Add<BGMSound>(effects.gameObject);
        var adc = Make<AdviceController>("AdviceController");
        Fill(adc, ui.AdvicePopUp.transform, ("Pages", 3));

        // The ladder game: its board loader (off between runs), runner and camera.
        var runner = Make<CharacterMove>("CharacterMove");
        runner.transform.position = new Vector3(-20, 0, 0);
        Add<Rigidbody>(runner.gameObject);
        Trigger(runner.gameObject, 0.1f);
        var move = Add<CameraMove>(cam.gameObject);
        move.Runner = runner.transform;
        var lc = Make<LadderController>("LadderController");
        lc.Ladder = Make<MapLoad>("MapLoad", null, false);
        lc.Ladder.TilePrefabs = LadderTile;
        lc.Ladder.tiles = new MapLoad.dTileClass[0];
        lc.Ladder.Map = new GameObject[0];
        lc.StartPoint = Obj("LadderStart").transform;
        lc.StartPoint.position = new Vector3(21, 0, 0.4f); // above the board's first column
        using (Engine.PrefabScope()) Resources.Register("Prefab/ParentObj", Obj("ParentObj"));

        // The first-run tutorial lives on the object that WorldMapController shows or hides.
        var tutorial = Make<WMTutorial>("WMTutorial", null, false);
        tutorial.TutorialObj = tutorial.gameObject;
        wmc.TutorialObj = tutorial.gameObject;
        Fill(tutorial, null, ("ChapIconCol", 2), ("UIIconCol", 4), ("UIIconSprite", 4), ("star", 2), ("ItemIcon", 3),
            ("ItemImage", 3), ("ItemLabel", 3), ("ItemImage2", 3));

        // The terms consent, asked once.
        var service = Make<Service>("Service");
        service.ServiceXml = Add<ServiceInfo>(service.gameObject);
        Fill(service);

        Make<UpDateUser>("UpDateUser");
        Fill(wmc);
        Fill(ui);
    }
}
