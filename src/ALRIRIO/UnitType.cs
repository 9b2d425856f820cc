/*
 * String constants naming the unit kinds, visible only inside this assembly. Each value equals its
 * own field name. Because they are const, they can be used as case labels in switch statements.
 */
namespace ALRIRIO
{
    internal class UnitType
    {
        public const string Harbor = "Harbor";
        public const string FishingSpot = "FishingSpot";
        public const string Forest = "Forest";
        public const string Lumbermill = "Lumbermill";
        public const string Quarry = "Quarry";
        public const string StoneRefinery = "StoneRefinery";
        public const string EscapeShip = "EscapeShip";
        public const string Hut = "Hut";
        public const string Mine = "Mine";
        public const string Foundry = "Foundry";
        public const string Watchtower = "Watchtower";
        public const string Collector = "Collector";
        public const string Survivor = "Survivor";
    }
}
