/*
 * Runs the host through Phone and checks shuttle flights and recalls, moves between cells, merges,
 * the opening of a location, planet mail and the sky tap speed-up. In the printed cells a shuttle
 * shows as "S" plus its id + 1 (id 1 is "S2", id 14 is "S15"), "^" marks one in flight, "@" one
 * flown by a pilot and "." an empty cell; "_" is an empty place in space. Cases that need a
 * prepared save build it with Phone.Player and the Phone helpers, and some edit it between two
 * runs.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>Sending, recalling, moving and merging shuttles; planets and the speed-up.</summary>
    public class SpaceTests
    {
        [Fact]
        public void ASentShuttleDeliversMailAndComesBack()
        {
            using var phone = new Phone();
            // Screens: [0] right after sending, [1] after one orbit, [2] after sending again and
            // tapping cell 1.
            var screens = Screen.All(phone.Run("wait 0.5", "tap 0", "state", "wait 2.5", "state", "tap 0", "tap 1", "state"));

            Assert.Equal("S1^", screens[0].Cells[0]);
            Assert.Equal(new[] { "S1^" }, screens[0].Space);
            // Two coins a second while the shuttle flies.
            Assert.Equal("2", screens[0].Text("CoinsPerSecondValue"));

            // one orbit of 360 / 150 s: one mail for 5 coins and one delivery
            Assert.Equal(45, screens[1].Coins);
            Assert.Equal("1 / 50", screens[1].Text("Level/Deliveries"));
            Assert.Equal("S1", screens[1].Cells[0]);
            Assert.Equal(new[] { "_" }, screens[1].Space);

            // the only place in space is taken
            Assert.Equal(new[] { "NoSpacePopup" }, screens[2].Popups);
            // The second shuttle stays in cell 1; the popup opens instead.
            Assert.Equal("S1", screens[2].Cells[1]);
        }

        [Fact]
        public void OnlyAShuttleFlownByAPilotComesBackOnATap()
        {
            // With this improvement saved, the sent shuttle shows "@" and keeps flying.
            using var pilots = Phone.Player(edit: save => Phone.Items(save["Progress"]["Improvements"]).Add(JObject.Parse(
                "{'$type':'CoreScripts.PlayerData.SaveModels.PlayerDatas.ImprovementData, Game','Type':0,'Level':5}")));
            var screens = Screen.All(pilots.Run("wait 0.5", "tap 0", "wait 5", "state", "tap 0", "state"));
            Assert.Equal("S1@", screens[0].Cells[0]);
            // 40 + 2 * 5 = 50: 5 s covers two 2.4 s orbits, and the shuttle did not come back
            // after the first.
            Assert.Equal(50, screens[0].Coins);
            Assert.Equal("S1", screens[1].Cells[0]);
            Assert.Equal(new[] { "_" }, screens[1].Space);

            // Without the improvement, a second tap on the flying shuttle leaves it in flight.
            using var phone = Phone.Player();
            var screen = phone.Play("wait 0.5", "tap 0", "tap 0", "state");
            Assert.Equal("S1^", screen.Cells[0]);
        }

        [Fact]
        public void AShuttleMovesOnlyOntoAnEmptyBoughtCell()
        {
            // Place 3 gets State 1, which prints as a price, "$2000", rather than as an empty
            // cell.
            using var phone = Phone.Player(edit: save => Phone.Items(save["Resources"]["TavernPlaces"])[3]["State"] = 1);
            var screens = Screen.All(phone.Run("wait 0.5", "drag 0 3", "drag 0 4", "state", "drag 0 2", "state"));
            // Cells 0 and 1 both hold S1; neither the priced cell 3 nor cell 4 took it.
            Assert.Equal(new[] { "S1", "S1", ".", "$2000", "#" }, screens[0].Cells.Take(5));
            Assert.Equal(new[] { ".", "S1", "S1" }, screens[1].Cells.Take(3));

            // not during the merge tutorial
            phone.EditSave(save => Phone.PassTutorials(save, 2));
            // With only scenarios 1 and 2 passed, dragging one S1 onto the other leaves the cells
            // as the first run saved them.
            var screen = phone.Play("wait 0.5", "drag 1 0", "state");
            Assert.Equal(new[] { ".", "S1", "S1" }, screen.Cells.Take(3));
        }

        [Fact]
        public void MergingEqualShuttlesMakesTheNextOne()
        {
            // Place 2 gets id 1, which prints as S2, beside the two S1s.
            using var phone = Phone.Player(edit: save => Phone.PutShuttle(save, 2, 1, 50));
            // "tap 0" sends the S1 in cell 0; "drag 2 1" tries S2 onto S1; "drag 1 0" drops S1
            // onto the one in flight.
            var screens = Screen.All(phone.Run("wait 0.5", "tap 0", "drag 2 1", "state", "drag 1 0", "state"));

            // different shuttles don't merge
            Assert.Equal(new[] { "S1^", "S1", "S2" }, screens[0].Cells.Take(3));
            Assert.Empty(screens[0].Popups);

            // the one in space comes out of it
            Assert.Equal(new[] { "S2", ".", "S2" }, screens[1].Cells.Take(3));
            Assert.Equal(new[] { "_" }, screens[1].Space);
            Assert.Equal(new[] { "NewShuttlePopup" }, screens[1].Popups);
            Assert.Equal("Shuttle 2", screens[1].Text("NewShuttlePopup(Clone)/ShuttleName"));
            // From the save on disk: one merge by hand, and the collection now holds ids 0 and 1.
            Assert.Equal(1, (int)phone.Save["Statistic"]["NumberOfHandMerges"]);
            Assert.Equal(2, Phone.Items(phone.Save["Progress"]["CreatureCollectionList"]).Count);
        }

        [Fact]
        public void TheSixthShuttleOpensTheNextLocation()
        {
            using var phone = Phone.Player(edit: save =>
            {
                Phone.Collect(save, 5);
                // Two id 4 shuttles (S5) merge into S6, the sixth.
                Phone.PutShuttle(save, 0, 4, 50);
                Phone.PutShuttle(save, 1, 4, 51);
            });
            // "ok" closes the new-shuttle popup, and the location popup follows.
            var screens = Screen.All(phone.Run("wait 0.5", "drag 1 0", "wait 0.5", "state", "ok", "wait 0.5", "state"));

            Assert.Equal("S6", screens[0].Cells[0]);
            Assert.Equal(new[] { "NewShuttlePopup" }, screens[0].Popups);
            Assert.Equal(new[] { "NewLocationPopup" }, screens[1].Popups);
            Assert.Equal("Location 2", screens[1].Text("NewLocationPopup(Clone)/Location"));
            Assert.Equal(2, screens[1].Planets.Length);
            Assert.Contains("Analytics: location was opened", screens[1].Output);
        }

        [Fact]
        public void TheLastShuttlesMergeIntoOneThatTheLastPlanetServes()
        {
            using var phone = Phone.Player(edit: save =>
            {
                Phone.Collect(save, 15);
                // The third location, with a third planet holding 25e6 mails.
                save["Space"]["ActualIdLocation"] = 2;
                var planets = Phone.Items(save["Resources"]["PlanetDatas"]);
                planets[0]["Mails"] = 9600;
                planets.Add(new JObject { ["$type"] = (string)planets[0]["$type"], ["Mails"] = 360000 });
                planets.Add(new JObject { ["$type"] = (string)planets[0]["$type"], ["Mails"] = 25e6 });
                Phone.PutShuttle(save, 0, 14, 50);
                Phone.PutShuttle(save, 1, 14, 51);
            });
            // "tap 0" sends the merged S16; 0.8^15 ≈ 0.035, so one orbit is about 68 s, within the
            // 70 s wait.
            var screens = Screen.All(phone.Run("wait 0.5", "drag 1 0", "wait 0.5", "state", "ok", "wait 1", "tap 0", "wait 70", "state"));

            Assert.Equal("S16", screens[0].Cells[0]);
            Assert.Equal(new[] { "NewShuttlePopup" }, screens[0].Popups);
            // one orbit of 360 / (150 * 0.8^15) s with the full load of 2.65^15 mails from the third planet
            Assert.Equal("S16", screens[1].Cells[0]);
            // 2.65^15 ≈ 2.2e6 mails, worth about 1.1e7 coins on top of 40.
            Assert.Equal(40 + 5 * Math.Pow(2.65, 15), (double)phone.Save["Resources"]["Money"], 3);
            Assert.Equal(new[] { "9600", "360K" }, screens[1].Planets.Take(2));
            // The third planet gave the mail: it lost more than 2e6.
            Assert.True((double)Phone.Items(phone.Save["Resources"]["PlanetDatas"])[2]["Mails"] < 25e6 - 2e6);
        }

        [Fact]
        public void PlanetsGainMailUpToTheirLimitAndWarnWhenTheirShuttlesWantMore()
        {
            using var phone = Phone.Player(edit: save => Phone.Items(save["Resources"]["PlanetDatas"])[0]["Mails"] = 9590);
            var screens = Screen.All(phone.Run("state", "wait 1.1", "state", "wait 1", "state"));
            Assert.Equal(new[] { "9590" }, screens[0].Planets);
            // 9590 + 16 stops at 9600, and stays there on the next second.
            Assert.Equal(new[] { "9600" }, screens[1].Planets);
            Assert.Equal(new[] { "9600" }, screens[2].Planets);

            // two shuttles of level 5 want 2 * 49.3 mails every 5.86 s: more than the 16 a second the planet makes
            phone.EditSave(save =>
            {
                // Two open places in space, so both shuttles can fly.
                save["Space"]["OpenedSpacePlaces"] = 2;
                Phone.PutShuttle(save, 0, 4, 50);
                Phone.PutShuttle(save, 1, 4, 51);
            });
            screens = Screen.All(phone.Run("tap 0", "wait 1.1", "state", "tap 1", "wait 1.1", "state"));
            Assert.Equal(new[] { "9600" }, screens[0].Planets);
            // 2 * 49.3 / 5.86 ≈ 16.8 a second wanted against 16 made; with both flying the
            // planet's count gets "!".
            Assert.Equal("9600!", screens[1].Planets[0]);
        }

        [Fact]
        public void TappingTheSkySpeedsTheShuttlesUp()
        {
            using var phone = Phone.Player();
            // After 1.3 s no delivery yet, so coins are still 40; "space" is the sky tap.
            var screens = Screen.All(phone.Run("wait 0.5", "tap 0", "wait 1.3", "state", "space", "wait 0.7", "state"));
            // 1.1 s of the 2.4 s orbit were left: twice as fast, the shuttle has delivered 0.7 s later
            Assert.Equal(40, screens[0].Coins);
            // The 1.1 s left take 0.55 s at double speed, within the 0.7 s wait: 40 + 5 = 45.
            Assert.Equal(45, screens[1].Coins);
        }
    }
}
