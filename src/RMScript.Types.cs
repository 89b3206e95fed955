/*
 * Declares the nested data types of the random-map script: structs for unit, factory,
 * miscellaneous and milestone tech records, terrain and animal choices, per-category tech levels
 * and unit counts, plus enums that classify them. Only two members hold logic:
 * AnimalCollective.GetRandomAnimalData, which keeps drawing entries until one is not excluded for
 * a region, and the tier-selecting UnitDataSet constructor. The other constructors copy their
 * arguments straight into fields. Vector<T> is a class, so unlike the structs it is shared by
 * reference when assigned or passed.
 */
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    /// <summary>
    /// Pairs two string-keyed dictionaries; the constructor stores the given dictionary references,
    /// so changes made through the caller's dictionaries are visible here too.
    /// </summary>
    private struct ExternalObjectSet
    {
        public Dictionary<string, ObjectDef> ObjectList;
        public Dictionary<string, Grouping> GroupingList;

        public ExternalObjectSet(Dictionary<string, ObjectDef> ObjectDefIDList, Dictionary<string, Grouping> GroupingIDList)
        {
            ObjectList = ObjectDefIDList;
            GroupingList = GroupingIDList;
        }
    }

    /// <summary>
    /// None of the four lists is created here, so a list must be assigned before it is passed to
    /// GetRandomAnimalData, which reads its Count.
    /// </summary>
    public struct AnimalCollective
    {
        public List<AnimalData> Predators;
        public List<AnimalData> Dangerous;
        public List<AnimalData> Herdables;
        public List<AnimalData> Huntables;

        /// <summary>
        /// Draws indexes between 0 and Count - 1 through RandomMap.RandInt and returns the first
        /// entry that is not excluded for regionName. For example, with three entries where only
        /// the second excludes "Egypt", drawing index 1 is discarded and another draw follows. At
        /// least one entry must allow the region, otherwise the loop never ends.
        /// </summary>
        public AnimalData GetRandomAnimalData(List<AnimalData> dataList, string regionName)
        {
            bool found = false;
            AnimalData animalData = default(AnimalData);
            do
            {
                int index = RandomMap.RandInt(0, dataList.Count - 1);
                animalData = dataList[index];
                // A null ExcludeList means the animal is allowed in every region; Contains
                // compares strings exactly, so the region name must match case and spelling.
                if (animalData.ExcludeList == null || !animalData.ExcludeList.Contains(regionName))
                {
                    found = true;
                }
            } while (!found);
            return animalData;
        }

        /// <summary>
        /// SuggestedNumber and Protounit are only carried; the picker above reads ExcludeList
        /// alone.
        /// </summary>
        public struct AnimalData
        {
            public string Protounit;
            public int SuggestedNumber;
            public List<string> ExcludeList;
        }
    }

    /// <summary>
    /// Holds the player's age plus one level per tech category; the category prefixes match the
    /// MiscTechType members. A struct created without the constructor has every field at 0.
    /// </summary>
    public struct TechLevelSet
    {
        public int PlayerAge;
        public int TOW_TechLevel;
        public int WAL_TechLevel;
        public int ECO_TechLevel;
        public int ARM_TechLevel;
        public int HAL_TechLevel;
        public int INF_TechLevel;
        public int ARC_TechLevel;
        public int CAV_TechLevel;
        public int NAV_TechLevel;
        public int SIE_TechLevel;
        public int SPC_TechLevel;

        /// <summary>
        /// Sets all twelve fields, PlayerAge included, to the same value; new TechLevelSet(2) gives
        /// age 2 and level 2 in every category.
        /// </summary>
        public TechLevelSet(int defaultLevel)
        {
            PlayerAge = defaultLevel;
            TOW_TechLevel = defaultLevel;
            WAL_TechLevel = defaultLevel;
            ECO_TechLevel = defaultLevel;
            ARM_TechLevel = defaultLevel;
            HAL_TechLevel = defaultLevel;
            INF_TechLevel = defaultLevel;
            ARC_TechLevel = defaultLevel;
            CAV_TechLevel = defaultLevel;
            NAV_TechLevel = defaultLevel;
            SIE_TechLevel = defaultLevel;
            SPC_TechLevel = defaultLevel;
        }
    }

    /// <summary>
    /// Describes one trainable unit: its minimum age, the FactorySubType it belongs to, class, role
    /// and attack kind.
    /// </summary>
    public struct UnitTechInfo
    {
        public string UnitType;
        public int ChampionTech;
        public int MinAge;
        public FactorySubType SubType;
        public bool IsAdvisor;
        public UnitClassType UnitClass;
        public UnitRoleType UnitRole;
        public UnitAttackInfo Attack;

        /// <summary>
        /// Copies the eight arguments into the fields in the order given.
        /// </summary>
        public UnitTechInfo(string strUnitType, int nChampionTech, int nMinAge, FactorySubType nSubType, bool bIsAdvisor, UnitClassType nClass, UnitRoleType nRole, UnitAttackInfo nUnitAttackInfo)
        {
            UnitType = strUnitType;
            ChampionTech = nChampionTech;
            MinAge = nMinAge;
            SubType = nSubType;
            IsAdvisor = bIsAdvisor;
            UnitClass = nClass;
            UnitRole = nRole;
            Attack = nUnitAttackInfo;
        }
    }

    /// <summary>
    /// Uses FactorySubType twice: SubType classifies the building itself and UnitProductionType the
    /// units it produces.
    /// </summary>
    public struct FactoryTechInfo
    {
        public string FactoryType;
        public int MinAge;
        public FactorySubType SubType;
        public FactorySubType UnitProductionType;

        public FactoryTechInfo(string strFactoryType, int nMinAge, FactorySubType nSubType, FactorySubType nUnitProductionType)
        {
            FactoryType = strFactoryType;
            MinAge = nMinAge;
            SubType = nSubType;
            UnitProductionType = nUnitProductionType;
        }
    }

    /// <summary>
    /// Describes a tech researched at a building, with the category it raises and whether it is
    /// granted without research.
    /// </summary>
    public struct MiscTechInfo
    {
        public string BuildingType;
        public int TechID;
        public int MinAge;
        public MiscTechType TechType;
        public bool IsAutoGranted;

        public MiscTechInfo(string strBuildingType, int nTechID, int nMinAge, MiscTechType nTechType, bool bIsAutoGranted)
        {
            BuildingType = strBuildingType;
            TechID = nTechID;
            MinAge = nMinAge;
            TechType = nTechType;
            IsAutoGranted = bIsAutoGranted;
        }
    }

    public struct MilestoneTechInfo
    {
        public string MilestoneTech;
        public int TechID;

        public MilestoneTechInfo(string strMilestoneTech, int nTechID)
        {
            MilestoneTech = strMilestoneTech;
            TechID = nTechID;
        }
    }

    /// <summary>
    /// Holds a horizontal position as X and Z only, with no Y component.
    /// </summary>
    public class Vector<T>
    {
        public T X { get; set; }
        public T Z { get; set; }

        /// <summary>
        /// Leaves X and Z at default(T), for example 0 for int or null for a reference type.
        /// </summary>
        public Vector()
        {
        }

        public Vector(T newX, T newZ)
        {
            X = newX;
            Z = newZ;
        }
    }

    /// <summary>
    /// MaintainCount is -1 when not given, as in the two-argument and tier constructors.
    /// </summary>
    public struct UnitDataSet
    {
        public string UnitType;
        public int UnitCount;
        public int MaintainCount;

        public UnitDataSet(string strUnitType, int nUnitCount)
        {
            UnitType = strUnitType;
            UnitCount = nUnitCount;
            MaintainCount = -1;
        }

        public UnitDataSet(string strUnitType, int nUnitCount, int nMaintainCount)
        {
            UnitType = strUnitType;
            UnitCount = nUnitCount;
            MaintainCount = nMaintainCount;
        }

        /// <summary>
        /// Chooses one of five counts by tier; a tier outside 1 to 5 leaves UnitCount at 1. With
        /// counts 2, 4, 6, 8, 10, tier 3 gives 6 and tier 0 gives 1.
        /// </summary>
        public UnitDataSet(string strUnitType, int nUnitCountT1, int nUnitCountT2, int nUnitCountT3, int nUnitCountT4, int nUnitCountT5, int nTier)
        {
            UnitType = strUnitType;
            UnitCount = 1;
            MaintainCount = -1;
            switch (nTier)
            {
                case 1:
                    UnitCount = nUnitCountT1;
                    break;
                case 2:
                    UnitCount = nUnitCountT2;
                    break;
                case 3:
                    UnitCount = nUnitCountT3;
                    break;
                case 4:
                    UnitCount = nUnitCountT4;
                    break;
                case 5:
                    UnitCount = nUnitCountT5;
                    break;
            }
        }
    }

    /// <summary>
    /// Values start at 1, so default(EnumGameOfUnit), which is 0, matches no named member.
    /// </summary>
    public enum EnumGameOfUnit
    {
        Early = 1,
        Mid = 2,
        Late = 3,
    }

    /// <summary>
    /// Members take implicit values from 0 in declaration order, so inserting one changes the value
    /// of every member after it.
    /// </summary>
    public enum FactorySubType
    {
        INF01,
        INF02,
        ARC01,
        ARC02,
        CAV01,
        CAV02,
        NAV01,
        SIE01,
        SPC01,
        SPC02,
        SPC03,
        OFC01,
        FORT,
        PALI,
    }

    /// <summary>
    /// Lists one member per category of TechLevelSet, without PlayerAge, in the same order as its
    /// fields.
    /// </summary>
    public enum MiscTechType
    {
        TechTOW,
        TechWAL,
        TechECO,
        TechARM,
        TechHAL,
        TechINF,
        TechARC,
        TechCAV,
        TechNAV,
        TechSIE,
        TechSPC,
    }

    /// <summary>
    /// Values are implicit and counted from 0 in declaration order; adding a member anywhere but
    /// the end shifts the numbers of all later members.
    /// </summary>
    public enum ModifyProtoUnitFields
    {
        Hitpoints,
        Speed,
        LOS,
        TrainPoints,
        BuildPoints,
        MaxContained,
        PopulationCount,
        PopCapAddition,
        Lifespan,
        RechargeTime,
        BuildLimit,
        Range,
        MinimumRange,
        HealingRate,
        HealingRange,
        CostGold,
        CostWood,
        CostFood,
        CostStone,
        CostHomeCityResources,
        CostXP,
        CostShips,
        CarryCapacityGold,
        CarryCapacityWood,
        CarryCapacityFood,
        CarryCapacityStone,
        CarryCapacityHomeCityResources,
        CarryCapacityXP,
        CarryCapacityShips,
        ArmorHack,
        ArmorPierce,
        ArmorCrush,
        HandAttackHack,
        HandAttackPierce,
        HandAttackCrush,
        RangedAttackHack,
        RangedAttackPierce,
        RangedAttackCrush,
        HandBonusVsHero,
        HandBonusVsAbstractCavalry,
        HandBonusVsAbstractInfantry,
        HandBonusVsAbstractArcher,
        HandBonusVsAbstractSiege,
        HandBonusVsTower,
        HandBonusVsShip,
        HandBonusVsBuilding,
        HandBonusVsAbstractVillager,
        HandBonusVsHuntable,
        RangedBonusVsHero,
        RangedBonusVsAbstractCavalry,
        RangedBonusVsAbstractInfantry,
        RangedBonusVsAbstractArcher,
        RangedBonusVsAbstractSiege,
        RangedBonusVsTower,
        RangedBonusVsShip,
        RangedBonusVsBuilding,
        RangedBonusVsAbstractVillager,
        RangedBonusVsHuntable,
        HitPercent,
        HitPercentDamageMultiplier,
        HitPercentType,
        BuildingWorkRate,
        ResearchPoints,
        BuildBounty,
        PopulationCapBonus,
        PopulationCapExtra,
        RevealLOS,
        WorkRateSpecific,
        XPRate,
    }

    /// <summary>
    /// Ties a factory type to an age window given by MinAge and MaxAge; there is no constructor, so
    /// unset fields stay 0.
    /// </summary>
    public struct RandomInfo
    {
        public FactorySubType ThisFactory;
        public int MinAge;
        public int MaxAge;
    }

    private struct RangeData
    {
        public int RangeFrom;
        public int RangeTo;
    }

    /// <summary>
    /// Names every terrain, tree, water and animal type as a string, with suggested counts for the
    /// four animal groups; LightingSets stays null until a list is assigned.
    /// </summary>
    public struct TerrainData
    {
        public string BaseMix;
        public string ForestMix;
        public string ForestType;
        public string WaterType;
        public string CliffType;
        public string Standard01TreeType;
        public string Standard02TreeType;
        public string Standard2x2TreeType;
        public string Alt2x2TreeType;
        public string StragglerTreeType;
        public string GrassBladesType;
        public string ForestTerrainTexture;
        public string FishType;
        public string PredatorType;
        public string DangerousType;
        public string HerdableType;
        public string HuntableType;
        public int SuggestedPredatorNum;
        public int SuggestedDangerousNum;
        public int SuggestedHerdableNum;
        public int SuggestedHuntableNum;
        public string BirdType;
        public List<string> LightingSets;
        public bool AllowedInPvP;
        public TerrainPickerRegionType RegionType;
        public bool PlaceHerdablesInSkirmish;
    }

    public enum TerrainPickerRegionType
    {
        Greek,
        Egypt,
        Celt,
    }

    /// <summary>
    /// Both is a separate member, not a combination of Melee and Ranged; the values are not bit
    /// flags.
    /// </summary>
    public enum UnitAttackInfo
    {
        None,
        Melee,
        Ranged,
        Both,
    }

    public enum UnitClassType
    {
        Infantry,
        Archery,
        Cavalry,
        Siege,
        Priest,
        Ship,
    }

    /// <summary>
    /// Any comes last, after every concrete role.
    /// </summary>
    public enum UnitRoleType
    {
        Basic,
        AntiInfantry,
        AntiArchery,
        AntiCavalry,
        Ranged,
        Heavy,
        Ram,
        RangedSiege,
        Trebuchet,
        HealOnly,
        Unique,
        Convert,
        AntiShip,
        AdvisorUnit,
        Any,
    }

    /// <summary>
    /// eNumTimesOfDay comes last, so its value 5 equals the number of entries before it,
    /// eTimeOfDayRandom included.
    /// </summary>
    public enum timeOfDay
    {
        eTimeOfDayMorning,
        eTimeOfDayNoon,
        eTimeOfDayAfternoon,
        eTimeOfDayEvening,
        eTimeOfDayRandom,
        eNumTimesOfDay,
    }
}
