/*
 * Drives the game through a Phone with text commands and checks the Screen it reports back,
 * covering the first start, continuing a save, levelling up, buying a place and loading the
 * balance sheet. Most tests run once, change the save with EditSave, then play again. The numbers
 * they expect follow from one another: 40 starting coins, plus 5 for each delivered mail.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Tests
{
    /// <summary>The start, the player's data and saves, through the example's scene.</summary>
    public class StartTests
    {
        [Fact]
        public void NewGameStartsWithStartingCoinsTwoShuttlesAndTheFirstTutorial()
        {
            // A phone with no save yet, so the game starts from its defaults.
            using var phone = new Phone();
            var screen = phone.Play("wait 0.5", "state");

            Assert.Contains("Analytics: session start", screen.Output);
            Assert.Equal(40, screen.Coins);
            Assert.Equal("1", screen.Text("Level/LevelValue"));
            Assert.Equal("0 / 50", screen.Text("Level/Deliveries"));
            // Twelve cells: two first-level shuttles, one free cell and nine cells marked "#".
            Assert.Equal(new[] { "S1", "S1", ".", "#", "#", "#", "#", "#", "#", "#", "#", "#" }, screen.Cells);
            Assert.Equal(new[] { "_" }, screen.Space);
            Assert.StartsWith("Welcome to space mail", screen.Text("TutorialText"));
            Assert.EndsWith("triangle->0", screen.Tutorial);
        }

        [Fact]
        public void StartingAgainContinuesTheSave()
        {
            using var phone = new Phone();
            // One mail is delivered before the state is taken, which raises the coins from 40 to
            // 45 and the delivery count to 1.
            phone.Run("wait 0.5", "tap 0", "wait 2.5", "tap 1", "drag 0 2", "space", "wait 0.1");
            var screen = phone.Play("state");

            Assert.Equal(45, screen.Coins);
            Assert.Equal("1 / 50", screen.Text("Level/Deliveries"));
            Assert.Equal(new[] { ".", "S1^", "S1" }, screen.Cells.Take(3));
            Assert.Equal(new[] { "S1^" }, screen.Space);
            Assert.StartsWith("MergeShuttles", screen.Tutorial);
            // Reading the save shows that the first run wrote it and the second play loaded it.
            Assert.Equal(new[] { 1, 2 }, Phone.Items(phone.Save["Progress"]["PassedTutorialScenarios"]).Select(x => (int)x));
            Assert.Equal(2, (int)phone.Save["Statistic"]["Session"]);

            // the shuttle in space flies on and comes back; during the merge scenario the planet makes 16 mails a second
            var screens = Screen.All(phone.Run("state", "wait 2.5", "state"));
            // The shuttle's return pays one more mail: 45 + 5 = 50.
            Assert.Equal(50, screens[1].Coins);
            Assert.Equal(new[] { ".", "S1", "S1" }, screens[1].Cells.Take(3));
            Assert.Equal(int.Parse(screens[0].Planets[0]) + 2 * 16 - 1, int.Parse(screens[1].Planets[0]));
        }

        [Fact]
        public void EnoughDeliveriesRaiseTheLevel()
        {
            using var phone = new Phone();
            // The empty run leaves a save for EditSave to change.
            phone.Run();
            // With 49 deliveries, the one delivery in the next play reaches the 50 the counter
            // shows on a new game.
            phone.EditSave(save => save["Resources"]["NumberOfDeliveries"] = 49);
            var screen = phone.Play("wait 0.5", "tap 0", "wait 2.5", "state");

            Assert.Equal("2", screen.Text("Level/LevelValue"));
            // The counter starts again at zero, now out of 150.
            Assert.Equal("0 / 150", screen.Text("Level/Deliveries"));
            Assert.Equal("$2000", screen.Cells[3]);
            Assert.Equal(new[] { "_", "_" }, screen.Space);
            Assert.Equal(new[] { "PlayerLevelUpPopup" }, screen.Popups);
            Assert.Equal("2", screen.Text("PlayerLevelUpPopup(Clone)/Level"));
            Assert.True(screen.Shows("NewTavernPlace") && screen.Shows("NewSpacePlace"));

            // Playing again shows the new level, the place on sale and the second space slot were
            // saved.
            screen = phone.Play("state");
            Assert.Equal("2", screen.Text("Level/LevelValue"));
            Assert.Equal("$2000", screen.Cells[3]);
            Assert.Equal(2, screen.Space.Length);
        }

        [Fact]
        public void TappingAPlaceOnSaleBuysItWhenTheCoinsSuffice()
        {
            using var phone = new Phone();
            phone.Run();
            phone.EditSave(save =>
            {
                Phone.PassTutorials(save);
                Phone.Items(save["Resources"]["TavernPlaces"])[3]["State"] = 1;
                save["Resources"]["Money"] = 1500;
            });
            // 1500 coins are less than the $2000 price, so the tap leaves both the coins and the
            // place unchanged.
            var screen = phone.Play("wait 0.5", "tap 3", "state");
            Assert.Equal("$2000", screen.Cells[3]);
            Assert.Equal(1500, screen.Coins);

            phone.EditSave(save => save["Resources"]["Money"] = 2500);
            // With 2500 coins the tap buys the place: 2500 - 2000 = 500 coins are left and the
            // cell turns free.
            screen = phone.Play("wait 0.5", "tap 3", "state");
            Assert.Equal(".", screen.Cells[3]);
            Assert.Equal(500, screen.Coins);
        }

        [Fact]
        public void TheStartUsesTheBalanceSheetItsSettingNames()
        {
            using var phone = new Phone();
            var sheet = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "balance.csv"));
            // The sheet's rows are replaced by index, so the new values go under the setting names
            // written on those lines.
            sheet[12] = "MailPrice,7";
            sheet[23] = "StartingMoney,100";
            File.WriteAllLines(Path.Combine(phone.Folder, "balance.csv"), sheet);
            phone.BalanceLink = new Uri(Path.Combine(phone.Folder, "balance.csv")).AbsoluteUri;

            // Starting money 100 plus one delivered mail at price 7 gives 107 coins.
            var screen = phone.Play("wait 0.5", "tap 0", "wait 2.5", "state");
            Assert.Equal(107, screen.Coins);

            // A link to a missing file makes the fetch fail; the game logs the error and keeps its
            // default 40 coins.
            using var other = new Phone { BalanceLink = new Uri(Path.Combine(phone.Folder, "missing.csv")).AbsoluteUri };
            screen = other.Play("wait 0.5", "state");
            Assert.Contains("Error: Empty response from url " + other.BalanceLink, screen.Output);
            Assert.Equal(40, screen.Coins);

            // a server that takes the request and never answers: the start gives up after its 1000 frames
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            using var waiting = new Phone { BalanceLink = $"http://localhost:{((IPEndPoint)silent.LocalEndpoint).Port}/balance.csv" };
            screen = waiting.Play("wait 0.5", "state");
            silent.Stop();
            Assert.Contains("Error: Timeout on fetching current balance", screen.Output);
            Assert.Equal(40, screen.Coins);
        }
    }
}
