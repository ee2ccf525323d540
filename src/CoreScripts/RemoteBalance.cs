/*
 * Downloads a CSV table over HTTP, splits it into a grid of cells, and fills a new RemoteValues
 * object from fixed row and column positions. FetchCurrentRemoteBalance blocks the calling thread
 * while it polls the request. It then passes the raw text to ParseCSV and the resulting grid to
 * ParseValues, which replaces the shared values field. Until a fetch succeeds, the Values property
 * lazily returns a default-constructed RemoteValues, so callers get a non-null object.
 */
using System.Globalization;
using System.Threading;
using UnityEngine;

namespace CoreScripts
{
    public static class RemoteBalance
    {
        public static string csvLink = "https://docs.google.com/spreadsheets/d/e/YOUR_PUBLISHED_SHEET_ID/pub?gid=YOUR_SHEET_GID&single=true&output=csv";
        /// <summary>
        /// Holds the last downloaded text; it is overwritten only when the request finishes with no
        /// error.
        /// </summary>
        private static string csvRaw = string.Empty;

        private static RemoteValues values;
        /// <summary>
        /// A reference read before a successful fetch keeps pointing at the old default object,
        /// because ParseValues assigns a new instance rather than updating this one.
        /// </summary>
        public static RemoteValues Values
        {
            get
            {
                if (values == null)
                {
                    values = new RemoteValues();
                }
                return values;
            }
        }

        public static void FetchCurrentRemoteBalance()
        {
            WWW www = new WWW(csvLink);

            // Polls at most 1000 times with a 10 ms sleep, so the sleeping totals about 10
            // seconds. The loop exits early once the request is done or reports an error.
            int waitingFrames = 0;
            const int maxWaitingFrames = 1000;
            const int frameMilliseconds = 10;
            while (!www.isDone && string.IsNullOrEmpty(www.error) && waitingFrames < maxWaitingFrames)
            {
                Thread.Sleep(frameMilliseconds);
                waitingFrames++;
            }

            // Only the loop reaching its cap takes this branch; an early exit for completion or
            // error leaves waitingFrames below 1000.
            if (!(waitingFrames < maxWaitingFrames))
            {
                Debug.LogError("Timeout on fetching current balance");
                return;
            }

            // An empty error text means the request completed, so its body is parsed; otherwise
            // nothing is parsed and values stays as it was.
            if (string.IsNullOrEmpty(www.error))
            {
                csvRaw = www.text;
                var array = ParseCSV(csvRaw);
                ParseValues(array);
            }
            else
            {
                Debug.LogError($"Empty response from url {csvLink}");
                return;
            }
        }

        /// <summary>
        /// Splits rows on '\n' and cells on ',', so with Windows line endings the last cell of each
        /// row keeps a '\r' that ParseValue strips later; for example "a,b\r\nc" gives
        /// [["a","b\r"],["c"]].
        /// </summary>
        private static string[][] ParseCSV(string csv)
        {
            var lines = csv.Split('\n');
            string[][] output = new string[lines.Length][];

            for (int i = 0; i < lines.Length; i++)
            {
                string[] row = lines[i].Split(',');
                output[i] = row;
            }
            return output;
        }

        private static void ParseValues(string[][] valueTable)
        {
            values = new RemoteValues();

            // Sheet columns 1 to 3 hold per-planet values, one PlanetValues per column; for
            // example cellIndex 2 reads column 3. Rows 3 and 7 are not read.
            values.PlanetBalance = new RemoteValues.PlanetValues[3];

            for (int cellIndex = 0; cellIndex < 3; cellIndex++)
            {
                const int valueCellIndex = 1;
                values.PlanetBalance[cellIndex] = new RemoteValues.PlanetValues();

                values.PlanetBalance[cellIndex].MailLimit        = ParseValue(valueTable[1][valueCellIndex + cellIndex]);
                values.PlanetBalance[cellIndex].MailRate         = ParseValue(valueTable[2][valueCellIndex + cellIndex]);
                values.PlanetBalance[cellIndex].MailUpgradeBase  = ParseValue(valueTable[4][valueCellIndex + cellIndex]);
                values.PlanetBalance[cellIndex].MailUpgradeRate  = ParseValue(valueTable[5][valueCellIndex + cellIndex]);
                values.PlanetBalance[cellIndex].MailUpgradeValue = ParseValue(valueTable[6][valueCellIndex + cellIndex]);

                values.PlanetBalance[cellIndex].ShuttleUpgradeBase = ParseValue(valueTable[8][valueCellIndex + cellIndex]);
                values.PlanetBalance[cellIndex].ShuttleUpgradeRate = ParseValue(valueTable[9][valueCellIndex + cellIndex]);
                values.PlanetBalance[cellIndex].ShuttleUpgradeValue = ParseValue(valueTable[10][valueCellIndex + cellIndex]);
            }

            // Global values come from column 1 of fixed rows. A sheet with fewer rows or columns
            // makes the indexing throw IndexOutOfRangeException, which propagates out of
            // FetchCurrentRemoteBalance.
            values.MailPrice                = ParseValue(valueTable[12][1]);
            values.ShuttleLoadBase          = ParseValue(valueTable[15][1]);
            values.ShuttleLoadRate          = ParseValue(valueTable[16][1]);
            values.ShuttlePriceBase         = ParseValue(valueTable[19][1]);
            values.ShuttlePriceRate         = ParseValue(valueTable[20][1]);
            values.ShuttleRepeatPriceRate   = ParseValue(valueTable[21][1]);
            values.StartingMoney            = ParseValue(valueTable[23][1]);

            values.AutoPilotBase            = ParseValue(valueTable[26][1]);
            values.AutoPilotRate            = ParseValue(valueTable[27][1]);
            values.ShuttleSpeedBase         = ParseValue(valueTable[30][1]);
            values.ShuttleSpeedRate         = ParseValue(valueTable[31][1]);
            // The cast truncates toward zero, so a cell of "2.9" gives 2.
            values.ShuttleShopLag           = (int)ParseValue(valueTable[34][1]);
            values.LevelAmountBase          = ParseValue(valueTable[37][1]);
            values.LevelAmountRate          = ParseValue(valueTable[38][1]);
        }

        /// <summary>
        /// Removes every space and any trailing carriage returns, then parses with the invariant
        /// culture so '.' is the decimal separator on any device locale; for example " 1 250.5\r"
        /// becomes 1250.5. An empty or non-numeric cell throws FormatException.
        /// </summary>
        private static double ParseValue(string value)
        {
            value = value.Replace(" ", string.Empty).TrimEnd('\r');
            return double.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
