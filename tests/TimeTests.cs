using System;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The reward for absence and the falling crates. The reward counts wall-clock time between runs,
    /// so these run alone, not beside the other tests' games.</summary>
    [CollectionDefinition("Wall clock", DisableParallelization = true)]
    [Collection("Wall clock")]
    public class TimeTests
    {
        private static double Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000d;

        private static void SetSaveTime(Newtonsoft.Json.Linq.JObject save, double time)
        {
            save["Timers"]["SaveTime"] = time;
            save["Timers"]["NewSaveTime"] = time;
        }

        [Fact]
        public void ShuttlesInSpaceEarnWhileThePlayerIsAway()
        {
            using var phone = new Phone();
            // the shuttle brings one mail, then goes to space again
            phone.Run("wait 0.5", "tap 0", "wait 2.5", "tap 0");
            phone.EditSave(save =>
            {
                Phone.PassTutorials(save);
                SetSaveTime(save, (double)save["Timers"]["SaveTime"] - 120);
            });
            var screen = phone.Play("state");

            // AutoCollectMoneyManager: seconds away * reward of 1 mail (5) / (orbital speed 150 / 360);
            // the 3 s of the first run passed on the game clock, faster than on the wall clock
            double reward = screen.Coins - 45;
            Assert.InRange(reward, 116 * 5 / (150 / 360d), 130 * 5 / (150 / 360d));
            Assert.Equal(new[] { "StartCollectPopup" }, screen.Popups);
            Assert.Equal(reward.ToString(), screen.Text("StartCollectPopup(Clone)/Coins"));
            Assert.Equal("None", screen.Tutorial);

            // under a second away pays nothing
            phone.EditSave(save => SetSaveTime(save, Now + 1));
            double coins = screen.Coins;
            screen = phone.Play("state");
            Assert.Equal(coins, screen.Coins);
            Assert.Empty(screen.Popups);
        }

        [Fact]
        public void ACrateFallsIntoAFreeCellWhenTheBoxTimerIsDone()
        {
            using var phone = new Phone();
            phone.Run();
            phone.EditSave(save =>
            {
                save["Progress"]["UserPathData"]["DidPlayerGetTheShuttleOf3ThLevel"] = true;
                Phone.Items(save["Timers"]["Timers"])[0]["EndTime"] = 0;
            });
            var screens = Screen.All(phone.Run("wait 1.1", "state", "tap 2", "state"));

            Assert.Equal("C1", screens[0].Cells[2]);
            Assert.Equal("S1", screens[1].Cells[2]);
            // the timer restarted for 20-50 s and is kept in the save
            double left = (double)Phone.Items(phone.Save["Timers"]["Timers"])[0]["EndTime"] - (double)phone.Save["Timers"]["SaveTime"];
            Assert.InRange(left, 15, 50);

            // with no free cell no crate appears
            phone.EditSave(save =>
            {
                Phone.PutShuttle(save, 2, 1, 100);
                Phone.Items(save["Timers"]["Timers"])[0]["EndTime"] = 0;
            });
            var screen = phone.Play("wait 1.1", "state");
            Assert.DoesNotContain(screen.Cells, x => x.StartsWith("C"));
        }

        [Fact]
        public void WithoutTheThirdShuttleNoCrateFalls()
        {
            using var phone = new Phone();
            phone.Run();
            phone.EditSave(save => Phone.Items(save["Timers"]["Timers"])[0]["EndTime"] = 0);
            var screen = phone.Play("wait 1.1", "state");
            Assert.Equal(".", screen.Cells[2]);
        }
    }
}
