/*
 * Sets up one player's level-five attack as three calls to BattleOfThySpawnAttack, one each for
 * early, mid and late units. All three calls share the same spawn location, flag location and
 * GetWaveVariable(flagId, 5) result. The file also declares the partial class's lookup
 * dictionaries, tech id tables, tier tuning values and index counters. The spawn method reads none
 * of these fields, so the two halves share no state here.
 */
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    /// <summary>
    /// Unit counts depend only on isCoop: RandInt(3, 5) when playing alone and RandInt(5, 7) in
    /// co-op. A count is drawn for every group separately, so groups in one wave can differ in
    /// size.
    /// </summary>
    private void Level5Spawns(int playerId, string spawnLocation, string flagLocation, int flagId, bool isCoop)
    {
        // Early wave: three groups, each given its own GetRandomUnit pick and the shortest timing
        // value, 15.0f.
        BattleOfThySpawnAttack(playerId,
            new List<UnitDataSet>()
            {
                new UnitDataSet(
                    GetRandomUnit(playerId, EnumGameOfUnit.Early),
                    !isCoop ? RandInt(3, 5) : RandInt(5, 7)
                ),
                new UnitDataSet(
                    GetRandomUnit(playerId, EnumGameOfUnit.Early),
                    !isCoop ? RandInt(3, 5) : RandInt(5, 7)
                ),
                new UnitDataSet(
                    GetRandomUnit(playerId, EnumGameOfUnit.Early),
                    !isCoop ? RandInt(3, 5) : RandInt(5, 7)
                )
            },
            15.0f,
            spawnLocation,
            flagLocation,
            GetWaveVariable(flagId, 5)
        );

        // Mid wave: two groups of Mid units with 20.0f. It has one group fewer than the early wave
        // but uses the same count ranges.
        BattleOfThySpawnAttack(playerId,
            new List<UnitDataSet>()
            {
                new UnitDataSet(
                    GetRandomUnit(playerId, EnumGameOfUnit.Mid),
                    !isCoop ? RandInt(3, 5) : RandInt(5, 7)
                ),
                new UnitDataSet(
                    GetRandomUnit(playerId, EnumGameOfUnit.Mid),
                    !isCoop ? RandInt(3, 5) : RandInt(5, 7)
                )
            },
            20.0f,
            spawnLocation,
            flagLocation,
            GetWaveVariable(flagId, 5)
        );

        // The late wave loops every 40, against 15 and 20 for the earlier waves.
        BattleOfThySpawnAttack(playerId,
            new List<UnitDataSet>()
            {
                new UnitDataSet(
                    GetRandomUnit(playerId, EnumGameOfUnit.Late),
                    !isCoop ? RandInt(3, 5) : RandInt(5, 7)
                ),
                new UnitDataSet(
                    GetRandomUnit(playerId, EnumGameOfUnit.Late),
                    !isCoop ? RandInt(3, 5) : RandInt(5, 7)
                )
            },
            40.0f,
            spawnLocation,
            flagLocation,
            GetWaveVariable(flagId, 5)
        );
    }

    public Dictionary<string, TerrainData> terrainList = new Dictionary<string, TerrainData>();

    public Dictionary<TerrainPickerRegionType, AnimalCollective> animalList = new Dictionary<TerrainPickerRegionType, AnimalCollective>();

    private string m_PopupTextResourceBonus = "{61954}";

    /// <summary>
    /// The CT, CH, camp, group and tracking counters all start at 1001, while the force-complete,
    /// object and area counters start at 1.
    /// </summary>
    private int m_CurrentCTTriggerIndex = 1001;

    private int m_CurrentCHTriggerIndex = 1001;

    private int m_TechStatusActive = 2;

    private int m_TechStatusObtainable = 1;

    /// <summary>
    /// Eight ids, matching the eight rows of each age table below, so an index valid here is valid
    /// as a row index in all four tables.
    /// </summary>
    private int[] m_TechData_Start = new int[]
    {
        74,
        113,
        780,
        833,
        1916,
        1420,
        1576,
        2364
    };

    /// <summary>
    /// Eight rows of three ids each; a [row, column] lookup needs a row below 8 and a column below
    /// 3.
    /// </summary>
    private int[,] m_TechData_Age = new int[,]
    {
        {
            0,
            1,
            2
        },
        {
            110,
            111,
            112
        },
        {
            773,
            774,
            775
        },
        {
            830,
            831,
            832
        },
        {
            1917,
            1918,
            1919
        },
        {
            1483,
            1418,
            1419
        },
        {
            1573,
            1574,
            1575
        },
        {
            2365,
            2366,
            2367
        }
    };

    /// <summary>
    /// Same 8 by 3 shape as m_TechData_Age. Rows 0, 1, 4, 5 and 7 keep the same first id as that
    /// table, and row 1 is identical to it.
    /// </summary>
    private int[,] m_TechData_ChampionAge = new int[,]
    {
        {
            0,
            1498,
            1179
        },
        {
            110,
            111,
            112
        },
        {
            1777,
            1499,
            1181
        },
        {
            1757,
            1500,
            1180
        },
        {
            1917,
            1992,
            1993
        },
        {
            1483,
            1501,
            1505
        },
        {
            1744,
            1646,
            1648
        },
        {
            2365,
            2467,
            2468
        }
    };

    /// <summary>
    /// Same 8 by 3 shape again, with -1 in every slot except all of row 1 and the first slot of row
    /// 5.
    /// </summary>
    private int[,] m_TechData_DummyAge = new int[,]
    {
        {
            -1,
            -1,
            -1
        },
        {
            442,
            443,
            444
        },
        {
            -1,
            -1,
            -1
        },
        {
            -1,
            -1,
            -1
        },
        {
            -1,
            -1,
            -1
        },
        {
            1484,
            -1,
            -1
        },
        {
            -1,
            -1,
            -1
        },
        {
            -1,
            -1,
            -1
        }
    };

    private int _gtCurrentTrackingIndex = 1001;

    private readonly int _gtLevelsPerTier = 5;

    private readonly int _gtMaxPlayerLevel = 40;

    /// <summary>
    /// Each of the three nugget arrays holds five values, so one index lines up across HP, melee
    /// and ranged damage. HP rises at every step, from 150 to 700.
    /// </summary>
    private readonly float[] _gtNuggetHp = new float[]
    {
        150f,
        180f,
        225f,
        450f,
        700f
    };

    /// <summary>
    /// Melee and ranged values match from the third entry onward and differ only in the first two
    /// entries, 0.18 against 0.15.
    /// </summary>
    private readonly float[] _gtNuggetMeleeDps = new float[]
    {
        0.18f,
        0.18f,
        0.27f,
        0.55f,
        0.7f
    };

    private readonly float[] _gtNuggetRangedDps = new float[]
    {
        0.15f,
        0.15f,
        0.27f,
        0.55f,
        0.7f
    };

    private readonly string _gtPlayerTier = "GT_PlayerTier";

    private readonly int _gtStartingPlayerLevel = 20;

    private int m_CurrentCampIndex = 1001;

    private int m_CurrentGroupIndex = 1001;

    private int m_CurrentForceCompleteIndex = 1;

    private int m_CurrentObjectIndex = 1;

    private int m_CurrentAreaIndex = 1;

    private int m_MaxPopAllowed = 180;

    /// <summary>
    /// The field is readonly, so the list object itself cannot be replaced, though its entries can
    /// still be added or removed.
    /// </summary>
    private readonly List<RangeData> _allocations = new List<RangeData>();
}
