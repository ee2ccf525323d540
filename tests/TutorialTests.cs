/*
 * Walks the player through each tutorial scenario in turn and checks, from the save's list of
 * passed scenarios, that each one ends on its own trigger. Most tests begin from Phone.Player, and
 * each expects the list to hold the scenarios it began with plus one more.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The six tutorial scenarios, each finished by the trigger its own code waits for.</summary>
    public class TutorialTests
    {
        /// <summary>
        /// Reads the save's list of passed scenario numbers as ints, so tests can compare it to a
        /// plain array.
        /// </summary>
        private static int[] Passed(Phone phone) =>
            Phone.Items(phone.Save["Progress"]["PassedTutorialScenarios"]).Select(x => (int)x).ToArray();

        [Fact]
        public void SendingTheFirstShuttlePassesTheFirstScenarioAndTheSkyTapOneStarts()
        {
            using var phone = new Phone();
            // Each "state" adds one screen in order, so screens[0] to screens[4] come before and
            // after each step.
            var screens = Screen.All(phone.Run("wait 0.5", "state", "tap 0", "state", "wait 2.5", "state", "space", "state", "tutorial", "state"));

            Assert.StartsWith("Welcome to space mail", screens[0].Text("TutorialText"));
            Assert.EndsWith("triangle->0", screens[0].Tutorial);
            Assert.DoesNotContain("triangle", screens[1].Tutorial);
            Assert.Contains("SendToSpace (Tutorial.Scenarios.SendToSpaceScenario) Finished!", screens[1].Output);
            // it starts when the shuttle is back
            Assert.Equal("x2Tap hand", screens[2].Tutorial);
            // The "space" command ends the sky-tap scenario at once, and the merge scenario takes
            // its place.
            Assert.Equal("MergeShuttles", screens[3].Tutorial);
            Assert.Equal(new[] { 1, 2 }, Passed(phone));
            // the player closes the message
            Assert.False(screens[4].Shows("TutorialText"));
        }

        [Fact]
        public void TheMergeScenarioShowsTheHandAfterFiveDeliveriesAndPassesOnAMerge()
        {
            // With four deliveries, the delivery in this run is the fifth, which brings up the
            // hand in screens[1].
            using var phone = Phone.Player(2, save => save["Resources"]["NumberOfDeliveries"] = 4);
            var screens = Screen.All(phone.Run("wait 0.5", "state", "tap 0", "wait 2.5", "state", "drag 1 0", "state"));

            Assert.Equal("MergeShuttles", screens[0].Tutorial);
            Assert.Equal("MergeShuttles hand", screens[1].Tutorial);
            Assert.Equal("None", screens[2].Tutorial);
            Assert.StartsWith("Merging the spaceships", screens[2].Text("TutorialText"));
            Assert.Equal(new[] { 1, 2, 3 }, Passed(phone));
        }

        [Fact]
        public void TheBuyScenarioPassesOnATavernChangeAfterCoinsCameIn()
        {
            using var phone = Phone.Player(3);
            string output = phone.Run("wait 0.5", "tap 0", "wait 2.5", "buy");
            // Only the output after the "> buy" command is searched, so the finish message must
            // come from the buy and not from an earlier step.
            Assert.Contains("BuyShuttle (Tutorial.Scenarios.BuyHeroScenario) Finished!", output.Split("> buy")[1]);
            Assert.Equal(new[] { 1, 2, 3, 4 }, Passed(phone));
        }

        [Fact]
        public void ThePilotsAndPlanetScenariosPassWhenTheirPopupsOpen()
        {
            using var phone = Phone.Player(4, save => Phone.Collect(save, 7));
            // screens[0] comes after "close", while the pilots scenario still runs; screens[1]
            // comes after the pilots popup opens and shows that scenario's closing text.
            var screens = Screen.All(phone.Run("discord", "wait 0.5", "close", "wait 0.5", "state", "pilots", "wait 0.5", "state"));
            Assert.Equal("Upgrades", screens[0].Tutorial);
            Assert.StartsWith("Pilots take on", screens[1].Text("TutorialText"));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Passed(phone));

            // two shuttles of level 5 in space want more mail than the planet makes
            phone.EditSave(save =>
            {
                // The save is edited between runs, so the next run finds both shuttles already in
                // the two open space places.
                Phone.Collect(save, 8);
                save["Space"]["OpenedSpacePlaces"] = 2;
                Phone.PutShuttle(save, 0, 4, 50);
                Phone.PutShuttle(save, 1, 4, 51);
            });
            screens = Screen.All(phone.Run("wait 0.5", "state", "tap 0", "tap 1", "state", "upgrades", "wait 0.5", "state"));
            Assert.Equal("None", screens[0].Tutorial);
            Assert.Equal("PlanetUpgrades", screens[1].Tutorial);
            Assert.StartsWith("You are delievering", screens[2].Text("TutorialText"));
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Passed(phone));

            // When all six scenarios are passed, a new play starts with no tutorial.
            Assert.Equal("None", phone.Play("wait 0.5", "state").Tutorial);
        }
    }
}
