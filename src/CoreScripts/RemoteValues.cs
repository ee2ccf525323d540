/*
 * Holds default balance numbers as public mutable fields: a three-entry table of per-planet values
 * and a set of single values, mostly grouped in base and rate pairs. The class has no logic of its
 * own, and every field can be replaced at runtime because all of them are public and writable.
 */
namespace CoreScripts
{
    public class RemoteValues
    {
        #region Таблица (Планеты)

        /// <summary>
        /// Marked serializable so that serializers honouring System.Serializable can handle
        /// instances.
        /// </summary>
        [System.Serializable]
        public class PlanetValues
        {
            public double MailLimit;
            public double MailRate;
            public double MailUpgradeBase;
            public double MailUpgradeRate;
            public double MailUpgradeValue;
            public double ShuttleUpgradeBase;
            public double ShuttleUpgradeRate;
            public double ShuttleUpgradeValue;
        }

        /// <summary>
        /// MailLimit, MailRate and both upgrade bases grow from the first entry to the last.
        /// MailUpgradeRate, ShuttleUpgradeRate and ShuttleUpgradeValue are equal in all three, and
        /// MailUpgradeValue differs only in the last.
        /// </summary>
        public PlanetValues[] PlanetBalance = new PlanetValues[3]
        {
            new PlanetValues()
            {
                MailLimit = 9600d,
                MailRate = 16d,
                MailUpgradeBase = 3000,
                MailUpgradeRate = 1.35,
                MailUpgradeValue = 1.33,
                ShuttleUpgradeBase = 2000,
                ShuttleUpgradeRate = 1.175,
                ShuttleUpgradeValue = 1.15
            },
            new PlanetValues()
            {
                MailLimit = 360000d,
                MailRate = 100d,
                MailUpgradeBase = 15000,
                MailUpgradeRate = 1.35,
                MailUpgradeValue = 1.33,
                ShuttleUpgradeBase = 50000,
                ShuttleUpgradeRate = 1.175,
                ShuttleUpgradeValue = 1.15
            },
            new PlanetValues()
            {
                MailLimit = 25000000d,
                MailRate = 10000d,
                MailUpgradeBase = 150000,
                MailUpgradeRate = 1.35,
                MailUpgradeValue = 1.35,
                ShuttleUpgradeBase = 300000,
                ShuttleUpgradeRate = 1.175,
                ShuttleUpgradeValue = 1.15
            }
        };

        #endregion

        public double MailPrice = 5d;

        public double ShuttleLoadBase = 1;
        public double ShuttleLoadRate = 2.65;

        public double ShuttlePriceBase = 30;
        public double ShuttlePriceRate = 4;
        public double ShuttleRepeatPriceRate = 1.175;

        public double StartingMoney = 40;

        public double AutoPilotBase = 5000;
        public double AutoPilotRate = 4;

        public double ShuttleSpeedBase = 150;
        public double ShuttleSpeedRate = 0.8;

        /// <summary>
        /// The only integer field in the class; every other value is a double.
        /// </summary>
        public int ShuttleShopLag = 3;

        public double LevelAmountBase = 50;
        public double LevelAmountRate = 3;
    }
}
