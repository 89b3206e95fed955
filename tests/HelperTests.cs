/*
 * Tests that lay a match, run the quest script through the recorded host, and check the triggers,
 * effects and host state it leaves behind. Most tests call Match.Lay and then Match.Run, or use
 * RunQuest, and then read the Recorded views: Deploys, Named, Effects and Host. WaveUnits repeats
 * one run over many seeds so that random pool draws show their full range. Direct calls on
 * RMScript, some by name through Call, check single helpers without building the whole quest.
 */
using System.Collections.Generic;
using System.Linq;
using RandomMapBuilder;
using static Recorded;

/// <summary>The rules the script rests on: random units, civ helpers, waves, unit stats, tiers.</summary>
public class HelperTests
{
    /// <summary>The units of each player's deploy triggers for that wave level, over several maps.</summary>
    static List<string> WaveUnits(int player, int level, int seeds, System.Func<List<TriggerRecord>, IEnumerable<TriggerRecord>> pick)
    {
        // Units from every seed are collected with duplicates kept, so a caller can count how
        // often each one appears or reduce the list to a set.
        var units = new List<string>();
        for (int seed = 0; seed < seeds; seed++)
        {
            // Each seed lays a fresh match, so the random draws change from one iteration to the
            // next, while seeds 0 to seeds-1 keep the test repeatable.
            Match.Lay(false, seed);
            Match.Run(Quest, "QuestID=1");
            // A deploy trigger counts for a player when its first deployed unit belongs to that
            // player. It counts for a level when a condition contains "Wave<level>, ==, 1". For
            // example, level 4 matches "QuestVarCheck(ECaptureCWave4, ==, 1)". The text holds no
            // flag letter, so the wave variable of any flag matches.
            var waves = Deploys.Where(t => Deployed(t).First().Player == player && t.Conditions.Any(c => c.Contains("Wave" + level + ", ==, 1"))).ToList();
            // pick chooses which of the level's triggers to use. Level 4 has three deploy triggers
            // per player, so Skip(2) keeps only the last one.
            units.AddRange(pick(waves).SelectMany(Deployed).Select(d => d.Unit));
        }
        return units;
    }

    [Fact]
    public void RandomUnitsAreOfTheCivThePoolAndTheDrawnAge()
    {
        // Celtic early pool: INF01, ARC01, SPC01 at ages 1 to 2, so no age III unit.
        Assert.Subset(new HashSet<string> { "Ce_Inf_Swordsman", "Ce_Arc_Archer", "Ce_Spc_Barbarian" }, WaveUnits(5, 1, 10, w => w).ToHashSet());
        // Celtic late pool: INF01 and CAV01 at ages 3 to 4, the newest of each.
        Assert.Equal(new HashSet<string> { "Ce_Inf_Champion", "Ce_Cav_HeavyRider" }, WaveUnits(5, 4, 10, w => w.Skip(2)).ToHashSet());
        // Norse late: berserkers either way.
        Assert.Equal(new[] { "No_Inf_Berserker" }, WaveUnits(4, 4, 5, w => w.Skip(2)).Distinct());
    }

    [Fact]
    public void RepeatedPoolEntriesWeighMore()
    {
        // Norse early pool: INF01 three times in six entries.
        var units = WaveUnits(4, 2, 60, w => w).Concat(WaveUnits(4, 1, 60, w => w)).ToList();
        // The test draws 120 maps of level 1 and level 2 waves. With three of six pool entries
        // being axemen, their share should be near 0.5, and the 0.4 to 0.6 band allows for random
        // spread.
        double axemen = units.Count(u => u == "No_Inf_Axeman") / (double)units.Count;
        double bowmen = units.Count(u => u == "No_Arc_Bowman") / (double)units.Count;
        Assert.InRange(axemen, 0.4, 0.6);
        Assert.InRange(bowmen, 0.08, 0.26);
    }

