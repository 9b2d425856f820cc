namespace ALRIRIO
{
    public enum Resource { Coin, Gem, Wood, Stone, Metal }

    /// <summary>
    /// Values follow MissionTypeModel's ids where a name matches; the survivor missions come after them.
    /// </summary>
    public enum MissionType
    {
        CollectGold = 3,
        BuildHarbors = 5,
        BuildFishers = 6,
        BuildWatchtowers = 7,
        BuildForests = 8,
        BuildLumbermills = 9,
        CollectWood = 10,
        UpgradeHarbor = 11,
        UpgradeWatchtower = 12,
        UpgradeFishingSpot = 14,
        BuildEscapeShip = 17,
        UpgradeSurvivor = 20,
        AssignSurvivor = 21,
    }

    public enum MissionRewardType { Coins, Gems, CoinsWood, ChestIffy, ChestJenny, ChestIffyGoldGems }

    /// <summary>In order of rarity: the int of a type scales the taps and the pay of a catch.</summary>
    public enum FishType { Common, Uncommon, Rare, Epic, Legendary }

    public enum CharacterState { Confused, Arguing, Idle }

    public enum SuperPowerType { TapBoost }

    public enum IAPBundleContentType { Coins, Gems }

    public enum AchievementProgressType { CollectCoins }

    public enum Rarity { }

    public enum CharacterBoost { }

    public enum XPromoPlacement { }

    public enum XPromoType { }

    public enum WorldLayout { }
}
