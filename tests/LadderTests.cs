using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Issue: the ladder bonus game.
    public class LadderTests
    {
        [Fact]
        public void TheLadderGamePlaysToItsRewardOnceADay()
        {
            var play = new Play();
            play.Do("click PopUpOnOff OnIndemnificationPopUp", "wait 2");
            Assert.NotNull(GameObject.Find("ParentObj(Clone)"));
            Assert.Equal(4, GameObject.FindGameObjectsWithTag("ArrivalLadderTIle").Length);
            Vector3 start = Play.Find<CharacterMove>().transform.position;
            play.Do("wait 1");
            Assert.True(Play.Find<CharacterMove>().transform.position.z < start.z);

            play.Do("wait 14");
            var paid = new Dictionary<string, int> { { "You obtained\n2 seeds.", 2 }, { "You obtained\n5 seeds.", 5 }, { "You obtained\n10 seeds.", 10 }, { "No seed obtain.", 0 } };
            string text = Play.Label("OKLB");
            Assert.Contains(text, paid.Keys);
            Assert.Equal(10 + paid[text], StaticUIInfor.WMC.GetLifeCount());
            Assert.False(StaticUIInfor.UC.GetLadderflag());

            play.Do("click PopUpOnOff SetOKButton", "wait 2");
            Assert.Null(GameObject.Find("ParentObj(Clone)"));
            Assert.DoesNotContain("IndemnificationPopUp", play.Show());

            play = play.Restart();
            Assert.False(StaticUIInfor.UC.GetLadderflag());
            play.Do("click PopUpOnOff OnIndemnificationPopUp", "wait 2");
            Assert.Equal("Better luck next time.", Play.Label("OKLB"));
            Assert.Null(GameObject.Find("ParentObj(Clone)"));
        }
    }
}