    [Fact]
    public void DPSHandlersSplitUnitsByAttackAndToggleOnHumanPopulation()
    {
        // The first argument true lays a co-op match, which is why the co-op slot 7 shows up among
        // the toggles below.
        RunQuest(true, Quest, "QuestID=1");
        // The "_P3" suffix keeps only player 3's handlers. The first holds the hand-attack units
        // and the second holds the ranged ones.
        var debuffs = Named("UtilsCT_DPS_").Where(t => t.Name.EndsWith("_P3")).ToList();
        // This splits each effect at ", " and keeps the second field. "ModifyProtoUnit(3,
        // Pe_Inf_Spearman, ...)" gives Pe_Inf_Spearman, and Distinct merges several stat changes
        // made to the same unit.
        string Units(TriggerRecord t) => string.Join(" ", t.Effects.Select(e => e.Split(", ")[1]).Distinct());
        Assert.Equal("Pe_Inf_Spearman Pe_Inf_Guard Pe_Cav_Horseman Pe_Cav_Cataphract Pe_Sie_Ram", Units(debuffs[0]));
        Assert.All(debuffs[0].Effects, e => Assert.Contains(", Hand", e));
        Assert.Equal("Pe_Arc_Archer Pe_Sie_Catapult", Units(debuffs[1]));
        Assert.All(debuffs[1].Effects, e => Assert.Contains(", Ranged", e));

        // Both humans, the main player and the co-op player, get their own toggles.
        var toggles = Named("UtilsCT_DPSPopCheck_").Where(t => t.Name.EndsWith("_P3")).ToList();
        // Single requires each toggle to have exactly one condition, a population threshold of 40
        // for its human player.
        Assert.Contains("PlayerPopulation(1, >=, 40)", toggles.Select(t => t.Conditions.Single()));
        Assert.Contains("PlayerPopulation(7, >=, 40)", toggles.Select(t => t.Conditions.Single()));
        Assert.Contains("ModifyProtoUnit(3, Pe_Inf_Spearman, HandAttackHack, 0.1, true)", toggles[0].Effects);
    }

    [Fact]
    public void LegendaryBoostsFortressesAndTowers()
    {
        RunQuest(false, Quest, "QuestID=1", "IsREPEAT=true", "IsLEGENDARY=true");
        // Effects gathers every ModifyProtoUnit effect across all triggers, so these checks don't
        // depend on which trigger holds the change.
        var changes = Effects("ModifyProtoUnit");
        Assert.Contains("ModifyProtoUnit(2, Ae_Bld_Fortress, Hitpoints, 15000, false)", changes);
        Assert.Contains("ModifyProtoUnit(2, Ae_Bld_Fortress, RangedAttackHack, 0, true)", changes);
        Assert.Contains("ModifyProtoUnit(2, Ae_Bld_Fortress, RangedAttackPierce, 0.5, true)", changes);
        Assert.Contains("ModifyProtoUnit(2, Ae_Bld_GuardTower, Hitpoints, 5000, false)", changes);
        // Walls and towers up to age IV: 10000 + civ 6 * 100 + type * 10 + age.
        Assert.Equal(new[] { 10601, 10602, 10603, 10604 }.Select(id => "SetTechStatus(2, " + id + ", 2)"),
            Host.Trigger("p2setWallsAndTowersToAge4").Effects.Where(e => e.Contains(", 1060")));
    }

    [Fact]
    public void TechUpgradesReachTheirLevelAndAgeTechsOnlyWhenAsked()
    {
        // IsREPEAT is required because upgrade-tech triggers exist only in repeat runs.
        RunQuest(false, Quest, "QuestID=1", "IsREPEAT=true");
        // Persian (row 3): level II at 900 has each type's techs of ages I and II, and age II.
        TriggerRecord levelII = Named("UtilsCH_UpgradeTech_").Where(t => t.Name.EndsWith("_P3")).ElementAt(1);
        Assert.Equal(new[] { "Timer(900)" }, levelII.Conditions);
        Assert.Equal(23, levelII.Effects.Count);
        Assert.Contains("SetTechStatus(3, 10302, 2)", levelII.Effects);
        // 10302 is present and 10303 is absent, so level II stops at the age II tech of that type.
        Assert.DoesNotContain("SetTechStatus(3, 10303, 2)", levelII.Effects);
        Assert.Contains("SetTechStatus(3, 830, 2)", levelII.Effects);

        Match.Lay(false);
        // Forcing player 7 to age 3 with age techs requested gives one upgrade trigger of 33
        // effects. It also gives a separate trigger holding the two age techs, the same pair
        // CoopAge3 grants.
        Call(new RMScript(), "ForcePlayerAgeUp", 7, 3, true);
        Assert.Equal(33, Named("UtilsCH_UpgradeTech_").Single().Effects.Count);
        Assert.Equal(new[] { "SetTechStatus(7, 110, 2)", "SetTechStatus(7, 111, 2)" }, Host.Trigger("UtilsSelmevo_Force_Age_3_P7").Effects);
    }

