/*
 * Calls the game's code in-process rather than through the host: big-number and price formatting,
 * clock strings, SaveController's prefs and save data, coin removal and the shuttle collection.
 * Each case gets its own temp folder, and the constructor points the static PlayerPrefs.Folder and
 * Application.dataPath at it; Dispose puts the old values back and deletes the folder. The
 * "PlayerData" collection makes xUnit run these cases one after another, so no two of them share
 * those static values at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CoreScripts.PlayerData.SaveModels.GameItems;
using CoreScripts.PlayerData.SaveModels.PlayerDatas;
using CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas;
using CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas.Other;
using CoreScripts.Saves;
using Dordevel.Time_Management.Core;
using Game;
using Game.Enums;
using Xunit;

namespace Tests
{
    /// <summary>The rules the game's jobs rest on, checked in-process on a fresh save folder each.</summary>
    [Collection("PlayerData")]
    public sealed class Rules : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per case, so each case gets a new folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can restore what other code had set.
        /// </summary>
        private readonly string oldPrefsFolder = UnityEngine.PlayerPrefs.Folder;
        private readonly string oldDataPath = UnityEngine.Application.dataPath;

        public Rules()
        {
            // dataPath must name an existing Assets folder inside the temp folder.
            Directory.CreateDirectory(Path.Combine(folder, "Assets"));
            UnityEngine.PlayerPrefs.Folder = folder;
            UnityEngine.Application.dataPath = Path.Combine(folder, "Assets");
        }

        public void Dispose()
        {
            UnityEngine.PlayerPrefs.Folder = oldPrefsFolder;
            UnityEngine.Application.dataPath = oldDataPath;
            // Recursive, so files that SaveController wrote under the folder go too.
            Directory.Delete(folder, true);
        }

        [Theory]
        [InlineData(99999d, true, "99999")]
        [InlineData(100000d, true, "100K")]
        [InlineData(123400d, true, "123.4K")]
        [InlineData(123456d, true, "123.46K")]
        [InlineData(123456d, false, "123K")]
        [InlineData(1.5e6, true, "1.5M")]
        [InlineData(2.5e9, true, "2.5B")]
        [InlineData(7e12, true, "7T")]
        [InlineData(1e15, true, "1aa")]
        [InlineData(1.2e18, true, "1.2ab")]
        [InlineData(2e93, true, "2ba")]
        public void BigNumbersGetAnOrderSuffix(double value, bool willShowDouble, string expected)
        {
            // Suffixes go K, M, B, T, then two letters from 1e15: aa = 1e15, ab = 1e18, each
            // letter a further 1e3, so az = 1e90 and ba = 1e93. 123456 shows two decimals
            // ("123.46K") with willShowDouble and none without; 99999 has no suffix.
            Assert.Equal(expected, GameHelper.FormatBigNumeric(value, willShowDouble));
        }

        [Theory]
        [InlineData(999.9, 999d)]
        [InlineData(1600d, 2000d)]
        [InlineData(2345678d, 2e6)]
        [InlineData(3.7e9, 4e9)]
        [InlineData(5.2e12, 5e12)]
        [InlineData(2.6e18, 3e18)]
        public void PricesAreRoundedToTheirOrder(double value, double expected)
        {
            // Prices keep one significant digit: 1600 to 2000, 3.7e9 to 4e9, 5.2e12 to 5e12; 999.9
            // gives 999. The tolerance is relative to the expected value.
            Assert.Equal(expected, GameHelper.GetNumberAsFormatPrice(value), expected * 1e-12);
        }

        [Fact]
        public void TimesAreWrittenAsClocks()
        {
            // 3725.9 s is 1 h 2 min 5.9 s; the fraction is dropped, and false drops the seconds.
            Assert.Equal("01:02:05", GameHelper.GetTimeStringLikeTimer(3725.9, true, withAnimDivide: false));
            Assert.Equal("01:02", GameHelper.GetTimeStringLikeTimer(3725, false, withAnimDivide: false));
            Assert.Equal("00:00:00", GameHelper.GetTimeStringLikeTimer(-5, true, withAnimDivide: false));
            // Minutes are not folded into hours: 3725 s is 62:05. Negative times show zeros.
            Assert.Equal("62:05", GameHelper.GetTimeStringMinutesSeconds(3725, false));
            Assert.Equal("00:00", GameHelper.GetTimeStringMinutesSeconds(-5, false));
            // 93609 s is 26 h 0 min 9 s; hours go past 24.
            Assert.Equal("26:00:09", GameHelper.GetTimeStringLikeClock(93609, true));
            Assert.Equal("26:00", GameHelper.GetTimeStringLikeClock(93609, false));
            Assert.Equal("00:00", GameHelper.GetTimeStringLikeClock(-5, false));
            var left = new TimeLeft { Hours = 3, Minutes = 4, Seconds = 5 };
            Assert.Equal("03:04:05", GameHelper.GetTimeStringLikeClock(left, true));
            Assert.Equal("03:04", GameHelper.GetTimeStringLikeClock(left, false));
        }

        [Fact]
        public void PrefsGiveTheDefaultOnlyForAMissingKey()
        {
            // Nothing stored yet, so every getter gives its default.
            Assert.True(SaveController.GetBool("b", true));
            Assert.Equal(1.5f, SaveController.GetFloat("f", 1.5f));
            Assert.Equal(7, SaveController.GetInt("i", 7));
            Assert.Equal("d", SaveController.GetString("s", "d"));

            SaveController.SetBool("b", false);
            SaveController.SetFloat("f", 0.25f);
            // With no value given the stored int is 0, which GetInt returns below instead of the
            // default 7.
            SaveController.SetInt("i");
            // An empty string counts as stored: GetString returns it, not "d".
            SaveController.SetString("s", "");
            Assert.False(SaveController.GetBool("b", true));
            Assert.Equal(0.25f, SaveController.GetFloat("f", 1.5f));
            Assert.Equal(0, SaveController.GetInt("i", 7));
            Assert.Equal("", SaveController.GetString("s", "d"));

            // DeleteKey removes only "i"; "s" is still there.
            SaveController.DeleteKey("i");
            Assert.False(SaveController.HasKey("i"));
            Assert.Equal(7, SaveController.GetInt("i", 7));
            Assert.True(SaveController.HasKey("s"));

            SaveController.DeleteAll();
            Assert.False(SaveController.HasKey("b") || SaveController.HasKey("f") || SaveController.HasKey("s"));
        }

        [Fact]
        public void TheDataSaveKeepsTheTypeOfWhatWasSaved()
        {
            // Nothing saved under "Data" yet, so LoadPrefData gives null.
            Assert.Null(SaveController.LoadPrefData<GameUnitData>("Data"));
            Assert.True(SaveController.SavePrefData<GameUnitData>("Data", new ShuttleGameUnitData(3, 7)));

            // Loaded as the base type, the saved value comes back as ShuttleGameUnitData with its
            // id and uniq id.
            var loaded = Assert.IsType<ShuttleGameUnitData>(SaveController.LoadPrefData<GameUnitData>("Data"));
            Assert.Equal(3, loaded.Id);
            Assert.Equal(7u, loaded.GetUniqId);
            // GetSaveBytes is the UTF-8 bytes of the string stored under "Data".
            Assert.Equal(Encoding.UTF8.GetBytes(SaveController.GetString("Data", null)), SaveController.GetSaveBytes());

            SaveController.DeleteSaveGame();
            Assert.False(SaveController.HasSaveGame("Data"));
            Assert.Empty(SaveController.GetSaveBytes());
        }

        [Fact]
        public void ASaveOnDiskIsReadAsUtf16Json()
        {
            // With no file on disk, loading throws UnityException.
            Assert.Throws<UnityEngine.UnityException>(() => SaveController.LoadPrefDataFromDisk<CreatureCollectionItem>("Data", "1"));

            Directory.CreateDirectory(Path.Combine(folder, "Saves"));
            // The file is SavedData_{key}_{suffix}.xml under Saves in the prefs folder, and its
            // JSON is in UTF-16 (Encoding.Unicode).
            File.WriteAllBytes(Path.Combine(folder, "Saves", "SavedData_Data_1.xml"),
                Encoding.Unicode.GetBytes("{\"Id\":2,\"TimesPurchased\":5}"));

            var item = SaveController.LoadPrefDataFromDisk<CreatureCollectionItem>("Data", "1");
            Assert.Equal(2, item.Id);
            Assert.Equal(5, item.TimesPurchased);
        }

        [Fact]
        public void CoinsNeverGoBelowZero()
        {
            var resources = new PlayerResourcesDataWrapper(new PlayerResourcesData { Money = 50 });
            // Asking for 50.5 of 50 coins is refused and takes nothing.
            Assert.False(resources.RemoveMoney(50.5, TypeMoney.Coin));
            Assert.Equal(50, resources.Coins);
            Assert.True(resources.RemoveMoney(50, TypeMoney.Coin));
            Assert.Equal(0, resources.Coins);

            resources.AddMoney(30, TypeMoney.Coin);
            // hardRemove takes 80 of 30 and stops at 0 rather than refusing.
            Assert.True(resources.RemoveMoney(80, TypeMoney.Coin, hardRemove: true));
            Assert.Equal(0, resources.Coins);
        }

        [Fact]
        public void ANewShuttleIsAnnouncedOnce()
        {
            var collection = new CreatureCollectionWrapper(new List<CreatureCollectionItem>());
            var opened = new List<int>();
            collection.NewHeroOpenedEvent += opened.Add;

            collection.TryAddCreatureToCollection(4);
            // The second add of id 4 neither raises the event nor adds an item.
            collection.TryAddCreatureToCollection(4);

            Assert.Equal(new[] { 4 }, opened);
            Assert.Equal(1, collection.GetNumberOfCreaturesInCollection);
        }
    }
}
