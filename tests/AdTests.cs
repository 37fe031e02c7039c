/*
 * Drives the world map through a Play session with command strings such as "click Object Method"
 * and "wait seconds", then reads popup labels, the life count and the Advertisement and Tapjoy
 * counters. A session starts at 10 lives, as the failed-ad test shows, so each reward is checked
 * as a total: 4 seeds give 14, 5 give 15 and an offerwall balance of 7 gives 17.
 */
using System.Linq;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Game.Tests
{
    // Ads and the free-lives offer.
    public class AdTests
    {
        [Fact]
        public void TheAdOfferAtTheMapsStartGivesItsLives()
        {
            var play = new Play();
            // The offer is not there on every entry, so the map is reloaded up to 40 times; if it
            // never appears the loop still ends and the label check fails rather than hanging.
            for (int i = 0; i < 40 && !Play.Active("YesNoPopup"); i++)
            {
                StaticChapterInfor.WMView = "WorldMap"; // as a stage's Home button leaves it
                play.Do("scene 2_WorldMap", "wait 0.1");
            }
            Assert.Equal("Do you want to watch ads and get 4 Seeds?", Play.Label("YesNoLB"));
            // Shown is read first, so the check is that one Yes shows exactly one ad, whatever
            // earlier code showed.
            int shown = Advertisement.Shown;
            play.Do("click PopUpOnOff SetYesButton");
            Assert.Equal(shown + 1, Advertisement.Shown);
            Assert.Equal(14, StaticUIInfor.WMC.GetLifeCount());
        }

        [Fact]
        public void TheIncentiveAdPaysByTheDaysCountThenWaitsItsCooldown()
        {
            var play = new Play();
            play.Do("click WorldMapController AdClickPopUp", "click PopUpOnOff SetYesButton");
            Assert.Equal("You obtained\n5 seeds.", Play.Label("OKLB"));
            Assert.Equal(15, StaticUIInfor.WMC.GetLifeCount());
            // Sixty seconds after the first reward the same button gives a text beginning "3 : 5"
            // instead of a second offer.
            play.Do("click PopUpOnOff SetOKButton", "wait 60", "click WorldMapController AdClickPopUp");
            Assert.StartsWith("3 : 5", Play.Label("OKLB"));
            // 241 more seconds, 301 in all, end the wait: the second ad pays out, the ad count
            // reaches 2 and the ladder flag is set.
            play.Do("click PopUpOnOff SetOKButton", "wait 241", "click WorldMapController AdClickPopUp", "click PopUpOnOff SetYesButton");
            Assert.Equal("Another chance to do daily reward.", Play.Label("OKLB"));
            Assert.Equal(2, StaticUIInfor.UC.GetAdCount());
            Assert.True(StaticUIInfor.UC.GetLadderflag());
        }

        [Fact]
        public void AFailedAdShowsItsErrorOnceAndLeavesTheMapUsable()
        {
            var play = Play.WithSave(("Tutorialflag", "True")); // the first-run tutorial holds the camera still
            // With the next ad set to fail, no seeds are paid and lives stay at 10.
            Advertisement.NextResult = ShowResult.Failed;
            Transform cam = Play.Find<CameraController>().transform;
            play.Do("click WorldMapController AdClickPopUp", "click PopUpOnOff SetYesButton");
            Assert.Equal("Network Error", Play.Label("OKLB"));
            Assert.Equal(10, StaticUIInfor.WMC.GetLifeCount());
            play.Do("click PopUpOnOff SetOKButton");
            Assert.DoesNotContain("OKPopup", play.Show());

            Vector3 before = cam.position;
            // A one-finger drag from x 100 to x 300 over two short waits must move the camera,
            // showing that input reaches the map once the error popup is closed.
            Input.Touches.Add(new Touch { fingerId = 0, position = new Vector2(100, 100), phase = TouchPhase.Began });
            play.Do("wait 0.05");
            Input.Touches[0] = new Touch { fingerId = 0, position = new Vector2(300, 100), phase = TouchPhase.Moved };
            play.Do("wait 0.05");
            Input.Touches.Clear();
            Assert.NotEqual(before, cam.position);
        }

        [Fact]
        public void TheOfferwallsBalanceBecomesLivesThatAreSavedAndSpent()
        {
            var play = new Play();
            Tapjoy.AddCurrency(7);
            play.Do("click WorldMapController OpenOffewal");
            Assert.Equal("Sending of free seed as a reward might be delayed.\nPlease wait for it.", Play.Label("OKLB"));
            // The two-second wait lets the balance turn into lives, 10 + 7 = 17, and a balance of
            // 0 afterwards means it is not paid twice.
            play.Do("click PopUpOnOff SetOKButton", "wait 2");
            Assert.Equal(17, StaticUIInfor.WMC.GetLifeCount());
            Assert.Equal(0, Tapjoy.Balance);
            // Restart reloads from the save, so 17 of 30 must have been written, not only held in
            // memory.
            Assert.Contains("LifeLB: 17/30", play.Restart().Show());
        }

        [Fact]
        public void TheNoticeAndVideoPlacementsAreCreatedAndShownByTheirButtons()
        {
            var play = new Play();
            // Shown is static, so it is cleared to hold only what these four clicks show, in
            // order.
            TJPlacement.Shown.Clear();
            play.Do("click TJNotice SetStart", "click TJNotice ShowContents", "click TJVideoAD SetStart", "click TJVideoAD ShowContents");
            Assert.Equal(new[] { "Notice", "Test비디오" }, TJPlacement.Shown.ToArray());
        }
    }
}