    [Fact]
    public void WaveLoopsAndConditionsLandOnTheirGroup()
    {
        Match.Lay(false);
        var script = new RMScript();
        var spawns = new List<string> { "0, 0, 0" };
        // With zero delay, the deploy trigger is active from the start and carries no Timer.
        // Compare the patrol in ScriptTests, which has a delay of 20, starts inactive and gets a
        // separate DELAY trigger.
        int plain = script.UtilsWA_SpawnWave(0f, 3, "Pe_Inf_Spearman", 4, spawns, spawns);
        Assert.True(Host.Triggers[plain].Active);
        Assert.DoesNotContain(Host.Triggers[plain].Conditions, c => c.StartsWith("Timer"));

        // Group ids count up from 1001 in call order: the plain wave is 1001, this loop is 1002,
        // and the conditional waves below are 1003 and 1004. The delay becomes DELAY's Timer(5)
        // and the interval becomes LOOP's Timer(60).
        script.UtilsWA_SpawnWaveLoop(5f, 3, "Pe_Inf_Spearman", 4, spawns, spawns, 60f, false);
        Assert.Equal(new[] { "Timer(60)" }, Host.Trigger("UtilsAH_GROUP_1002_TRIGGER_LOOP").Conditions);
        Assert.Equal(new[] { "Timer(5)" }, Host.Trigger("UtilsAH_GROUP_1002_TRIGGER_DELAY").Conditions);

        var groups = new List<int>();
        // The callback runs once per group with that group's deploy trigger id. It switches to
        // that trigger so the added condition lands on it.
        script.UtilsWA_ConditionalSpawnWave(0f, 3, "Pe_Inf_Spearman", 4, 2, 10f, id =>
        {
            groups.Add(id);
            script.SwitchToTrigger(id);
            script.TriggerCondition_QuestVarCheck("Go" + id, "==", 1);
        }, spawns, spawns);
        Assert.Equal(new[] { "UtilsAH_GROUP_1003_TRIGGER_DEPLOY", "UtilsAH_GROUP_1004_TRIGGER_DEPLOY" }, groups.Select(id => Host.Triggers[id].Name));
        Assert.All(groups, id => Assert.Contains("QuestVarCheck(Go" + id + ", ==, 1)", Host.Triggers[id].Conditions));
    }

    [Fact]
    public void DayNightCycleStartsOnceAndWrapsRound()
    {
        Match.Lay(false);
        var script = new RMScript();
        Call(script, "UtilsCT_StartDayNightCycle", 4, 100f, 200f, 300f);
        // This second call has no effect. The lighting and the timers all come from the first
        // call.
        Call(script, "UtilsCT_StartDayNightCycle", 1, 10f, 20f, 30f);
        // Starting at Evening, the three later phases wrap round to Morning, Noon and Afternoon,
        // one behind each timer in the order given.
        Assert.Equal("Evening", Host.LightingSet);
        Assert.Equal(new[] { "SetLightingSet(Morning)", "SetLightingSet(Noon)", "SetLightingSet(Afternoon)" }, Effects("SetLightingSet"));
        Assert.Equal(new[] { "Timer(100)", "Timer(200)", "Timer(300)" }, Named("UtilsCT_TimeOfDay_").Select(t => t.Conditions.Single()));
    }

    [Theory]
    [InlineData(5, 1, 150)]
    [InlineData(27, 2, 180)]
    [InlineData(34, 3, 225)]
    [InlineData(55, 5, 700)]
    public void MainPlayerLevelGivesTheTier(int level, int tier, int nuggetHp)
    {
        Match.Lay(false);
        // Players[1] is the main player, whose level decides the tier.
        Host.Players[1].Level = level;
        Match.Run(Quest, "QuestID=1");
        // Tracking trigger 1001 stores the tier and 1002 scales the guard wolf nugget. For
        // example, level 34 gives tier 3 and 225 hitpoints.
        Assert.Equal(new[] { "QuestVarSet(GT_PlayerTier, " + tier + ")" }, Host.Trigger("UtilsGT_Tracking_1001").Effects);
        Assert.Contains("ModifyProtoUnit(0, Nugget_Npc_GuardWolf, Hitpoints, " + nuggetHp + ", false)", Host.Trigger("UtilsGT_Tracking_1002").Effects);
    }

    [Fact]
    public void TheRegionReachesTheLightingChoice()
    {
        var lighting = new HashSet<string>();
        // Twenty seeds are enough for every lighting choice of the region to appear at least once.
        for (int seed = 0; seed < 20; seed++)
        {
            Match.Lay(false, seed);
            var script = new RMScript();
            Call(script, "GetTerrain", "Minoan Crete");
            Call(script, "SetMapLighting", true);
            lighting.Add(Host.LightingSet);
        }
        // Set equality shows that every seed gave one of these four and that all four appeared.
        Assert.Equal(new HashSet<string> { "MinoanMorning", "Noon", "Afternoon", "Evening" }, lighting);
    }
}
