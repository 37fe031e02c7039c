/*
 * Checks in-stage items by putting a pickup next to the player, stepping onto it and reading the
 * state of the player, the enemies and the map, along with the buff icons shown. Drop builds the
 * pickup from the stage's PrefabArr, Pick starts a stage and drops the pickup one tile along the
 * planned move, and Buffs lists the icon sprites currently laid out. Cash items are bought with
 * lives on the map, chosen before the stage starts and fired from their slots by clicking
 * CallItem.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Items, buffs and cash items in a stage.
    public class ItemTests
    {
        static PlayerController PC { get { return StaticGameInfor.PC; } }
        static Vector3 Player { get { return StaticGameInfor.Player.transform.localPosition; } }
        /// <summary>
        /// An icon counts as shown when its right anchor's absolute offset is not zero, and the
        /// sprite names of those entries are returned.
        /// </summary>
        static string[] Buffs { get { return Play.Find<BuffList>().BuffListArr.Where(s => s.rightAnchor.absolute != 0).Select(s => s.spriteName).ToArray(); } }

        /// <summary>A pickup put on the board as Item spawns one: the stage's prefab under the map, with its time.</summary>
        static void Drop(string tag, float x, float z)
        {
            var pfa = Play.Find<PrefabArr>();
            // The tag is looked up across the buff and debuff prefabs together, and First throws
            // when no prefab carries it.
            var prefab = pfa.BuffKind.Concat(pfa.DeBuffKind).First(p => p.tag == tag);
            var go = (GameObject)Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);
            // Parenting under the map puts the pickup where the spawned ones live, and SetTime(10)
            // gives it a ten-second life.
            go.transform.parent = StaticGameInfor.GC.Map.transform;
            go.GetComponent<DeleteItem>().SetTime(10);
        }

        static Play Pick(int tile, string tag, string move = "key D 0.1")
        {
            var play = new Play();
            play.Stage(0, tile);
            Vector3 p = Player;
            // The drop offset comes from the key letter in move: " D " gives x + 1, " A " x - 1, "
            // W " z + 1 and " S " z - 1. For example, "key W 0.1" drops at (p.x, p.z + 1), the
            // tile the player steps onto. The 0.4 s wait lets the step finish and the pickup be
            // taken.
            Drop(tag, p.x + (move.Contains(" D ") ? 1 : move.Contains(" A ") ? -1 : 0), p.z + (move.Contains(" W ") ? 1 : move.Contains(" S ") ? -1 : 0));
            play.Do(move, "wait 0.4");
            return play;
        }

        [Fact]
        public void ItemSpawnsAPickupOnItsPeriodThatVanishesAfterItsTime()
        {
            var play = new Play();
            play.Stage(0, 5);
            play.Do("wait 3");
            // Stage 5 must have spawned a pickup within 3 s, which is found as a clone carrying
            // DeleteItem.
            GameObject pickup = Engine.Objects.FirstOrDefault(o => o.name.EndsWith("(Clone)") && o.GetComponent<DeleteItem>() != null);
            Assert.NotNull(pickup);
            Assert.Contains(pickup.transform.parent.gameObject, new[] { StaticGameInfor.GC.Map });
            play.Do("wait 10.5");
            // After 10.5 s more it is either destroyed, which Unity's equality reports as null, or
            // inactive.
            Assert.True(pickup == null || !pickup.activeInHierarchy);
        }

        [Fact]
        public void SpeedPickupsChangeThePlayersSpeedWithTheirIcons()
        {
            var play = Pick(0, "SpeedUPItem");
            // A speed-up sets speed 7 from the base 5, and a speed-down taken afterward sets 5
            // rather than subtracting from 7.
            Assert.Equal(7f, PC.GetSpeed());
            Assert.Contains("SpeedUpBuffList", Buffs);
            Drop("SpeedDownItem", -1, 0);
            play.Do("key A 0.1", "wait 0.5");
            Assert.Equal(5f, PC.GetSpeed());
            Assert.Contains("SpeedDownBuffList", Buffs);
        }

        [Fact]
        public void SlowPickupSlowsTheEnemies()
        {
            var play = Pick(8, "SlowItem", "key W 0.1");
            Assert.Contains("EnemySlowBuffList", Buffs);
            Vector3 before = StaticGameInfor.Mongchi[0].transform.localPosition;
            play.Do("wait 1");
            // While slowed, the first enemy covers less than 0.75 units in a second, and the icon
            // is gone 5 s later.
            Assert.True(Vector3.Distance(before, StaticGameInfor.Mongchi[0].transform.localPosition) < 0.75f);
            play.Do("wait 5");
            Assert.DoesNotContain("EnemySlowBuffList", Buffs);
        }

        [Fact]
        public void HidePickupHidesThePlayerFromEnemies()
        {
            var play = Pick(8, "HideItem", "key W 0.1");
            Assert.True(PC.GetHideItemFlag());
            Assert.Contains("HideBuffList", Buffs);
        }

        [Fact]
        public void DpadPickupReversesTheStick()
        {
            var play = Pick(8, "DpadReversalItem", "key W 0.1");
            play.Do("wait 0.5", "key A 0.1", "wait 0.4");
            // The last argument compares x to three decimal places, which allows float drift after
            // the step.
            Assert.Equal(-1f, Player.x, 3);
        }

        [Fact]
        public void MapRotationPickupTurnsTheMap()
        {
            var play = Pick(8, "MapRotationItem", "key W 0.1");
            play.Do("wait 1.5");
            // The map has turned to 90 degrees on y within 1.5 s. Its sprite may sit in the buff
            // list or on the Item's texture, so both are searched.
            Assert.Equal(90f, StaticGameInfor.GC.Map.transform.eulerAngles.y, 1);
            Assert.Contains("MapRotationBuffList", Buffs.Concat(new[] { Play.Find<Item>().UITextureSprite.GetComponent<UISprite>().spriteName }));
        }

        [Fact]
        public void TileMixAndReversalPickupsChangeTheTurnedTiles()
        {
            var play = new Play();
            play.Stage(0, 8);
            // Holding the button across two upward steps turns three tiles. The reversal pickup
            // then flips the turned set, leaving 25 - 3 = 22 tiles in EndTile on this 25-tile
            // board.
            play.Do("press Button", "key W 0.1", "wait 0.3", "key W 0.1", "wait 0.3", "release Button", "wait 1");
            int turned = StaticGameInfor.FlipTileList.Count(t => t.FS == FlipState.EndTile);
            Assert.Equal(3, turned);
            Drop("TileReversal", -1, 0);
            play.Do("key D 0.1", "wait 2");
            Assert.Equal(25 - turned, StaticGameInfor.FlipTileList.Count(t => t.FS == FlipState.EndTile));
        }

        [Fact]
        public void BananaLeftBehindStopsAnEnemy()
        {
            var play = Pick(8, "BananaItem", "key W 0.1");
            Assert.Contains("KeepBananaBuffList", Buffs);
            play.Do("wait 20");
            // Twenty seconds after the banana is taken, the first enemy has been deactivated.
            Assert.False(StaticGameInfor.Mongchi[0].activeSelf);
        }

        [Fact]
        public void HoldLeftBehindHoldsThePlayer()
        {
            var play = Pick(0, "HoldItem");
            Assert.True(Play.Find<Item>().GetHoldItemFlag());
            Vector3 held = Player;
            play.Do("key A 0.1", "wait 0.5");
            // While held, A leaves the position unchanged; 3 s later the same key moves the player
            // to x = -1.
            Assert.Equal(held, Player);
            play.Do("wait 3", "key A 0.1", "wait 0.5");
            Assert.Equal(-1f, Player.x);
        }

        [Fact]
        public void CashItemsChosenBeforeTheStageFillTheSlotsAndWorkWhenTapped()
        {
            var play = new Play();
            // LifeAdd 20 buys room for three items, and ItemCall_0, _1 and _3 fill slots 0 to 2 in
            // click order.
            play.Do("click WorldMapController LifeAdd 20");
            play.Stage(0, 8, "click ItemCall_0", "click ItemCall_1", "click ItemCall_3");
            var slots = Enumerable.Range(0, 3).Select(i => StaticGameInfor.GC.CashItemSlot[i].spriteName).ToArray();
            Assert.Equal(new[] { "item_shoes_gold", "item_power", "item_time" }, slots);

            play.Do("click CashItemSlot_0 CallItem");
            // Firing slot 0 sets speed 8 and turns the slot's sprite to Alpha. The power item then
            // keeps the player unbeatable for under 3 s, and the time item lowers GetGameTime.
            Assert.Equal(8f, PC.GetSpeed());
            Assert.Equal("Alpha", StaticGameInfor.GC.CashItemSlot[0].spriteName);
            play.Do("wait 1.2", "click CashItemSlot_1 CallItem", "wait 1");
            Assert.True(PC.GetUnBeatableFlag());
            play.Do("wait 3");
            Assert.False(PC.GetUnBeatableFlag());
            float time = StaticGameInfor.GC.GetGameTime();
            play.Do("click CashItemSlot_2 CallItem", "wait 1.5");
            Assert.True(StaticGameInfor.GC.GetGameTime() < time);
        }

        [Fact]
        public void StunWingAndAutoCashItemsWork()
        {
            var play = new Play();
            play.Do("click WorldMapController LifeAdd 20");
            // The back key on the loading screen closes the start popup but keeps the chosen items.
            play.Do("click Chapter_0 SetPuzzle", "click ChapterPuzz_8 SetChoice", "click WorldMapController PuzzleChake", "click ItemCall_2", "click ItemCall_4", "click ItemCall_5",
                "click WorldMapController SetGameStart", "key Escape 0", "wait 2", "click PopUpOnOff OffNoticePopup", "wait 3.2");
            Vector3 mongchi = StaticGameInfor.Mongchi[0].transform.localPosition;
            play.Do("click CashItemSlot_1 CallItem", "wait 1.5");
            // The stun freezes the first enemy, the auto item selects tiles on a move without the
            // button, and the slot 0 item holds ItemInvoke until a move and a release return to
            // GamePlaying.
            Assert.Equal(mongchi, StaticGameInfor.Mongchi[0].transform.localPosition);
            Assert.Contains("StuningBuffList", Buffs);

            play.Do("click CashItemSlot_2 CallItem", "wait 0.2", "key W 0.1", "wait 0.5");
            Assert.True(StaticGameInfor.BT.GetAutoClickFlag());
            Assert.True(StaticGameInfor.GC.GetTileCount() > 0);

            play.Do("click CashItemSlot_0 CallItem", "wait 1.5");
            Assert.Equal(GameState.ItemInvoke, StaticGameInfor.GC.GS);
            play.Do("key D 0.5", "release Button", "wait 0.2");
            Assert.Equal(GameState.GamePlaying, StaticGameInfor.GC.GS);
        }

        [Fact]
        public void AnEmptySlotDoesNothing()
        {
            var play = new Play();
            play.Stage(0, 0);
            play.Do("click CashItemSlot_0 CallItem");
            // Tapping an empty slot leaves day-week mission flag 5 unset and the speed at the base
            // 5.
            Assert.False(StaticUIInfor.InGameDWMission[5]);
            Assert.Equal(5f, PC.GetSpeed());
        }

        [Fact]
        public void TheCharactersPerkApplies()
        {
            var play = new Play();
            StaticUIInfor.UC.SetCharacterAdd(1);
            StaticUIInfor.UC.SetLastPick(1);
            play.Stage(0, 0);
            // Character 1 as last pick raises the base speed from 5 to 5.4.
            Assert.Equal(5.4f, PC.GetSpeed(), 3);
        }

        [Fact]
        public void AfterAMapTurnEachMoveShowsItsOwnWalk()
        {
            var play = Pick(8, "MapRotationItem", "key W 0.1");
            play.Do("wait 1.5");
            var anim = StaticGameInfor.PC.TileAnim;
            var clips = new System.Collections.Generic.HashSet<string>();
            foreach (string key in new[] { "W", "A", "S", "D" })
            {
                play.Do("key " + key + " 0.1");
                // The clip is read right after each key, before the 0.4 s wait, and the four keys
                // must give four different walk clips.
                clips.Add(anim.CurrentClip.name);
                play.Do("wait 0.4");
            }
            Assert.Equal(4, clips.Count);
        }
    }
}
