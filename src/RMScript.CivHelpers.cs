/*
 * Builds lookup tables of units, the fortress, walls and misc techs for every civ once, in the
 * static constructor, then answers per-player queries by turning the player id into a civ row with
 * GetPlayerCiv. Every query goes from player to civ row to a shared static table, so a row number,
 * the eCivType value and the position in m_CivPrefixArray must always agree. Tech upgrades are
 * scheduled rather than applied at once. UtilsCH_UpgradeTech creates a timer trigger whose effects
 * set each qualifying tech active. The shared counter m_CurrentCHTriggerIndex gives each such
 * trigger its own name.
 */
using System.Collections.Generic;
using System.Linq;

public partial class RMScript : RandomMap
{
    #region Civ helpers

    /// <summary>
    /// The building each misc tech type is researched at, in MiscTechType order.
    /// </summary>
    private static readonly string[] m_MiscTechBuildings = new string[]
    {
        "Bld_GuardTower", "Bld_Wall", "Bld_Storehouse", "Bld_Armory", "Bld_TownCenter", "Bld_Barracks",
        "Bld_ArcheryRange", "Bld_Stable", "Bld_Dock", "Bld_SiegeWorks", "Bld_Temple"
    };

    /// <summary>
    /// Fills the civ tables once. A civ's row is its eCivType value, as in the m_TechData_ tables.
    /// Unit and building names are the civ prefix, the class and the name, such as No_Inf_Berserker.
    /// </summary>
    static RMScript()
    {
        // The position of each prefix is the civ's eCivType value, so reordering this array moves
        // every civ's names and table rows.
        m_CivPrefixArray = new string[] { "Gr", "Eg", "Ce", "Pe", "Ba", "No", "Ae", "Pg" };
        m_WALL_UNITS = new string[] { "Wall_Connector", "Wall_Short", "Wall_Medium", "Wall_Long", "Wall_Gate" };
        // All three tables are sized by the prefix count, so a civ value at or past that count (8
        // here) has no row, and indexing with it throws.
        int civCount = m_CivPrefixArray.Length;
        m_MILITARY_UNITS = new List<UnitTechInfo>[civCount];
        m_MILITARY_FACTORIES = new List<FactoryTechInfo>[civCount];
        m_MISC_TECH = new List<MiscTechInfo>[civCount];
        for (int civ = 0; civ < civCount; civ++)
        {
            // The trailing underscore joins prefix and class, so "No" becomes "No_" and then, for
            // example, "No_Inf_Axeman".
            string prefix = m_CivPrefixArray[civ] + "_";
            m_MILITARY_UNITS[civ] = UtilsCH_MilitaryUnits((eCivType)civ, prefix);
            // Each civ has exactly one factory, its fortress, available from age 3, and
            // UtilsCH_GetFortress returns this entry.
            m_MILITARY_FACTORIES[civ] = new List<FactoryTechInfo>
            {
                new FactoryTechInfo(prefix + "Bld_Fortress", 3, FactorySubType.FORT, FactorySubType.FORT)
            };
            // One tech a type and age, ages 1 to 4; ids are 10000 + civ * 100 + type * 10 + age.
            m_MISC_TECH[civ] = new List<MiscTechInfo>();
            // The type indexes m_MiscTechBuildings and is also cast to MiscTechType, so both
            // orders must match; the levels array in UtilsCH_UpgradeTech keeps the same order.
            for (int type = 0; type < m_MiscTechBuildings.Length; type++)
            {
                for (int age = 1; age <= 4; age++)
                {
                    // For example, civ 5, type 3 (Bld_Armory) and age 2 give id 10000 + 500 + 30 +
                    // 2 = 10532, researched at "No_Bld_Armory".
                    m_MISC_TECH[civ].Add(new MiscTechInfo(prefix + m_MiscTechBuildings[type], 10000 + civ * 100 + type * 10 + age, age, (MiscTechType)type, false));
                }
            }
        }
    }

