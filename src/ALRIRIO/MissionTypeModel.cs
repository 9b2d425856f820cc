/*
 * Defines the mission kinds as integer codes from 1 through 19 with no gaps or repeats, so a
 * mission's type can be stored, compared and switched on as a plain int.
 */
using UnityEngine;

namespace ALRIRIO
{
    class MissionTypeModel
    {
        /// <summary>
        /// Numbering starts at 1, so 0 matches no kind here; giving two kinds the same value would
        /// make them indistinguishable wherever the code is compared.
        /// </summary>
        public const int CollectProduct = 1;
        public const int UpgradeProducer = 2;
        public const int CollectGold = 3;
        public const int BuildHuts = 4;
        public const int BuildHarbors = 5;
        public const int BuildFishers = 6;
        public const int BuildWatchtowers = 7;
        public const int BuildForests = 8;
        public const int BuildLumbermills = 9;
        public const int CollectWood = 10;
        public const int UpgradeHarbor = 11;
        public const int UpgradeWatchtower = 12;
        public const int UpgradeHut = 13;
        public const int UpgradeFishingSpot = 14;
        public const int UpgradeLumbermill = 15;
        public const int UpgradeForest = 16;
        public const int BuildEscapeShip = 17;
        public const int BuildQuarries = 18;
        public const int BuildStoneRefineries = 19;
    }
}
