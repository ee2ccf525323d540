using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>One player's phone: a save folder, and runs of the game (the example host, as the README starts it) on it.</summary>
    public sealed class Phone : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        public string BalanceLink;

        public Phone()
        {
            Directory.CreateDirectory(Folder);
        }

        private string PrefsFile => Path.Combine(Folder, "PlayerPrefs.json");

        /// <summary>A player who started once and passed the first tutorial scenarios, with the given save changes.</summary>
        public static Phone Player(int passedTutorials = 6, Action<JObject> edit = null)
        {
            var phone = new Phone();
            phone.Run();
            phone.EditSave(save =>
            {
                PassTutorials(save, passedTutorials);
                edit?.Invoke(save);
            });
            return phone;
        }

        /// <summary>Starts the game, types the commands and then "quit"; returns all it printed.</summary>
        public string Run(params string[] commands)
        {
            var info = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            info.ArgumentList.Add(typeof(Example.Program).Assembly.Location);
            info.ArgumentList.Add("--save");
            info.ArgumentList.Add(Folder);
            if (BalanceLink != null)
            {
                info.ArgumentList.Add("--balance");
                info.ArgumentList.Add(BalanceLink);
            }

            using var process = Process.Start(info);
            var error = process.StandardError.ReadToEndAsync();
            foreach (var command in commands)
                process.StandardInput.WriteLine(command);
            process.StandardInput.WriteLine("quit");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(120_000), output);
            Assert.True(process.ExitCode == 0, output + error.Result);
            Assert.DoesNotContain("Exception", output);
            return output;
        }

        /// <summary>Runs the game and returns the screen it printed last (the commands should end with "state").</summary>
        public Screen Play(params string[] commands) => new Screen(Run(commands));

        /// <summary>The game's save, as SaveController keeps it under "Data".</summary>
        public JObject Save
        {
            get
            {
                var prefs = JObject.Parse(File.ReadAllText(PrefsFile));
                return JObject.Parse(((string)prefs["Data"]).Substring(1));
            }
        }

        public void EditSave(Action<JObject> edit)
        {
            var save = Save;
            edit(save);
            var prefs = JObject.Parse(File.ReadAllText(PrefsFile));
            prefs["Data"] = "s" + save.ToString(Formatting.None);
            File.WriteAllText(PrefsFile, prefs.ToString());
        }

        /// <summary>The items of a saved array or list (TypeNameHandling.All wraps them in $values).</summary>
        public static JArray Items(JToken token) => (JArray)(token["$values"] ?? token);

        /// <summary>Marks every tutorial scenario passed.</summary>
        public static void PassTutorials(JObject save, int count = 6) =>
            save["Progress"]["PassedTutorialScenarios"]["$values"] = new JArray(Enumerable.Range(1, count));

        /// <summary>Puts a new shuttle of the given id, with the load of RemoteValues' ShuttleLoadRate, into the tavern place.</summary>
        public static void PutShuttle(JObject save, int place, int id, int uniqId)
        {
            var tavernPlace = Items(save["Resources"]["TavernPlaces"])[place];
            tavernPlace["State"] = 2;
            tavernPlace["UnitData"] = JObject.FromObject(new Dictionary<string, object>
            {
                ["$type"] = "CoreScripts.PlayerData.SaveModels.GameItems.ShuttleGameUnitData, Game",
                ["Id"] = id, ["UniqId"] = uniqId, ["BusyState"] = 0, ["MaxMailsValue"] = Math.Pow(2.65, id)
            });
        }

        /// <summary>Opens the shuttles 0..count-1 in the collection.</summary>
        public static void Collect(JObject save, int count)
        {
            var collection = Items(save["Progress"]["CreatureCollectionList"]);
            for (int id = collection.Count; id < count; id++)
                collection.Add(JObject.FromObject(new Dictionary<string, object>
                {
                    ["$type"] = "CoreScripts.PlayerData.SaveModels.PlayerDatas.CreatureCollectionItem, Game", ["Id"] = id
                }));
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>The last screen that the game printed on "state".</summary>
    public class Screen
    {
        private readonly List<string> lines;

        public Screen(string output) : this(output, output.LastIndexOf("--- screen ---", StringComparison.Ordinal))
        {
        }

        private Screen(string output, int start)
        {
            Output = output;
            Assert.True(start >= 0, output);
            int end = output.IndexOf("--- end ---", start, StringComparison.Ordinal);
            lines = output.Substring(start, end - start).Split('\n').ToList();
        }

        /// <summary>Every screen printed, in order.</summary>
        public static Screen[] All(string output)
        {
            var screens = new List<Screen>();
            for (int start = output.IndexOf("--- screen ---", StringComparison.Ordinal); start >= 0;
                 start = output.IndexOf("--- screen ---", start + 1, StringComparison.Ordinal))
                screens.Add(new Screen(output, start));
            return screens.ToArray();
        }

        public string Output { get; }

        /// <summary>The text shown by the object whose path ends so.</summary>
        public string Text(string pathEnd) =>
            lines.Where(x => x.Split(": ")[0].EndsWith(pathEnd)).Select(x => x.Substring(x.IndexOf(": ") + 2)).FirstOrDefault();

        public bool Shows(string pathEnd) => Text(pathEnd) != null;

        private string[] Line(string name) =>
            lines.First(x => x.StartsWith(name)).Substring(name.Length).TrimStart(':').Split(' ', StringSplitOptions.RemoveEmptyEntries);

        public string[] Cells => Line("cells").Where(x => x != "|").ToArray();

        public string[] Space => Line("space");

        public string[] Popups => Line("popups").Skip(1).ToArray();

        /// <summary>BasePopup's count of open popups.</summary>
        public int PopupCount => int.Parse(Line("popups")[0].Trim('(', ')', ':'));

        public string[] Planets => Line("planets");

        public string Button(string name) => Line("buttons").First(x => x.StartsWith(name));

        /// <summary>The active scenario, then "hand" and "triangle->N" where they are shown.</summary>
        public string Tutorial => string.Join(' ', Line("tutorial"));

        public double Coins => double.Parse(Text("Coins/CoinsValue"));
    }
}