    /// <summary>
    /// The units each civ's random pools draw from, oldest first within a factory type. Aegyptus
    /// trains as Egypt and Palace Greece as Greece, under their own prefixes.
    /// </summary>
    private static List<UnitTechInfo> UtilsCH_MilitaryUnits(eCivType civ, string p)
    {
        // Order inside each list matters: UtilsCH_GetMilitaryUnit takes the last match, so a later
        // unit of the same factory type replaces an earlier one once its age is reached.
        switch (civ)
        {
            case eCivType.Civ_Egyptian:
            case eCivType.Civ_Aegyptus:
                return new List<UnitTechInfo>
                {
                    UtilsCH_Unit(p + "Inf_Spearman", 1, FactorySubType.INF01, UnitClassType.Infantry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Arc_Archer", 1, FactorySubType.ARC01, UnitClassType.Archery, UnitAttackInfo.Ranged),
                    UtilsCH_Unit(p + "Cav_Charioteer", 1, FactorySubType.CAV01, UnitClassType.Cavalry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Cav_Camelry", 3, FactorySubType.CAV01, UnitClassType.Cavalry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Spc_ChariotArcher", 3, FactorySubType.SPC02, UnitClassType.Cavalry, UnitAttackInfo.Ranged),
                    UtilsCH_Unit(p + "Ftr_Guardian", 3, FactorySubType.FORT, UnitClassType.Infantry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Ftr_Champion", 4, FactorySubType.FORT, UnitClassType.Infantry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Sie_Ram", 3, FactorySubType.SIE01, UnitClassType.Siege, UnitAttackInfo.Melee)
                };
            case eCivType.Civ_Celtic:
                return new List<UnitTechInfo>
                {
                    UtilsCH_Unit(p + "Inf_Swordsman", 1, FactorySubType.INF01, UnitClassType.Infantry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Inf_Champion", 3, FactorySubType.INF01, UnitClassType.Infantry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Arc_Archer", 1, FactorySubType.ARC01, UnitClassType.Archery, UnitAttackInfo.Ranged),
                    UtilsCH_Unit(p + "Spc_Barbarian", 1, FactorySubType.SPC01, UnitClassType.Infantry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Cav_Scout", 2, FactorySubType.CAV01, UnitClassType.Cavalry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Cav_HeavyRider", 3, FactorySubType.CAV01, UnitClassType.Cavalry, UnitAttackInfo.Melee)
                };
            case eCivType.Civ_Persian:
                return new List<UnitTechInfo>
                {
                    UtilsCH_Unit(p + "Inf_Spearman", 1, FactorySubType.INF01, UnitClassType.Infantry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Inf_Guard", 3, FactorySubType.INF02, UnitClassType.Infantry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Arc_Archer", 1, FactorySubType.ARC01, UnitClassType.Archery, UnitAttackInfo.Ranged),
                    UtilsCH_Unit(p + "Cav_Horseman", 1, FactorySubType.CAV01, UnitClassType.Cavalry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Cav_Cataphract", 3, FactorySubType.CAV01, UnitClassType.Cavalry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Sie_Ram", 3, FactorySubType.SIE01, UnitClassType.Siege, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Sie_Catapult", 4, FactorySubType.SIE01, UnitClassType.Siege, UnitAttackInfo.Ranged)
                };
            case eCivType.Civ_Babylonian:
                return new List<UnitTechInfo>
                {
                    UtilsCH_Unit(p + "Inf_Slinger", 1, FactorySubType.INF01, UnitClassType.Infantry, UnitAttackInfo.Ranged),
                    UtilsCH_Unit(p + "Inf_Hoplite", 4, FactorySubType.INF01, UnitClassType.Infantry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Arc_Bowman", 1, FactorySubType.ARC01, UnitClassType.Archery, UnitAttackInfo.Ranged),
                    UtilsCH_Unit(p + "Cav_Chariot", 1, FactorySubType.CAV01, UnitClassType.Cavalry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Cav_Horseman", 4, FactorySubType.CAV01, UnitClassType.Cavalry, UnitAttackInfo.Melee)
                };
            case eCivType.Civ_Norse:
                return new List<UnitTechInfo>
                {
                    UtilsCH_Unit(p + "Inf_Axeman", 1, FactorySubType.INF01, UnitClassType.Infantry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Inf_Berserker", 4, FactorySubType.INF01, UnitClassType.Infantry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Arc_Bowman", 1, FactorySubType.ARC01, UnitClassType.Archery, UnitAttackInfo.Ranged),
                    UtilsCH_Unit(p + "Cav_Raider", 1, FactorySubType.CAV01, UnitClassType.Cavalry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Cav_Rider", 1, FactorySubType.CAV02, UnitClassType.Cavalry, UnitAttackInfo.Melee)
                };
            case eCivType.Civ_Greek:
            case eCivType.Civ_PalaceGreece:
            // The default branch also catches any value not named above, so an unlisted civ gets
            // the Greek roster under its own prefix.
            default:
                return new List<UnitTechInfo>
                {
                    UtilsCH_Unit(p + "Inf_Hoplite", 1, FactorySubType.INF01, UnitClassType.Infantry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Inf_Pikeman", 3, FactorySubType.INF01, UnitClassType.Infantry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Arc_Archer", 1, FactorySubType.ARC01, UnitClassType.Archery, UnitAttackInfo.Ranged),
                    UtilsCH_Unit(p + "Cav_Horseman", 1, FactorySubType.CAV01, UnitClassType.Cavalry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Cav_Lancer", 3, FactorySubType.CAV01, UnitClassType.Cavalry, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Sie_Ram", 3, FactorySubType.SIE01, UnitClassType.Siege, UnitAttackInfo.Melee),
                    UtilsCH_Unit(p + "Sie_Catapult", 4, FactorySubType.SIE01, UnitClassType.Siege, UnitAttackInfo.Ranged)
                };
        }
    }

    private static UnitTechInfo UtilsCH_Unit(string unitType, int minAge, FactorySubType subType, UnitClassType unitClass, UnitAttackInfo attack)
    {
        // Only the name, minimum age, factory type, class and attack vary between entries; every
        // unit gets the same -1, false and UnitRoleType.Basic.
        return new UnitTechInfo(unitType, -1, minAge, subType, false, unitClass, UnitRoleType.Basic, attack);
    }

    /// <summary>
    /// The newest unit of the factory type that the player's civ has at that age, or null when the
    /// civ has none.
    /// </summary>
    private string UtilsCH_GetMilitaryUnit(int playerId, FactorySubType factoryType, int age)
    {
        // Example: a Greek player at age 3 asking for INF01 matches Inf_Hoplite (age 1) and
        // Inf_Pikeman (age 3), and FindLast returns Gr_Inf_Pikeman; at age 2 only the hoplite
        // matches.
        return m_MILITARY_UNITS[GetPlayerCiv(playerId)].FindLast(u => u.SubType == factoryType && u.MinAge <= age).UnitType;
    }

    private bool UtilsCH_IsCivMatching(int playerId, int civ)
    {
        // civ is compared as an int, so callers pass an eCivType value cast to int.
        return GetPlayerCiv(playerId) == civ;
    }

    /// <summary>
    /// The civ's tech that starts the age, for ages 2 to 4 (m_TechData_Age has one column each).
    /// </summary>
    private int UtilsCH_GetAgeTechID(int playerId, int age)
    {
        // Subtracting 2 maps ages 2, 3 and 4 to columns 0, 1 and 2; for example, age 3 reads
        // column 1.
        return m_TechData_Age[GetPlayerCiv(playerId), age - 2];
    }

    private List<string> UtilsCH_GetMilitaryByAttackType(int playerId, UnitAttackInfo attack)
    {
        // Age is ignored here: every unit with that attack comes back, in roster order. For
        // example, Melee for the Celts gives all their units except Ce_Arc_Archer.
        return m_MILITARY_UNITS[GetPlayerCiv(playerId)].Where(u => u.Attack == attack).Select(u => u.UnitType).ToList();
    }

    private string UtilsCH_GetFortress(int playerId)
    {
        // The fortress is each civ's only FORT factory, so this returns the prefix plus
        // Bld_Fortress, for example Pe_Bld_Fortress.
        return m_MILITARY_FACTORIES[GetPlayerCiv(playerId)].Find(f => f.SubType == FactorySubType.FORT).FactoryType;
    }

    /// <summary>
    /// The guard tower is the building its tower techs are researched at.
    /// </summary>
    private string UtilsCH_GetGuardtower(int playerId)
    {
        // Every civ has four TechTOW entries that share one building, so the first match (age 1)
        // gives, for example, Gr_Bld_GuardTower.
        return m_MISC_TECH[GetPlayerCiv(playerId)].Find(t => t.TechType == MiscTechType.TechTOW).BuildingType;
    }

    private List<string> UtilsCH_GetListOfWalls(int playerId)
    {
        string prefix = m_CivPrefixArray[GetPlayerCiv(playerId)] + "_";
        // A new list is built on every call, with the civ's prefix on each wall piece in
        // m_WALL_UNITS order, so a caller can change it without altering the shared table.
        return m_WALL_UNITS.Select(w => prefix + w).ToList();
    }

    /// <summary>
    /// The civ's tech of that type for that age, or -1 when it has none.
    /// </summary>
    private int UtilsCH_GetMiscTechByTypeAndAge(int playerId, MiscTechType techType, int age)
    {
        foreach (MiscTechInfo tech in m_MISC_TECH[GetPlayerCiv(playerId)])
        {
            // Age is compared exactly, not as a maximum: each type has one tech for each age from
            // 1 to 4, so any other age returns -1.
            if (tech.TechType == techType && tech.MinAge == age)
            {
                return tech.TechID;
            }
        }
        return -1;
    }

    private void UtilsCH_UpgradeTech(int playerId, TechLevelSet levelSet, float atTime)
    {
        // Passes false, so this overload never activates age techs.
        UtilsCH_UpgradeTech(playerId, levelSet, atTime, false);
    }

    /// <summary>
    /// At atTime, makes active every misc tech of the player's civ up to the level the set gives its
    /// type; with bAgeTechs also the age techs up to PlayerAge.
    /// </summary>
    private void UtilsCH_UpgradeTech(int playerId, TechLevelSet levelSet, float atTime, bool bAgeTechs)
    {
        // In MiscTechType order.
        int[] levels = new int[]
        {
            levelSet.TOW_TechLevel, levelSet.WAL_TechLevel, levelSet.ECO_TechLevel, levelSet.ARM_TechLevel,
            levelSet.HAL_TechLevel, levelSet.INF_TechLevel, levelSet.ARC_TechLevel, levelSet.CAV_TechLevel,
            levelSet.NAV_TechLevel, levelSet.SIE_TechLevel, levelSet.SPC_TechLevel
        };

        // The counter gives each trigger a distinct name across calls, and the suffix carries the
        // player id; with index 0 and player 2 the name is UtilsCH_UpgradeTech_0_P2.
        CreateTrigger("UtilsCH_UpgradeTech_" + m_CurrentCHTriggerIndex + "_P" + playerId, true, true, false, 4, false, false);
        m_CurrentCHTriggerIndex++;
        // The effects below are added after CreateTrigger, so they belong to this trigger and take
        // effect only when its timer fires, not at call time.
        TriggerCondition_Timer(atTime);

        foreach (MiscTechInfo tech in m_MISC_TECH[GetPlayerCiv(playerId)])
        {
            // A level is the highest age of that type to grant: ARM_TechLevel 2 activates the
            // armory techs of ages 1 and 2, while a level of 0 activates none of that type.
            if (tech.MinAge <= levels[(int)tech.TechType])
            {
                TriggerEffect_SetTechStatus(playerId, tech.TechID, (int)TECH_STATUS.TECH_STATUS_ACTIVE);
            }
        }

        if (bAgeTechs)
        {
            // Starts at age 2 because the age table has no age-1 column. PlayerAge 3 activates the
            // age-2 and age-3 techs, and a PlayerAge of 1 or less activates none.
            for (int age = 2; age <= levelSet.PlayerAge; age++)
            {
                TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId, age), (int)TECH_STATUS.TECH_STATUS_ACTIVE);
            }
        }
    }

    #endregion
}
