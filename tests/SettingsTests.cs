/*
 * Drives the settings popup through the Play harness, which runs text commands (click, input, key,
 * wait) and reads labels and active objects back. Coupon redemption is checked for its messages,
 * the lives it adds, the one-per-day and once-only rules, and what a restart keeps. Volume
 * sliders, the left-hand switch, tab closing with the back key and the three link buttons are
 * checked too. Most tests call the pause handler before Restart, because that call writes the save
 * the restarted game reads.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Coupons and settings (codes from Xml/Coupon.xml: WELCOME10, SPRING5, EXPIRED20).
    public class SettingsTests
    {
        /// <summary>
        /// Types the code into the coupon field, submits it, captures the OK popup's message and
        /// then dismisses that popup, so repeated calls within one test each start from a closed
        /// popup and see a fresh message.
        /// </summary>
        static string Redeem(Play play, string code)
        {
            play.Do("input Coupon " + code, "click WorldMapController GetMessage");
            string text = Play.Label("OKLB");
            play.Do("click PopUpOnOff SetOKButton");
            return text;
        }

        [Fact]
        public void AGoodCodeAddsItsLivesAndIsSaved()
        {
            var play = new Play();
            play.Do("click PopUpOnOff OnEnvironmentPopUp", "click PopUpOnOff OnCouponPopUp");
            // A new save starts at 10 lives, so the ten-seed coupon brings the count to 20, and
            // 20/30 is still shown after a restart.
            Assert.Equal("You obtained\n10 seeds.", Redeem(play, "WELCOME10"));
            Assert.Equal(20, StaticUIInfor.WMC.GetLifeCount());
            Assert.Contains("LifeLB: 20/30", play.Restart().Show());
        }

        [Fact]
        public void WrongCodesAndASecondCouponADayAreRefused()
        {
            var play = new Play();
            play.Do("click PopUpOnOff OnEnvironmentPopUp", "click PopUpOnOff OnCouponPopUp");
            // Unknown and expired codes get the same prompt, and neither uses up the day's coupon,
            // since SPRING5 is still accepted afterwards.
            Assert.Equal("Please enter coupon code.", Redeem(play, "NOSUCHCODE"));
            Assert.Equal("Please enter coupon code.", Redeem(play, "EXPIRED20"));
            Assert.Equal("You obtained\n5 seeds.", Redeem(play, "SPRING5"));
            Assert.Equal("Only one coupon code can be redeemed per day.", Redeem(play, "WELCOME10"));
            // 10 starting lives plus SPRING5's 5; the refused WELCOME10 adds nothing.
            Assert.Equal(15, StaticUIInfor.WMC.GetLifeCount());
        }

        [Fact]
        public void ACodeIsTakenOnlyOnce()
        {
            var play = new Play();
            play.Do("click PopUpOnOff OnEnvironmentPopUp", "click PopUpOnOff OnCouponPopUp");
            Redeem(play, "SPRING5");
            // The pause writes the save file so the flag can be edited in it.
            play.Do("click WorldMapController OnApplicationPause true");
            // CouponGetFlag is forced to True in the save before restarting, and the expected
            // refusal is the already-used message rather than the per-day one.
            play.EditSave("CouponGetFlag", _ => "True");
            play = play.Restart();
            play.Do("click PopUpOnOff OnEnvironmentPopUp", "click PopUpOnOff OnCouponPopUp");
            Assert.Equal("Coupon code was aleady used.", Redeem(play, "SPRING5"));
        }

        [Fact]
        public void VolumesFollowTheSlidersAndAreKept()
        {
            var play = new Play();
            // The Sound slider is read back through GetVolume and the BGMSound slider through
            // GetSound, so 0.2 pairs with GetVolume and 0.7 with GetSound.
            play.Do("click PopUpOnOff OnEnvironmentPopUp", "input Sound 0.2", "input BGMSound 0.7");
            Assert.Equal(0.2f, BGMManager.Instance.GetVolume());
            Assert.Equal(0.7f, BGMManager.Instance.GetSound());
            play.Do("click WorldMapController OnApplicationPause true");
            StaticGameInfor.BGMFlag = false; // a new process: the volumes come from the save
            play = play.Restart();
            Assert.Equal(0.2f, BGMManager.Instance.GetVolume());
            Assert.Equal(0.7f, BGMManager.Instance.GetSound());
        }

        [Fact]
        public void TheLeftHandSwitchSwapsTheStickAndIsKept()
        {
            var play = new Play();
            play.Do("click PopUpOnOff OnEnvironmentPopUp");
            // Only a change of this label is asserted, not its wording.
            string right = Play.Label("LeftieLB");
            play.Do("click WorldMapController SetLeftieflagChange");
            Assert.NotEqual(right, Play.Label("LeftieLB"));
            play.Do("click WorldMapController OnApplicationPause true");
            play = play.Restart();
            Assert.True(StaticUIInfor.UC.GetLeftieflag());
            // The left-hand flag only shows in a stage, where it decides which joystick background
            // is active.
            play.Stage(0, 0);
            Assert.True(Play.Active("LJSBG"));
            Assert.False(Play.Active("RJSBG"));
        }

        [Fact]
        public void TabsOpenAndCloseAndTheBackKeyClosesTheSettings()
        {
            var play = new Play();
            play.Do("click PopUpOnOff OnEnvironmentPopUp", "click PopUpOnOff OnCreditPopUp");
            Assert.True(Play.Active("CreditTap"));
            Assert.False(Play.Active("EnvironmentTap"));
            // With a tab open, the back key closes only the tab and returns to the environment
            // tab.
            play.Do("key Escape 0");
            Assert.True(Play.Active("EnvironmentTap"));
            play.Do("click PopUpOnOff OnCouponPopUp");
            Assert.True(Play.Active("CouponTap"));
            // With no tab open, the back key closes the settings popup itself.
            play.Do("click PopUpOnOff OffCouponPopUp", "key Escape 0");
            Assert.False(Play.Active("EnvironmentPopUp"));
        }

        [Fact]
        public void TheLinksOpenTheirAddresses()
        {
            var play = new Play();
            // OpenedURLs is cleared first because the list is shared between tests.
            Application.OpenedURLs.Clear();
            play.Do("click WorldMapController CoummunityURL", "click WorldMapController HomPageURL", "click WorldMapController GoogleReviewURL");
            Assert.Equal(3, Application.OpenedURLs.Count);
            // Index 1 is the second button clicked, the home page link; only a substring of its
            // address is checked.
            Assert.Contains("notice", Application.OpenedURLs[1]);
        }
    }
}
