/*
 * Picks random unit names for six civilizations by game stage, and builds the trigger networks for
 * capture-flag, hold-near-unit and protect-building objectives, plus shorthand overloads for
 * making camps. The civilization pickers turn a stage into ages and factory subtype lists for
 * GetRandomUnit, and most of them draw siege through GetRandomSiege. SetupFlagsUtils stores the
 * quest id, the point target and a list of point ranges, so it must run before any flag method.
 * Each flag method then takes the next flag number, builds triggers around quest variables named
 * from that number, and adds one set of wave triggers per range. Flag numbers run from 1 to 5 and
 * are shared by all three flag methods.
 */
using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    #region Battle Of Thymbra
    
    /// <summary>
    /// Returns a unit name for the stage. GetRandomUnit is given either one age range with a list
    /// of subtypes, or RandomInfo entries that pair each subtype with its own ages. In Late,
    /// autoBuildings decides whether siege comes through GetRandomSiege (SIE01 or PALI, ages 3 to
    /// 4) or only as SIE01 inside the age-4 list.
    /// </summary>
    private string GreekRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>
                                                         {
                                                             FactorySubType.INF01,
                                                             FactorySubType.INF01,
                                                             FactorySubType.ARC01,
                                                             FactorySubType.CAV01
                                                         });
            case EnumGameOfUnit.Mid:
                // Each RandomInfo carries its own ages, so INF01 may come at age 2 or 3 while
                // CAV01 is held to age 3.
                return GetRandomUnit(playerId, new List<RandomInfo>
                                                   {
                                                       new RandomInfo {MinAge = 2, MaxAge = 2, ThisFactory = FactorySubType.INF01},
                                                       new RandomInfo {MinAge = 3, MaxAge = 3, ThisFactory = FactorySubType.INF01},
                                                       new RandomInfo {MinAge = 2, MaxAge = 3, ThisFactory = FactorySubType.ARC01},
                                                       new RandomInfo {MinAge = 3, MaxAge = 3, ThisFactory = FactorySubType.CAV01}
                                                   });
            case EnumGameOfUnit.Late:
                // The siege path is taken when RandInt returns 2; the age-4 list that follows it
                // has no siege entry, so under autoBuildings siege only comes from GetRandomSiege.
                if (autoBuildings)
                {
                    // late can make siege or cavalry, archers
                    if (RandInt(1, 2) == 2)
                    {
                        return GetRandomSiege(playerId);
                    }
                    return GetRandomUnit(playerId, 4, 4, new List<FactorySubType>
                                                             {
                                                                 FactorySubType.CAV01,
                                                                 FactorySubType.ARC01
                                                             });
                }
                // Without autoBuildings siege stays possible, but only as SIE01 at age 4, in the
                // same list as cavalry and archers.
                return GetRandomUnit(playerId, 4, 4, new List<FactorySubType>
                                                         {
                                                             FactorySubType.SIE01,
                                                             FactorySubType.CAV01,
                                                             FactorySubType.ARC01
                                                         });
            // Any stage value outside the three handled cases throws.
            default:
                throw new Exception("No stage found");
        }
    }

    /// <summary>
    /// Same shape as the Greek picker, but Mid draws only at age 3 and Late rests on FORT and SIE01
    /// entries instead of infantry.
    /// </summary>
    private string EgyptianRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>
                                                         {
                                                             FactorySubType.INF01,
                                                             FactorySubType.INF01,
                                                             FactorySubType.ARC01,
                                                             FactorySubType.CAV01
                                                         });
            case EnumGameOfUnit.Mid:
                // Age 3 only; CAV01 fills three of the five entries alongside FORT and SPC02.
                return GetRandomUnit(playerId, 3, 3, new List<FactorySubType>
                                                         {
                                                             FactorySubType.CAV01,
                                                             FactorySubType.CAV01,
                                                             FactorySubType.CAV01,
                                                             FactorySubType.FORT,
                                                             FactorySubType.SPC02 /*chariot archer (short) */
                                                         });
            case EnumGameOfUnit.Late:
                if (autoBuildings)
                {
                    // late can make siege or fortress units
                    if (RandInt(1, 2) == 2)
                    {
                        return GetRandomSiege(playerId);
                    }
                    // Under autoBuildings this branch offers FORT at age 3 or 4 with no SIE01
                    // entry, since siege was already handled by GetRandomSiege just above.
                    return GetRandomUnit(playerId, new List<RandomInfo>
                                                       {
                                                           new RandomInfo {MinAge = 3, MaxAge = 3, ThisFactory = FactorySubType.FORT},
                                                           new RandomInfo {MinAge = 4, MaxAge = 4, ThisFactory = FactorySubType.FORT}
                                                       });
                }
                // Without autoBuildings, siege appears only as SIE01 at age 4.
                return GetRandomUnit(playerId, new List<RandomInfo>
                                                   {
                                                       new RandomInfo {MinAge = 3, MaxAge = 3, ThisFactory = FactorySubType.FORT},
                                                       new RandomInfo {MinAge = 4, MaxAge = 4, ThisFactory = FactorySubType.FORT},
                                                       new RandomInfo {MinAge = 4, MaxAge = 4, ThisFactory = FactorySubType.SIE01}
                                                   });
            default:
                throw new Exception("No Stage Found");
        }
    }

    /// <summary>
    /// Unlike the Greek and Egyptian pickers, the Late fallback list has no siege entry, so without
    /// autoBuildings no siege can be returned.
    /// </summary>
    private string CelticsRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>
                                                         {
                                                             FactorySubType.INF01,
                                                             FactorySubType.INF01,
                                                             FactorySubType.ARC01,
                                                             FactorySubType.SPC01 /*barb*/
                                                         });
            case EnumGameOfUnit.Mid:
                return GetRandomUnit(playerId, 2, 3, new List<FactorySubType>
                                                         {
                                                             FactorySubType.INF01,
                                                             FactorySubType.INF01,
                                                             FactorySubType.INF01,
                                                             FactorySubType.ARC01,
                                                             FactorySubType.ARC01,
                                                             FactorySubType.SPC01, /*barb*/
                                                             FactorySubType.CAV01 /*galic/roman scout (cavlry)*/
                                                         });
            case EnumGameOfUnit.Late:
                // The && short-circuits: with autoBuildings false RandInt is not called at all, so
                // the random sequence advances differently depending on the flag.
                if (autoBuildings && RandInt(1, 3) == 3)
                {
                    return GetRandomSiege(playerId);
                }
                // Ages 3 to 4, wider than the single age 4 the Greek late list uses.
                return GetRandomUnit(playerId, 3, 4, new List<FactorySubType>
                                                         {
                                                             FactorySubType.INF01,
                                                             FactorySubType.CAV01 /*roman/celtic heavy Cav*/
                                                         });
            default:
                throw new Exception("No Stage Found");
        }
    }

    /// <summary>
    /// Late siege comes from its own RandomInfo list (SIE01 at age 3 or 4) instead of
    /// GetRandomSiege, so PALI is never returned for this civilization.
    /// </summary>
    private string PersianRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>
                                                         {
                                                             FactorySubType.INF01,
                                                             FactorySubType.ARC01,
                                                             FactorySubType.CAV01
                                                         });
            case EnumGameOfUnit.Mid:
                // Mid keeps INF01 at age 1 only, while INF02 and ARC01 come only at age 3 and
                // CAV01 at 2 or 3.
                return GetRandomUnit(playerId, new List<RandomInfo>
                                                   {
                                                       new RandomInfo {MinAge = 1, MaxAge = 1, ThisFactory = FactorySubType.INF01},
                                                       new RandomInfo {MinAge = 3, MaxAge = 3, ThisFactory = FactorySubType.INF02},
                                                       new RandomInfo {MinAge = 3, MaxAge = 3, ThisFactory = FactorySubType.ARC01},
                                                       new RandomInfo {MinAge = 2, MaxAge = 3, ThisFactory = FactorySubType.CAV01}
                                                   });
            case EnumGameOfUnit.Late:
                // When autoBuildings is true and RandInt returns 3 the result is always SIE01;
                // otherwise SIE01 can still come from the age-4 list below.
                if (autoBuildings && RandInt(1, 3) == 3)
                {
                    return GetRandomUnit(playerId, new List<RandomInfo>
                                                       {
                                                           new RandomInfo {MinAge = 3, MaxAge = 3, ThisFactory = FactorySubType.SIE01},
                                                           new RandomInfo {MinAge = 4, MaxAge = 4, ThisFactory = FactorySubType.SIE01}
                                                       });
                }
                return GetRandomUnit(playerId, 4, 4, new List<FactorySubType>
                                                         {
                                                             FactorySubType.CAV01,
                                                             FactorySubType.SIE01
                                                         });
            default:
                throw new Exception("No Stage Found");
        }
    }

    /// <summary>
    /// Mid drops infantry and draws ARC01 or CAV01 at ages 2 to 3; Late falls back to INF01 or
    /// CAV01 at age 4.
    /// </summary>
    private string BabylonianRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>
                                                         {
                                                             FactorySubType.INF01, /*slinger*/
                                                             FactorySubType.ARC01, /*bow*/
                                                             FactorySubType.CAV01 /*chari*/
                                                         });
            case EnumGameOfUnit.Mid:
                return GetRandomUnit(playerId, 2, 3, new List<FactorySubType>
                                                         {
                                                             FactorySubType.ARC01, /*bow*/
                                                             FactorySubType.CAV01 /*chari*/
                                                         });
            case EnumGameOfUnit.Late:
                // Siege comes only under autoBuildings, when RandInt returns 3; otherwise RandInt
                // is not called.
                if (autoBuildings && RandInt(1, 3) == 3)
                {
                    return GetRandomSiege(playerId);
                }
                return GetRandomUnit(playerId, 4, 4, new List<FactorySubType>
                                                         {
                                                             FactorySubType.INF01, /*Hoplite */
                                                             FactorySubType.CAV01 /*Horses*/
                                                         });
            default:
                throw new Exception("No Stage Found");
        }
    }

    // NORSE
    private string NorseRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        // Early is the only stage that lists CAV02; Mid repeats the other Early entries at ages 2
        // to 3.
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>
                                                         {
                                                             FactorySubType.INF01, /*Man*/
                                                             FactorySubType.INF01, /*Man*/
                                                             FactorySubType.INF01, /*Man*/
                                                             FactorySubType.ARC01, /*Wood Bowman*/
                                                             FactorySubType.CAV01, /* Horse raider */
                                                             FactorySubType.CAV02 /* Long house*/
                                                         });
            case EnumGameOfUnit.Mid:
                return GetRandomUnit(playerId, 2, 3, new List<FactorySubType>
                                                         {
                                                             FactorySubType.INF01, /*Man*/
                                                             FactorySubType.INF01, /*Man*/
                                                             FactorySubType.INF01, /*Man*/
                                                             FactorySubType.ARC01, /*Wood Bowman*/
                                                             FactorySubType.CAV01 /* Horse raider */
                                                         });
            // Late makes up to two RandInt draws in order: siege when autoBuildings holds and the
            // first returns 4, then a fixed unit name when the second returns 3, else INF01 at age
            // 4.
            case EnumGameOfUnit.Late:
                // can make siege or berserkers
                if (autoBuildings && RandInt(1, 4) == 4)
                {
                    return GetRandomSiege(playerId);
                }
                if(RandInt(1,3) == 3)
                {
                    // Returned as a literal name, so it skips GetRandomUnit and depends on neither
                    // playerId nor age.
                    return "No_Inf_Berserker";
                }
                return GetRandomUnit(playerId, 4, 4, new List<FactorySubType>
                                                         {
                                                             FactorySubType.INF01 /*berserker*/
                                                         });
            default:
                throw new Exception("No Stage Found");
        }
    }

    /// <summary>
    /// Used by the Greek, Egyptian, Celtic, Babylonian and Norse late stages; draws SIE01 or PALI
    /// at ages 3 to 4 for the given player.
    /// </summary>
    private string GetRandomSiege(int playerId)
    {
        var oddsToInclude = new List<FactorySubType> {FactorySubType.SIE01, FactorySubType.PALI};
        return GetRandomUnit(playerId, 3, 4, oddsToInclude);
    }

    #endregion

    #region Battle Of Thymbra Utils

    /// <summary>
    /// Reads the quest id from the map variable QuestID with 0 as fallback; since the overload
    /// rejects ids below 1, a missing or zero QuestID throws.
    /// </summary>
    public void SetupFlagsUtils(int pointsNeeded, List<int> breakPoints)
    {
        SetupFlagsUtils(VariableGet("QuestID", 0), pointsNeeded, breakPoints);
    }

    /// <summary>
    /// Setup Flags Utils
    /// </summary>
    /// <param name="breakPoints">
    /// break points you want to show different waves
    /// e.g. pointNeeded = 3,
    /// breakPoints = [1]
    /// wave 1 -> point 0 -> 1
    /// wave 2 -> point 2 -> Done (fire first if point 3)
    /// </param>
    public void SetupFlagsUtils(int questId, int pointsNeeded, List<int> breakPoints)
    {
        // The id is later used by the protect-building method to complete or fail its quest
        // objectives.
        if (questId < 1)
        {
            throw new Exception("QuestID is invalid!");
        }
        _flagQuestId = questId;
        // pointsNeeded must be at least 1; it becomes the counter value at which every flag
        // completes.
        if (pointsNeeded < 1)
        {
            throw new Exception("Invalid value for 'pointsNeeded'");
        }
        // A positive _pointsNeeded marks setup as done, so any second call throws here and one
        // script gets a single point target shared by all its flags.
        if (_pointsNeeded > 0)
        {
            throw new Exception("FlagsUtils already setup");
        }
        _pointsNeeded = pointsNeeded;
        // With null no ranges are built and every flag method returns before making wave triggers;
        // an empty list has the same effect.
        if (breakPoints == null)
        {
            return;
        }
        // Ranges are laid end to end in the given order, with no sorting: [1, 4] gives 0 to 1 and
        // 2 to 4. The flag methods later add a final range up to pointsNeeded - 1.
        foreach (var p in breakPoints)
        {
            var r = new RangeData();
            if (_allocations.Count == 0)
            {
                r.RangeFrom = 0;
                r.RangeTo = p;
            }
            else
            {
                // Each range starts one past the previous end, so ranges do not overlap as long as
                // break points ascend.
                r.RangeFrom = _allocations[_allocations.Count - 1].RangeTo + 1;
                r.RangeTo = p;
            }
            _allocations.Add(r);
        }
    }
    
    /// <summary>
    /// Builds the quest variable name the wave triggers set to 1 or 0, e.g. flag 2, wave 1 gives
    /// ECaptureBWave1, matching t + "Wave" + waveId in the flag methods.
    /// </summary>
    public string GetWaveVariable(int flagId, int waveId)
    {
        return GetTrackName(flagId) + "Wave" + waveId;
    }

    public string GetTrackName(int flagId)
    {
        // Maps flag numbers 1 to 5 to the counter variable for that flag; the flag methods pass
        // _flagId after incrementing it, so a sixth flag call of any kind throws here.
        switch (flagId)
        {
            case 1:
                return "ECaptureA";
            case 2:
                return "ECaptureB";
            case 3:
                return "ECaptureC";
            case 4:
                return "ECaptureD";
            case 5:
                return "ECaptureE";
            default:
                throw new Exception("Needs more capture units");
        }
    }

    /// <summary>
    /// flag controll
    /// </summary>
    public void UtilsFlagsObjectives(string flagArea, string objectiveName, int unitId)
    {
        // Takes the next flag number; every trigger and variable name below, including the counter
        // t, is built from it.
        _flagId ++;
        var t = GetTrackName(_flagId);
        // Army for player 1, named by the objective; the tracker deploys it and the failure
        // trigger kills it.
        int iArmy = CreateArmy(1, objectiveName);
        // Capture trigger: one unit-count condition per human player within 15 of the area. The
        // failure trigger fires it again, so a lost flag can be retaken.
        var toGetId = CreateTrigger("UtilsFlagToGet" + _flagId, true, true, false, 4, false, true);
        var area = UtilsAH_ConvertAreaToTriggerString(flagArea);
        // IsPlayerHuman is checked while the script is built, so which players get a condition is
        // fixed at that point.
        for (var i = 0; i < cNumberPlayers; i++)
        {
            if (IsPlayerHuman(i))
            {
                TriggerCondition_UnitsInAreaOfPosition(area, i, "Unit", 15, ">=", 1);
            }
        }
        // track we are in the area
        var trackerId = CreateTrigger("UtilsFlagTracker" + _flagId, false, false, true);
        // Tracker: on its 10 timer it adds 1 to the counter t and deploys the army; capture starts
        // it and failure disables it.
        SetTriggerPriority(4);
        TriggerCondition_Timer(10);
        TriggerEffect_QuestVarModify(t, "+", 1);
        TriggerEffect_ArmyDeploy(1, iArmy, t, area, 1, "false");
        // Test if enemy units in area
        var enemyUnitsID = CreateTrigger("UtilsFlagEnemyUnits" + _flagId, false, false, false, 4, false, true);
        // Any non-human unit within 20 of the area sets PossibleReset, which the failure trigger
        // needs in addition to LeftArea.
        for (var i = 0; i < cNumberPlayers; i++)
        {
            if (IsPlayerHuman(i) == false)
            {
                TriggerCondition_UnitsInAreaOfPosition(area, i, "Unit", 20, ">=", 1);
            }
        }
        TriggerEffect_QuestVarSet(t + "PossibleReset", 1);
        // failed
        var leftAreaID = CreateTrigger("UtilsFlagLeftArea" + _flagId, false, false);
        // Leaving counts only when a human player has no unit within 25, a wider radius than the
        // 15 used to capture.
        for (var i = 0; i < cNumberPlayers; i++)
        {
            if (IsPlayerHuman(i))
            {
                TriggerCondition_UnitsInAreaOfPosition(area, i, "Unit", 25, "==", 0);
            }
        }
        TriggerEffect_QuestVarSet(t + "LeftArea", 1);
        // Failure needs both LeftArea and PossibleReset at 1, so walking away when no enemy has
        // come within 20 since capture does not reset the flag.
        var failID = CreateTrigger("UtilsFlagFailed" + _flagId, false, false);
        SetTriggerPriority(4);
        TriggerCondition_QuestVarCheck(t + "LeftArea", "==", 1);
        TriggerCondition_QuestVarCheck(t + "PossibleReset", "==", 1);
        // On failure the army is removed, the unit goes to player 0, t and CanSpawn return to 0,
        // the tracker is disabled and the capture trigger is fired to wait for the next capture.
        TriggerEffect_ArmyKill(1, iArmy);
        TriggerEffect_Convert(unitId, 0);
        TriggerEffect_QuestVarSet(t, 0);
        for (var i = 0; i < cNumberPlayers; i++)
        {
            if (IsPlayerHuman(i))
            {
                TriggerEffect_FlareMinimap(i, 2, area, "true");
            }
        }
        TriggerEffect_QuestVarSet(t + "CanSpawn", 0);
        // after fail reset
        TriggerEffect_DisableTrigger(trackerId);
        TriggerEffect_FireEvent(toGetId);
        
        // start of game setup
        SwitchToTrigger(toGetId);
        // These effects attach to the capture trigger: the unit goes to the last player index,
        // cNumberPlayers - 1, and the watchers for tracking, failure, enemies and leaving are
        // fired.
        TriggerEffect_Convert(unitId, cNumberPlayers - 1);
        TriggerEffect_FlareMinimap(1, 2, area, "true");
        TriggerEffect_FireEvent(trackerId);
        TriggerEffect_FireEvent(failID);
        TriggerEffect_FireEvent(enemyUnitsID);
        TriggerEffect_FireEvent(leftAreaID);
        
        // Clearing PossibleReset and LeftArea on each capture means a failure needs fresh
        // evidence; CanSpawn 1 lets the wave triggers set their flags.
        TriggerEffect_QuestVarSet(t + "PossibleReset", 0);
        TriggerEffect_QuestVarSet(t + "LeftArea", 0);
        TriggerEffect_QuestVarSet(t + "CanSpawn", 1);
        
        // completed
        CreateTrigger("UtilsFlagCompletion" + _flagId, true, true);
        // Completion disables the failure watchers before the tracker is fired once more. Nothing
        // re-enables them.
        TriggerCondition_QuestVarCheck(t, ">=", _pointsNeeded);
        // objectiveName doubles as a quest variable set to 1, which the wave triggers test to
        // clear their flags.
        TriggerEffect_QuestVarSet(objectiveName, 1);
        TriggerEffect_DisableTrigger(failID);
        TriggerEffect_DisableTrigger(enemyUnitsID);
        TriggerEffect_DisableTrigger(leftAreaID);
        TriggerEffect_FireEvent(trackerId);
        // The flag unit is destroyed on completion, so it cannot be captured again.
        TriggerEffect_Destroy(unitId);
        // Without ranges from SetupFlagsUtils no wave triggers are made.
        if (_allocations.Count < 1)
        {
            return;
        }
        var waveId = 0;
        var last = new RangeData();
        // The final range runs from one past the last stored range to pointsNeeded - 1; e.g.
        // pointsNeeded 3 with break points [1] gives wave 1 for t 0 to 1 and wave 2 for t 2, and
        // completion fires at 3.
        var lastall = _allocations[_allocations.Count - 1];
        last.RangeFrom = lastall.RangeTo + 1;
        last.RangeTo = _pointsNeeded - 1;
        // The range is added to the shared list and stays there, so the next flag call sees it as
        // the last range: with pointsNeeded 3 it appends 3 to 2 as a further wave.
        _allocations.Add(last);
        foreach (var r in _allocations)
        {
            waveId ++;
            // Clears the wave flag whenever CanSpawn is 0, which the failure trigger sets.
            CreateTrigger(t + "Condition1Wave" + waveId, true, true, true, 4, false, false);
            TriggerCondition_QuestVarCheck(t + "CanSpawn", "==", 0);
            TriggerEffect_QuestVarSet(t + "Wave" + waveId, 0);
            
            CreateTrigger(t + "Condition2Wave" + waveId, true, true, true, 4, false, false);
            TriggerCondition_QuestVarCheck(objectiveName, "==", 1);
            TriggerEffect_QuestVarSet(t + "Wave" + waveId, 0);
            
            // Sets the wave flag to 1 only while the flag is held, the objective is open and t
            // lies within this range.
            CreateTrigger(t + "Turn1WaveAllocation" + waveId, true, true, true, 4, false, false);
            TriggerCondition_QuestVarCheck(t + "CanSpawn", "==", 1);
            TriggerCondition_QuestVarCheck(objectiveName, "==", 0);
            TriggerCondition_QuestVarCheck(t, ">=", r.RangeFrom);
            TriggerCondition_QuestVarCheck(t, "<=", r.RangeTo);
            TriggerEffect_QuestVarSet(t + "Wave" + waveId, 1);
            
            // Tests the same range without the CanSpawn and objective checks and writes 0; it
            // differs from the other wave triggers by passing true as the fifth argument.
            CreateTrigger(t + "Turn2WaveAllocation" + waveId, true, true, true, 4, true, false);
            TriggerCondition_QuestVarCheck(t, ">=", r.RangeFrom);
            TriggerCondition_QuestVarCheck(t, "<=", r.RangeTo);
            TriggerEffect_QuestVarSet(t + "Wave" + waveId, 0);
        }
    }

    /// <summary>
    /// Hold-near-unit variant: the area is a radius around unitId instead of a named area, leaving
    /// needs no enemy presence, and while the flag is held resources are granted on a timer.
    /// Completion keeps the unit.
    /// </summary>
    public void UtilsFlagObjectivesWithResources(string objectiveName, int unitId, string strResource, int amount, float howOften, float radius)
    {
        _flagId ++;
        
        var t = GetTrackName(_flagId);
        CreateArmy(1, objectiveName);
        // The flag unit is made invulnerable at start.
        CreateTrigger("StartUp" + _flagId, true, true, false, 4, false, false);
        TriggerEffect_UnitMakeInvulnerable(unitId, "true");
        
        // normal
        int iArmy = CreateArmy(1, objectiveName);
        var toGetId = CreateTrigger("UtilsFlagToGet" + _flagId, true, true, false, 4, false, true);
        // build area
        for (var i = 0; i < cNumberPlayers; i++)
        {
            if (IsPlayerHuman(i))
            {
                // Capture and leaving both use the same radius around the unit, with no gap
                // between the two.
                TriggerCondition_UnitsInArea(unitId, i, "Unit", radius, ">=", 1);
            }
        }
        // track we are in the area
        var trackerId = CreateTrigger("UtilsFlagTracker" + _flagId, false, false, true);
        SetTriggerPriority(4);
        TriggerCondition_Timer(10);
        TriggerEffect_QuestVarModify(t, "+", 1);
        TriggerEffect_ArmyDeploy(1, iArmy, t, "0, 0, 0", 1, "false");
        // failed
        var leftAreaID = CreateTrigger("UtilsFlagLeftArea" + _flagId, false, false);
        for (var i = 0; i < cNumberPlayers; i++)
        {
            if (IsPlayerHuman(i))
            {
                TriggerCondition_UnitsInArea(unitId, i, "Unit", radius, "==", 0);
            }
        }
        TriggerEffect_QuestVarSet(t + "LeftArea", 1);
        // Failure needs only LeftArea while the objective is still 0; it clears the counter, stops
        // resources and spawning, disables the tracker and re-fires capture.
        var failID = CreateTrigger("UtilsFlagFailed" + _flagId, false, false);
        SetTriggerPriority(4);
        TriggerCondition_QuestVarCheck(t + "LeftArea", "==", 1);
        TriggerCondition_QuestVarCheck(objectiveName, "==", 0);
        TriggerEffect_ArmyKill(1, iArmy);
        TriggerEffect_Convert(unitId, 0);
        TriggerEffect_QuestVarSet(t, 0);
        TriggerEffect_QuestVarSet(t + "Resources", 0);
        TriggerEffect_QuestVarSet(t + "CanSpawn", 0);
        // after fail reset
        TriggerEffect_DisableTrigger(trackerId);
        TriggerEffect_FireEvent(toGetId);
        
        // start of game setup
        SwitchToTrigger(toGetId);
        TriggerEffect_Convert(unitId, cNumberPlayers - 1);
        // Resources switch on with each capture and off with each failure.
        TriggerEffect_QuestVarSet(t + "Resources", 1);
        TriggerEffect_FireEvent(trackerId);
        TriggerEffect_FireEvent(failID);
        TriggerEffect_FireEvent(leftAreaID);
        
        TriggerEffect_QuestVarSet(t + "LeftArea", 0);
        TriggerEffect_QuestVarSet(t + "CanSpawn", 1);
        
        // completed
        CreateTrigger("UtilsFlagCompletion" + _flagId, true, true);
        TriggerCondition_QuestVarCheck(t, ">=", _pointsNeeded);
        TriggerEffect_QuestVarSet(objectiveName, 1);
        // Resources stay at 1 after completion and the failure watchers are disabled, so nothing
        // here stops the grants once the objective is done.
        TriggerEffect_QuestVarSet(t + "Resources", 1);
        TriggerEffect_DisableTrigger(failID);
        TriggerEffect_DisableTrigger(leftAreaID);
        TriggerEffect_FireEvent(trackerId);
        
        // CoopPlayerID falls back to -1 when absent, which is then replaced by 3.
        var coop = VariableGet("CoopPlayerID", -1);
        if (coop == -1)
        {
            Info("No CoopPlayerID specified, defaulting to 3");
            coop = 3;
        }
        var human = IsPlayerHuman(coop);
        if (human)
        {
            // When the coop player is human both players get the reduced amount, rounded with
            // Math.Round's default to-even midpoint rule: 100 becomes 75, 30 (22.5) becomes 22, 10
            // (7.5) becomes 8.
            amount = Convert.ToInt32(Math.Round(amount * 0.75, 0));
        }
        // resources
        CreateTrigger("UtilsFlagResources" + _flagId, true, true, true, 4, false, false);
        TriggerCondition_QuestVarCheck(t + "Resources", "==", 1);
        TriggerCondition_Timer(howOften);
        TriggerEffect_GrantResources(1, strResource, amount);
        if (human)
        {
            TriggerEffect_GrantResources(coop, strResource, amount);
        }
        if (_allocations.Count < 1)
        {
            return;
        }
        // Same final range and wave triggers as UtilsFlagsObjectives, appended to the same shared
        // list.
        var waveId = 0;
        var last = new RangeData();
        var lastall = _allocations[_allocations.Count - 1];
        last.RangeFrom = lastall.RangeTo + 1;
        last.RangeTo = _pointsNeeded - 1;
        _allocations.Add(last);
        foreach (var r in _allocations)
        {
            waveId ++;
            CreateTrigger(t + "Condition1Wave" + waveId, true, true, true, 4, false, false);
            TriggerCondition_QuestVarCheck(t + "CanSpawn", "==", 0);
            TriggerEffect_QuestVarSet(t + "Wave" + waveId, 0);
            
            CreateTrigger(t + "Condition2Wave" + waveId, true, true, true, 4, false, false);
            TriggerCondition_QuestVarCheck(objectiveName, "==", 1);
            TriggerEffect_QuestVarSet(t + "Wave" + waveId, 0);
            
            CreateTrigger(t + "Turn1WaveAllocation" + waveId, true, true, true, 4, false, false);
            TriggerCondition_QuestVarCheck(t + "CanSpawn", "==", 1);
            TriggerCondition_QuestVarCheck(objectiveName, "==", 0);
            TriggerCondition_QuestVarCheck(t, ">=", r.RangeFrom);
            TriggerCondition_QuestVarCheck(t, "<=", r.RangeTo);
            TriggerEffect_QuestVarSet(t + "Wave" + waveId, 1);
            
            CreateTrigger(t + "Turn2WaveAllocation" + waveId, true, true, true, 4, true, false);
            TriggerCondition_QuestVarCheck(t, ">=", r.RangeFrom);
            TriggerCondition_QuestVarCheck(t, "<=", r.RangeTo);
            TriggerEffect_QuestVarSet(t + "Wave" + waveId, 0);
        }
    }

    /// <summary>
    /// Protect-building variant: points accrue while a finished building survives, with one quest
    /// objective completed when it is finished and another failed if it dies. Progress lives in t +
    /// "Start", t + "Stop" and the global didfail.
    /// </summary>
    public void UtilsProtectBuildingFlagWithExtraResources(string objectiveName, int unitId, string strResource, int amount,
                                                         float howOften, int percentDamage)
    {
        _flagId ++;
        
        var t = GetTrackName(_flagId);
        var iArmy = CreateArmy(1, objectiveName);
        CreateTrigger("UtilsFlagStartBuilding" + _flagId, true, true, false, 4, false, false);
        var startTrack = t + "Start";
        var endTrack = t + "Stop";
        // Objective name for this flag number; like the track names it exists only for 1 to 5.
        var wonderObj = GetWonderObjectiveName(_flagId);
        // start
        TriggerCondition_PercentComplete(unitId, "==", 100);
        TriggerCondition_QuestVarCheck("didfail", "==", 0);
        TriggerCondition_QuestVarCheck(startTrack, "==", 0);
        TriggerEffect_QuestVarSet(startTrack, 1);
        TriggerEffect_QuestObjectiveComplete(_flagQuestId, wonderObj);
        // flag
        CreateTrigger("UtilsFlagTrackDefenseTime" + _flagId, true, true, true, 4, false, false);
        TriggerCondition_QuestVarCheck(startTrack, "==", 1);
        TriggerCondition_Timer(10);
        TriggerCondition_QuestVarCheck("didfail", "==", 0);
        // The check t < pointsNeeded stops counting at the target, so t ends exactly at
        // pointsNeeded.
        TriggerCondition_QuestVarCheck(t, "<", _pointsNeeded);
        TriggerEffect_QuestVarModify(t, "+", 1);
        TriggerEffect_ArmyDeploy(1, iArmy, t, "0, 0, 0", 1, "false");
        // completed
        CreateTrigger("UtilsFlagCompletion" + _flagId, true, true, false, 4, false, false);
        TriggerCondition_QuestVarCheck(t, ">=", _pointsNeeded);
        TriggerEffect_QuestVarSet(objectiveName, 1);
        // Setting Stop ends the failure watch, resource grants and wave allocation for this
        // building.
        TriggerEffect_QuestVarSet(endTrack, 1);
        // failed
        CreateTrigger("UtilsFlagFailTrack" + _flagId, true, true, false, 4, false, false);
        TriggerCondition_QuestVarCheck(startTrack, "==", 1);
        TriggerCondition_QuestVarCheck(endTrack, "==", 0);
        // Death counts only between start and stop; it sets the global didfail, which halts start,
        // counting, resources and waves for every building set up by this method.
        TriggerCondition_IsDead(unitId);
        TriggerEffect_QuestVarSet(endTrack, 1);
        TriggerEffect_QuestVarSet("didfail", 1);
        TriggerEffect_QuestObjectiveFail(_flagQuestId, "FailProtect");
        // resources
        CreateTrigger("UtilsFlagResources" + _flagId, true, true, true, 4, false, false);
        TriggerCondition_QuestVarCheck(startTrack, "==", 1);
        TriggerCondition_QuestVarCheck(endTrack, "==", 0);
        TriggerCondition_QuestVarCheck("didfail", "==", 0);
        TriggerCondition_Timer(howOften);
        // Resources come only while the building's damage is at most percentDamage; e.g. with 50
        // none are granted once it is more than half damaged.
        TriggerCondition_PercentDamaged(unitId, "<=", percentDamage);
        TriggerEffect_GrantResources(1, strResource, amount);
        // As in the other flag methods, no waves are made without ranges, and the final range is
        // again added to the shared list.
        if (_allocations.Count < 1)
        {
            return;
        }
        var waveId = 0;
        var last = new RangeData();
        var lastall = _allocations[_allocations.Count - 1];
        last.RangeFrom = lastall.RangeTo + 1;
        last.RangeTo = _pointsNeeded - 1;
        _allocations.Add(last);
        foreach (var r in _allocations)
        {
            waveId ++;
            // The wave flag clears when the objective is complete, or once a protected building is
            // lost (the shared didfail).
            CreateTrigger(t + "ConditionWave" + waveId, true, true, true, 4, false, true);
            TriggerCondition_QuestVarCheck(objectiveName, "==", 1);
            TriggerEffect_QuestVarSet(t + "Wave" + waveId, 0);
            
            CreateTrigger(t + "Condition2Wave" + waveId, true, true, true, 4, false, true);
            TriggerCondition_QuestVarCheck("didfail", "==", 1);
            TriggerEffect_QuestVarSet(t + "Wave" + waveId, 0);
            
            // Waves are set only between start and stop and while didfail is 0.
            CreateTrigger(t + "Turn1WaveAllocation" + waveId, true, true, true, 4, false, false);
            TriggerCondition_QuestVarCheck("didfail", "==", 0);
            TriggerCondition_QuestVarCheck(startTrack, "==", 1);
            TriggerCondition_QuestVarCheck(endTrack, "==", 0);
            TriggerCondition_QuestVarCheck(t, ">=", r.RangeFrom);
            TriggerCondition_QuestVarCheck(t, "<=", r.RangeTo);
            TriggerEffect_QuestVarSet(t + "Wave" + waveId, 1);
            
            CreateTrigger(t + "Turn2WaveAllocation" + waveId, true, true, true, 4, true, false);
            TriggerCondition_QuestVarCheck(t, ">=", r.RangeFrom);
            TriggerCondition_QuestVarCheck(t, "<=", r.RangeTo);
            TriggerEffect_QuestVarSet(t + "Wave" + waveId, 0);
        }
    }

    /// <summary>
    /// Uses the same flag numbers as GetTrackName, so flag N's build objective and counter share a
    /// letter; numbers outside 1 to 5 throw.
    /// </summary>
    public string GetWonderObjectiveName(int flagId)
    {
        switch (flagId)
        {
            case 1:
                return "BuildWonderA";
            case 2:
                return "BuildWonderB";
            case 3:
                return "BuildWonderC";
            case 4:
                return "BuildWonderD";
            case 5:
                return "BuildWonderE";
            default:
                throw new Exception("Needs more capture units");
        }
    }
    #endregion
    #region Overrides
    /// <summary>
    /// Every overload forwards to Core_MakeCampInArea with false as its seventh argument; shorter
    /// ones fill the rest with null grouping and quest variable, zero offsets, no rotation, and -1
    /// for MaintainCount and nPredefinedArmyID.
    /// </summary>
    public int UtilsCA_MakeCampInArea(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, Class cSpawnerClass, Area spawnArea, float nEdgeDist, float nClassDist, string strCampGrouping, float offsetX, float offsetZ, bool bRotate, string strReqQuestVar, int MaintainCount, int nPredefinedArmyID)
    {
        return Core_MakeCampInArea(playerID, strFactoryUnit, strDeployUnit, nStartDelay, nSpawnInterval, strTargetLoc, false, cSpawnerClass, spawnArea, nEdgeDist, nClassDist, strCampGrouping, offsetX, offsetZ, bRotate, strReqQuestVar, MaintainCount, nPredefinedArmyID);
    }
    public int UtilsCA_MakeCampInArea(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, Class cSpawnerClass, Area spawnArea, float nEdgeDist, float nClassDist, string strCampGrouping, float offsetX, float offsetZ, bool bRotate, string strReqQuestVar, int MaintainCount)
    {
        return Core_MakeCampInArea(playerID, strFactoryUnit, strDeployUnit, nStartDelay, nSpawnInterval, strTargetLoc, false, cSpawnerClass, spawnArea, nEdgeDist, nClassDist, strCampGrouping, offsetX, offsetZ, bRotate, strReqQuestVar, MaintainCount, -1);
    }
    public int UtilsCA_MakeCampInArea(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, Class cSpawnerClass, Area spawnArea, float nEdgeDist, float nClassDist, string strCampGrouping, float offsetX, float offsetZ, bool bRotate)
    {
        return Core_MakeCampInArea(playerID, strFactoryUnit, strDeployUnit, nStartDelay, nSpawnInterval, strTargetLoc, false, cSpawnerClass, spawnArea, nEdgeDist, nClassDist, strCampGrouping, offsetX, offsetZ, bRotate, null, -1, -1);
    }
    /// <summary>
    /// Takes strReqQuestVar and MaintainCount but no grouping, offsets or rotation.
    /// </summary>
    public int UtilsCA_MakeCampInArea(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, Class cSpawnerClass, Area spawnArea, float nEdgeDist, float nClassDist, string strReqQuestVar, int MaintainCount)
    {
        return Core_MakeCampInArea(playerID, strFactoryUnit, strDeployUnit, nStartDelay, nSpawnInterval, strTargetLoc, false, cSpawnerClass, spawnArea, nEdgeDist, nClassDist, null, 0, 0, false, strReqQuestVar, MaintainCount, -1);
    }
    /// <summary>
    /// Shortest form: every optional value takes its default.
    /// </summary>
    public int UtilsCA_MakeCampInArea(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, Class cSpawnerClass, Area spawnArea, float nEdgeDist, float nClassDist)
    {
        return Core_MakeCampInArea(playerID, strFactoryUnit, strDeployUnit, nStartDelay, nSpawnInterval, strTargetLoc, false, cSpawnerClass, spawnArea, nEdgeDist, nClassDist, null, 0, 0, false, null, -1, -1);
    }
    #endregion
}
