/*
 * Tests each feature of the quest script as the engine drives it, through RMScript. Each test lays
 * a match or runs the quest, then asserts on the triggers, placed units, log lines and status text
 * the recorded host keeps. Most assertions compare the exact text of conditions and effects, so
 * the argument order and number formatting in the script's trigger calls are part of what is
 * checked. Group and trigger names carry counters from 1001 upward within a match, so the order of
 * helper calls in a test decides which names it must look up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RandomMapBuilder;
using static Recorded;

/// <summary>One test for each thing the script does, through RMScript as the engine drives it.</summary>
public class ScriptTests
{
    [Fact]
    public void MainBuildsTheQuestAndRefusesWithoutScenarioOrQuest()
    {
        RunQuest(false, Quest, "QuestID=1", "EnemyTeamID=2");
        Assert.Equal("Done.", Host.StatusText);
        Assert.Equal("thymbra.scn", Host.ScenarioPath);
        Assert.Contains("CWallTroyGate -> TroyDestroyWall", Host.ObjectReplacements);
        // Flag C's completion trigger waits for its capture var to reach 40.
        Assert.Contains("QuestVarCheck(ECaptureC, >=, 40)", Host.Trigger("UtilsFlagCompletion3").Conditions);
        // There are 30 deploy triggers: three enemy players, each with 1+1+2+3+3 = 10 waves over
        // the five levels.
        Assert.Equal(30, Deploys.Count);
        Assert.Contains("INFO: MAP SETTINGS: bIsREPEAT:[False], bIsELITE:[False], bIsLEGENDARY:[False], region:[Greek Inland]", Host.Log);

        // Leaving out the scenario argument stops the build before any flag trigger is created.
        RunQuest(false, "QuestID=1");
        Assert.Equal("Failed to load. Invalid scenarioFile.", Host.StatusText);
        Assert.Empty(Named("UtilsFlag"));

        // A QuestID of 0 is rejected with both a status message and an ERROR log line, and again
        // no flag triggers appear.
        RunQuest(false, Quest, "QuestID=0");
        Assert.Equal("QuestID is invalid!", Host.StatusText);
        Assert.Contains("ERROR: QuestID is invalid!", Host.Log);
        Assert.Empty(Named("UtilsFlag"));
    }

    [Fact]
    public void QuestObjectsArePlacedInTheirAreas()
    {
        Match.Lay(false);
        // An object whose area doesn't exist is skipped rather than placed, as the last check of
        // this block shows.
        Host.ExternalObjects.Add(new ExternalObject { Area = "Nowhere", Team = 0, Type = "proto", Name = "Lost", Data = "Flag", Count = 1 });
        // Marking Quest_Area_B for center placement makes FlagB use PlaceAtAreaLoc, while FlagC,
        // with no such mark, stays PlaceInArea.
        Host.QuestTargetPlaceAtCenter["Quest_Area_B"] = true;
        Match.Run(Quest, "QuestID=1");

        PlacedUnit flagA = Host.Units.Single(u => u.Def == "FlagA");
        Assert.Equal(("Flag", "PlaceAtAreaLoc", 120f, 200f), (flagA.Unit, flagA.How, flagA.X, flagA.Z));
        Assert.Equal("PlaceAtAreaLoc", Host.Units.Single(u => u.Def == "FlagB").How);
        Assert.Equal("PlaceInArea", Host.Units.Single(u => u.Def == "FlagC").How);
        PlacedUnit camp = Host.Units.Single(u => u.Def == "PersianCamp");
        Assert.Equal(("Camp_Persian", 3, 200f, 360f), (camp.Unit, camp.Player, camp.X, camp.Z));
        Assert.DoesNotContain(Host.Units, u => u.Def == "Lost");

        // Player areas are centered under the names they are built with: co-op slot 7 builds Player2.
        Match.Lay(true);
        // In a co-op match, areas built with "Player1" and "Player2" names are exactly the ones
        // registered for center placement.
        Call(new RMScript(), "CreatePlayerAreas", new Class("players"), 10, false, true);
        Assert.Equal(new[] { "Player1", "Player2" }, Host.BuiltAreas.Select(a => a.Name));
        Assert.Equal(new[] { "Player1", "Player2" }, Host.QuestTargetPlaceAtCenter.Keys);
    }

    [Theory]
    [InlineData("", -0.3f, 350)]
    [InlineData("IsREPEAT=true", -0.2f, 500)]
    [InlineData("IsREPEAT=true,IsELITE=true", -0.5f, 500)]
    [InlineData("IsLEGENDARY=true", -0.2f, 800)]
    public void EnemiesAreSetUpByDifficulty(string settings, float debuff, int market)
    {
        // Empty settings give no entries because of RemoveEmptyEntries. Quest and QuestID are
        // appended after the difficulty flags.
        RunQuest(false, settings.Split(',', StringSplitOptions.RemoveEmptyEntries).Append(Quest).Append("QuestID=1").ToArray());
        TriggerRecord dps = Named("UtilsCT_DPS_").First(t => t.Name.EndsWith("_P3"));
        // InvariantCulture keeps the decimal point as a dot, so -0.3 matches the script's text on
        // any machine culture.
        Assert.Contains("ModifyProtoUnit(3, Pe_Inf_Spearman, HandAttackHack, " + debuff.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", true)", dps.Effects);
        Assert.Contains("GrantResources(2, gold, " + market + ")", Effects("GrantResources"));
        // Upgrade-tech triggers exist exactly when IsREPEAT is set, with or without IsELITE.
        Assert.Equal(settings.Contains("IsREPEAT"), Named("UtilsCH_UpgradeTech_").Any());
    }

    [Fact]
    public void EnemyTeamsLightingAndDayNightComeFromTheMapVariables()
    {
        Match.Lay(false);
        // Moving player 6 onto team 2 shows that the "2,3" list form of EnemyTeamID is read as a
        // set of team ids.
        Host.Players[6].Team = 2;
        Match.Run(Quest, "QuestID=1", "EnemyTeamID=2,3", "lighting=Noon");
        Assert.Contains("INFO: SetEnemyDPSHandlers: player:[6] team: [2]", Host.Log);
        Assert.Contains("INFO: SetEnemyDPSHandlers: player:[2] team: [1]", Host.Log);
        Assert.Equal("Noon", Host.LightingSet);

        // An unreadable EnemyTeamID only logs an info line, and player 2 still gets its handlers.
        RunQuest(false, Quest, "QuestID=1", "EnemyTeamID=two", "UseDayNigthCycle=true");
        Assert.Contains("INFO: There wasn't a vaild EnemyTeamID", Host.Log);
        Assert.Contains("INFO: SetEnemyDPSHandlers: player:[2] team: [1]", Host.Log);
        // The day-night cycle starts the map at Morning, and the other three phases become timed
        // effects.
        Assert.Equal("Morning", Host.LightingSet);
        Assert.Equal(new[] { "SetLightingSet(Noon)", "SetLightingSet(Afternoon)", "SetLightingSet(Evening)" }, Effects("SetLightingSet"));
    }

    [Fact]
    public void CoopAgesUpTheCoopPlayerAndSoloGetsResources()
    {
        // Egypt's age II and III techs (row 1 of m_TechData_Age).
        RunQuest(true, Quest, "QuestID=1", "IsLEGENDARY=true");
        // Co-op legendary gives player 7 the Egyptian age II and III techs and skips the solo
        // bonus. It also sets long walls to 30000 hitpoints, against 20000 in solo.
        Assert.Equal(new[] { "SetTechStatus(7, 110, 2)", "SetTechStatus(7, 111, 2)" }, Host.Trigger("CoopAge3").Effects);
        Assert.Empty(Named("ExtraSolo"));
        Assert.Contains("ModifyProtoUnit(2, Ae_Wall_Long, Hitpoints, 30000, false)", Effects("ModifyProtoUnit"));
        Assert.Equal(new[] { "QuestVarSet(legendary, 1)" }, Host.Trigger("LegendaryCommunicationWithScenario").Effects);

        RunQuest(false, Quest, "QuestID=1", "IsLEGENDARY=true");
        Assert.Empty(Named("CoopAge3"));
        // Solo legendary has four grants of 1500 to player 1 and no CoopAge3 trigger.
        Assert.Equal(4, Host.Trigger("ExtraSolo").Effects.Count(e => e.StartsWith("GrantResources(1, ") && e.EndsWith(", 1500)")));
        Assert.Contains("ModifyProtoUnit(2, Ae_Wall_Long, Hitpoints, 20000, false)", Effects("ModifyProtoUnit"));

        // The solo resources go to the main player the map names.
        RunQuest(false, Quest, "QuestID=1", "MainPlayerID=8");
        // With MainPlayerID=8, all four grants go to player 8 instead of player 1.
        Assert.Equal(4, Host.Trigger("ExtraSolo").Effects.Count(e => e.StartsWith("GrantResources(8, ")));
    }

    [Fact]
    public void WavesComeInFiveLevelsGatedByTheirFlag()
    {
        RunQuest(false, Quest, "QuestID=1");
        var flags = new Dictionary<int, (char Flag, string Prefix)> { [3] = ('B', "Pe_"), [4] = ('A', "No_"), [5] = ('C', "Ce_") };
        foreach (var (player, (flag, prefix)) in flags)
        {
            // Each enemy's waves must use only its own civ prefix. Each of the five wave levels is
            // gated by that enemy's flag letter: B for player 3, A for player 4 and C for player
            // 5.
            var waves = Deploys.Where(t => Deployed(t).First().Player == player).ToList();
            Assert.All(waves.SelectMany(Deployed), d => Assert.StartsWith(prefix, d.Unit));
            int[] perLevel = Enumerable.Range(1, 5)
                .Select(level => waves.Count(t => t.Conditions.Contains("QuestVarCheck(ECapture" + flag + "Wave" + level + ", ==, 1)"))).ToArray();
            Assert.Equal(new[] { 1, 1, 2, 3, 3 }, perLevel);
        }
    }

    [Fact]
    public void FlagObjectivesSplitTheirPointsIntoWaveBands()
    {
        Match.Lay(false);
        var script = new RMScript();
        // Forty points and the thresholds 10, 15, 25 and 30 give five wave bands.
        script.SetupFlagsUtils(1, 40, new List<int> { 10, 15, 25, 30 });
        script.UtilsFlagsObjectives("Quest_Area_A", "FlagA", 3772);

        // Objective 1 maps to flag letter A, so wave 2 reads ECaptureAWave2.
        Assert.Equal("ECaptureAWave2", script.GetWaveVariable(1, 2));
        // Skip(2) drops the first two conditions of each allocation trigger, leaving the two band
        // bounds.
        var bands = Named("ECaptureATurn1WaveAllocation").Select(t => string.Join(" ", t.Conditions.Skip(2))).ToArray();
        // Each band starts one above the previous band's end: 0–10, 11–15, 16–25, 26–30, and the
        // last ends at 39, one below the 40 points needed.
        Assert.Equal(new[] { (0, 10), (11, 15), (16, 25), (26, 30), (31, 39) }.Select(b =>
            "QuestVarCheck(ECaptureA, >=, " + b.Item1 + ") QuestVarCheck(ECaptureA, <=, " + b.Item2 + ")"), bands);
        // The capture check looks around FlagA's placed position, 120 and 200, which is the same
        // spot QuestObjectsArePlacedInTheirAreas finds.
        Assert.Contains("UnitsInAreaOfPosition(120, 0, 200, 1, Unit, 15, >=, 1)", Host.Trigger("UtilsFlagToGet1").Conditions);

        // Setup may run only once per script. A QuestID of 0 or a pointsNeeded of 0 throws on a
        // fresh script even with a null threshold list.
        Assert.Equal("FlagsUtils already setup", Assert.Throws<Exception>(() => script.SetupFlagsUtils(1, 40, null)).Message);
        Assert.Equal("QuestID is invalid!", Assert.Throws<Exception>(() => new RMScript().SetupFlagsUtils(0, 40, null)).Message);
        Assert.Equal("Invalid value for 'pointsNeeded'", Assert.Throws<Exception>(() => new RMScript().SetupFlagsUtils(1, 0, null)).Message);
    }

    [Fact]
    public void FlagHeldAroundAUnitPaysItsShare()
    {
        Match.Lay(true);
        // The co-op player comes from the CoopPlayerID map variable.
        Host.Variables["CoopPlayerID"] = "7";
        var script = new RMScript();
        script.SetupFlagsUtils(1, 20, null);
        // This holds the flag around unit 501 within radius 12, paying 100 gold every 30 seconds.
        script.UtilsFlagObjectivesWithResources("HoldTemple", 501, "gold", 100, 30f, 12f);

        Assert.Equal(new[] { "QuestVarCheck(ECaptureAResources, ==, 1)", "Timer(30)" }, Host.Trigger("UtilsFlagResources1").Conditions);
        // Each of players 1 and 7 receives 75 gold from the 100, as two separate grants.
        Assert.Equal(new[] { "GrantResources(1, gold, 75)", "GrantResources(7, gold, 75)" }, Host.Trigger("UtilsFlagResources1").Effects);
        // The failure waits on this objective's own quest var.
        Assert.Contains("QuestVarCheck(HoldTemple, ==, 0)", Host.Trigger("UtilsFlagFailed1").Conditions);
        // The capture check counts player 1's units within 12 of unit 501 itself, not of a fixed
        // point.
        Assert.Contains("UnitsInArea(501, 1, Unit, 12, >=, 1)", Host.Trigger("UtilsFlagToGet1").Conditions);
    }

    [Fact]
    public void ProtectedBuildingPaysWhileItStands()
    {
        Match.Lay(false);
        var script = new RMScript();
        script.SetupFlagsUtils(4, 30, new List<int> { 10 });
        // This protects building 900, paying 50 stone every 20 seconds while damage stays at 40
        // percent or less.
        script.UtilsProtectBuildingFlagWithExtraResources("ProtectWall", 900, "stone", 50, 20f, 40);

        Assert.Contains("PercentComplete(900, ==, 100)", Host.Trigger("UtilsFlagStartBuilding1").Conditions);
        // Objective 4 completes its build step once the building reaches 100 percent.
        Assert.Contains("QuestObjectiveComplete(4, BuildWonderA)", Host.Trigger("UtilsFlagStartBuilding1").Effects);
        Assert.Contains("QuestVarSet(ProtectWall, 1)", Host.Trigger("UtilsFlagCompletion1").Effects);
        Assert.Contains("IsDead(900)", Host.Trigger("UtilsFlagFailTrack1").Conditions);
        Assert.Contains("QuestObjectiveFail(4, FailProtect)", Host.Trigger("UtilsFlagFailTrack1").Effects);
        Assert.Contains("PercentDamaged(900, <=, 40)", Host.Trigger("UtilsFlagResources1").Conditions);
        Assert.Equal(new[] { "GrantResources(1, stone, 50)" }, Host.Trigger("UtilsFlagResources1").Effects);
        // Completion or a lost building, each alone, clears the wave flag.
        var clears = Host.Triggers.Where(t => t.Effects.SequenceEqual(new[] { "QuestVarSet(ECaptureAWave1, 0)" })).Select(t => t.Conditions.Single());
        Assert.Contains("QuestVarCheck(ProtectWall, ==, 1)", clears);
        Assert.Contains("QuestVarCheck(didfail, ==, 1)", clears);
    }

    [Fact]
    public void CampsSpawnAtTheirFactory()
    {
        Match.Lay(false);
        var script = new RMScript();
        var spawners = new Class("spawners");
        // The fractions 0.5 and 0.25 come out as 200 and 100 in the deploy, and the tents sit 4
        // further along x, at 204.
        int atLoc = script.UtilsCA_MakeCampAtLoc(3, "Pe_Bld_Barracks", "Pe_Inf_Spearman", 10f, 5f, "target", spawners, 0.5f, 0.25f, "Camp_Tents", 4f, 0f, true, "StopCamp", 5);
        int inArea = script.UtilsCA_MakeCampInArea(3, "Pe_Bld_Stable", "Pe_Cav_Horseman", 0f, 30f, "target", spawners, RandomMap.FindArea("Player3"), 0f, 0f, null, 5);
        int forced = script.UtilsCA_MakeCampAtLocForceArmy(3, null, "Pe_Inf_Guard", 0f, 30f, "target", spawners, 0.5f, 0.5f, null, 0, 45f);

        TriggerRecord spawn = Host.Triggers[atLoc];
        // The spawn trigger starts inactive with priority 4. Its START trigger turns it on after
        // Timer(10).
        Assert.Equal(("UtilsCA_CAMPL_1001_TRIGGER_SPAWN", 4, false), (spawn.Name, spawn.Priority, spawn.Active));
        // The unit cap of 5 becomes a "less than 5" count check on each spawn.
        Assert.Contains("PlayerUnitCount(3, Pe_Inf_Spearman, <, 5)", spawn.Conditions);
        Assert.Contains("ArmyDeploy(3, 0, Pe_Inf_Spearman, 200, 0, 100, 1, true)", spawn.Effects);
        Assert.Equal(new[] { "Timer(10)" }, Host.Trigger("UtilsCA_CAMPL_1001_TRIGGER_START").Conditions);
        Assert.Contains(Host.Units, u => u.Unit == "Camp_Tents" && u.X == 204f && u.Z == 100f);

        // The area camp caps like the camp at a place: a camp asked to keep 5 keeps 5.
        Assert.Contains("PlayerUnitCount(3, Pe_Cav_Horseman, <, 5)", Host.Triggers[inArea].Conditions);
        // The area camp deploys at Player3's center, 200 and 360, the same spot as the Persian
        // camp.
        Assert.Contains("ArmyDeploy(3, 2, Pe_Cav_Horseman, 200, 0, 360, 1, true)", Host.Triggers[inArea].Effects);

        int loop = Host.Trigger("UtilsCA_CAMPL_1003_TRIGGER_LOOP").Id;
        Assert.Equal(new[] { "Timer(45)" }, Host.Triggers[loop].Conditions);
        // The forced-army move passes its loop trigger's id, and that loop repeats every 45
        // seconds.
        Assert.Equal(new[] { "ArmyMove(3, 4, target, true, " + loop + ")" }, Host.Trigger("UtilsCA_CAMPL_1003_TRIGGER_MOVE").Effects);
        Assert.Contains("ArmyDeploy(3, 4, Pe_Inf_Guard, 200, 0, 200, 1, true)", Host.Triggers[forced].Effects);

        // A forced area camp hands its loop to the move too.
        Call(script, "Core_MakeCampInArea", 3, "Pe_Bld_Stable", "Pe_Cav_Horseman", 0f, 30f, "target", true, spawners, RandomMap.FindArea("Player3"), 0f, 0f, null, 0f, 0f, false, null, 0, -1);
        loop = Host.Trigger("UtilsCA_CAMPA_1004_TRIGGER_LOOP").Id;
        Assert.Equal(new[] { "ArmyMove(3, 5, target, true, " + loop + ")" }, Host.Trigger("UtilsCA_CAMPA_1004_TRIGGER_MOVE").Effects);
    }

    [Fact]
    public void AttackWavesAreStaggeredAndConditional()
    {
        Match.Lay(false);
        var script = new RMScript();
        var spawns = new List<string> { "10, 0, 10" };
        var targets = new List<string> { "200, 0, 200" };
        script.UtilsWA_SpawnWave(30f, 3, "Pe_Inf_Spearman", 6, 3, 10f, spawns, targets);
        // Six units in three groups, 10 seconds apart from a 30-second start, give timers of 30,
        // 40 and 50.
        Assert.Equal(new[] { "Timer(30)", "Timer(40)", "Timer(50)" }, Deploys.Select(t => t.Conditions.Single(c => c.StartsWith("Timer"))));
        Assert.All(Named("UtilsAH_GROUP_").Where(t => t.Name.EndsWith("_MOVE")), t => Assert.Contains("ArmyMove(3, ", t.Effects[0]));
        // Land waves have no DROPOFF trigger; only transports get one.
        Assert.DoesNotContain(Host.Triggers, t => t.Name.EndsWith("_DROPOFF"));

        // This is the fourth group, 1004. Player 4 sends 8 axemen from the first spawn once player
        // 1 has at least 5 hoplites.
        int group = script.UtilsWA_ConditionalAttack(0f, 4, 1, new List<RMScript.UnitDataSet> { new RMScript.UnitDataSet("No_Inf_Axeman", 8) },
            new List<RMScript.UnitDataSet> { new RMScript.UnitDataSet("Gr_Inf_Hoplite", 5) }, spawns, targets);
        Assert.Equal("UtilsAH_GROUP_1004_TRIGGER_DEPLOY", Host.Triggers[group].Name);
        Assert.Contains("PlayerUnitCount(1, Gr_Inf_Hoplite, >=, 5)", Host.Triggers[group].Conditions);
        Assert.Contains("ArmyDeploy(4, 3, No_Inf_Axeman, 10, 0, 10, 8, true)", Host.Triggers[group].Effects);
    }

    [Fact]
    public void TransportDropsItsCargoAtTheLastTarget()
    {
        Match.Lay(false);
        new RMScript().UtilsWA_SpawnTransport(5f, 3, "Pe_Shp_Transport", "Pe_Inf_Spearman", 6,
            new List<string> { "0, 0, 0" }, new List<string> { "100, 0, 0", "100, 0, 100" }, new List<string> { "200, 0, 200" });

        // The transport moves through each waypoint in order, then fires an event.
        Assert.Equal(new[] { "ArmyMove(3, 0, 100, 0, 0, false)", "ArmyMove(3, 0, 100, 0, 100, false)", "FireEvent(3)" },
            Host.Trigger("UtilsAH_GROUP_1001_TRIGGER_MOVE").Effects);
        TriggerRecord dropOff = Host.Trigger("UtilsAH_GROUP_1001_TRIGGER_DROPOFF");
        // Drop-off happens within 10 of the last waypoint, where the cargo deploys as army 1 and
        // heads for the target.
        Assert.Equal(new[] { "ArmyDistanceToPoint(3, 0, 100, 0, 100, <, 10)" }, dropOff.Conditions);
        Assert.Equal(new[] { "ArmyDeploy(3, 1, Pe_Inf_Spearman, 100, 0, 100, 6, true)", "ArmyMove(3, 1, 200, 0, 200, true)" }, dropOff.Effects);
        // Only the transport has a deploy trigger; the cargo is deployed by the drop-off trigger.
        Assert.Contains("ArmyDeploy(3, 0, Pe_Shp_Transport, 0, 0, 0, 1, true)", Deploys.Single().Effects);
    }

    [Fact]
    public void PatrolsWalkRoundTheirSpawnAndTargets()
    {
        Match.Lay(false);
        var script = new RMScript();
        var spawns = new List<string> { "0, 0, 0" };
        var route = new List<string> { "100, 0, 0", "100, 0, 100" };
        int patrol = script.UtilsWA_SpawnPatrol(20f, 3, "Pe_Cav_Horseman", 4, spawns, route);
        int looping = script.UtilsWA_SpawnPatrolLoop(20f, 3, "Pe_Cav_Horseman", 4, 6, spawns, route, 60f);

        // A nonzero delay leaves the deploy inactive until DELAY's Timer(20) fires.
        Assert.False(Host.Triggers[patrol].Active);
        Assert.Equal(new[] { "Timer(20)" }, Host.Trigger("UtilsAH_GROUP_1001_TRIGGER_DELAY").Conditions);
        // The patrol route starts at the spawn point and then follows the targets, all joined by
        // semicolons in one effect.
        Assert.Equal("ArmyPatrol(3, 0, 0, 0, 0; 100, 0, 0; 100, 0, 100, true)", Host.Trigger("UtilsAH_GROUP_1001_TRIGGER_MOVE").Effects.Single());
        Assert.Empty(Named("UtilsAH_GROUP_1001_TRIGGER_LOOP"));

        TriggerRecord loop = Host.Trigger("UtilsAH_GROUP_1002_TRIGGER_LOOP");
        // The loop refires the deploy after 60 seconds, but only once army 1 is empty. The deploy
        // fires the loop back, and deploying stops while player 3 already has 6 horsemen or more.
        Assert.Equal(new[] { "Timer(60)", "ArmyUnitCount(3, 1, ==, 0)" }, loop.Conditions);
        Assert.Equal(new[] { "FireEvent(" + looping + ")" }, loop.Effects);
        Assert.Contains("FireEvent(" + loop.Id + ")", Host.Triggers[looping].Effects);
        Assert.Contains("PlayerUnitCount(3, Pe_Cav_Horseman, <, 6)", Host.Triggers[looping].Conditions);
    }

    [Fact]
    public void AnimalsAreNeverPickedForARegionThatExcludesThem()
    {
        Match.Lay(false);
        var animals = new List<RMScript.AnimalCollective.AnimalData>
        {
            new RMScript.AnimalCollective.AnimalData { Protounit = "Lion", ExcludeList = new List<string> { "Greek Inland" } },
            new RMScript.AnimalCollective.AnimalData { Protounit = "Boar" },
            new RMScript.AnimalCollective.AnimalData { Protounit = "Deer", ExcludeList = new List<string> { "Minoan Crete" } }
        };
        // Sixty picks from a fresh AnimalCollective give Boar and Deer enough chances to appear.
        // Lion never appears because it excludes Greek Inland, while Deer excludes only Minoan
        // Crete.
        var picks = Enumerable.Range(0, 60).Select(_ => new RMScript.AnimalCollective().GetRandomAnimalData(animals, "Greek Inland").Protounit).ToList();
        Assert.DoesNotContain("Lion", picks);
        Assert.Contains("Boar", picks);
        Assert.Contains("Deer", picks);
    }
}
