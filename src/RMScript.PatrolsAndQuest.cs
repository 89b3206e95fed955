/*
 * Spawns enemy unit groups as patrols or repeating waves, and sets up a quest scenario map along
 * with its AI difficulty. Every spawn helper ends in Core_SpawnGroup. It creates or reuses an army
 * and builds a deploy trigger, a timing trigger and a movement trigger, all tagged with the shared
 * m_CurrentGroupIndex. Main loads the scenario and then calls PostInitSetup. PostInitSetup reads
 * the REPEAT/ELITE/LEGENDARY flags and runs CommonMapSetup for lighting and enemy tuning. It then
 * sets up flag objectives, solo or coop bonuses, and five levels of conditional waves for players
 * 3, 4 and 5.
 */
using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap
{ 
  /// <summary>
  /// Wraps one unit type and count in a one-entry UnitDataSet list and forwards to the list
  /// overload, which spawns a single non-looping patrol group.
  /// </summary>
  public int UtilsWA_SpawnPatrol(float nDelay, int nPlayer, string strUnitType, int nUnitCount, List<string> SpawnLocList, List<string> PatrolLocList)
  {
    List<UnitDataSet> UnitData = new List<UnitDataSet>();
    UnitData.Add(new UnitDataSet(strUnitType, nUnitCount) );
    return UtilsWA_SpawnPatrol(nDelay, nPlayer, UnitData, SpawnLocList, PatrolLocList);
  }

  /// <summary>
  /// Same as the overload above, but the UnitDataSet also carries nUnitMaintainCount.
  /// </summary>
  public int UtilsWA_SpawnPatrol(float nDelay, int nPlayer, string strUnitType, int nUnitCount, int nUnitMaintainCount, List<string> SpawnLocList, List<string> PatrolLocList)
  {
    List<UnitDataSet> UnitData = new List<UnitDataSet>();
    UnitData.Add( new UnitDataSet(strUnitType, nUnitCount, nUnitMaintainCount) );
    return UtilsWA_SpawnPatrol(nDelay, nPlayer, UnitData, SpawnLocList, PatrolLocList);
  }
  /// <summary>
  /// Spawns one patrol group at a spawn location picked at random from SpawnLocList. It returns the
  /// deploy trigger ID from Core_SpawnGroup, not an army ID.
  /// </summary>
  public int UtilsWA_SpawnPatrol(float nDelay, int nPlayer, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> PatrolLocList)
  {
    int SpawnLocCount = SpawnLocList.Count;
    // Draws an index bounded by 0 and the list count minus one, so each entry of SpawnLocList can
    // be picked.
    int SpawnLocIndex = RandInt(0, SpawnLocCount - 1);
    string SpawnLocName = SpawnLocList[SpawnLocIndex];

    // Loop interval 0 together with bPatrol true takes Core_SpawnGroup's delay-only branch, so the
    // group deploys once after nDelay. The null drop-off arguments leave drop-off off, and -1
    // makes a new army.
    return Core_SpawnGroup(nDelay, nPlayer, UnitData, SpawnLocName, PatrolLocList, 0, false, true, null, null, null, -1);
  }
  /// <summary>
  /// Forwards with WaveLoopInterval 0. Core_SpawnGroup then uses its delay-only branch for each
  /// group, so none of them repeat.
  /// </summary>
  public int UtilsWA_ConditionalSpawnPatrol(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval,
  Action<int> ConditionalAction, List<string> SpawnLocList, List<string> PatrolLocList)
  {
    return UtilsWA_ConditionalSpawnPatrolLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, ConditionalAction, SpawnLocList, PatrolLocList, 0);
  }

  /// <summary>
  /// Single-group shortcut: one group with no spacing and no looping, and ConditionalAction is
  /// still invoked once for it.
  /// </summary>
  public int UtilsWA_ConditionalSpawnPatrol(float nDelay, int nPlayer, List<UnitDataSet> UnitData,
  Action<int> ConditionalAction, List<string> SpawnLocList, List<string> PatrolLocList)
  {
    return UtilsWA_ConditionalSpawnPatrolLoop(nDelay, nPlayer, UnitData, 1, 0.0f, ConditionalAction, SpawnLocList, PatrolLocList, 0);
  }

  /// <summary>
  /// Wraps one unit type, count and maintain count in a list and forwards to the looping list
  /// overload.
  /// </summary>
  public int UtilsWA_SpawnPatrolLoop(float nDelay, int nPlayer, string strUnitType, int nUnitCount, int nUnitMaintainCount,
  List<string> SpawnLocList, List<string> PatrolLocList, float WaveLoopInterval)
  {
    List<UnitDataSet> UnitData = new List<UnitDataSet>();
    UnitData.Add( new UnitDataSet(strUnitType, nUnitCount, nUnitMaintainCount) );
    return UtilsWA_SpawnPatrolLoop(nDelay, nPlayer, UnitData, SpawnLocList, PatrolLocList, WaveLoopInterval);
  }

  /// <summary>
  /// Spawns nGroupCount groups, and each one redeploys every WaveLoopInterval seconds when that
  /// value is above 0. Right after each group is built, ConditionalAction gets its deploy trigger
  /// ID, so the caller can attach extra conditions to that trigger. Only the last group's trigger
  /// ID is returned. With nGroupCount 0 no group is made and 0 is returned.
  /// </summary>
  public int UtilsWA_ConditionalSpawnPatrolLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval,
  Action<int> ConditionalAction, List<string> SpawnLocList, List<string> PatrolLocList, float WaveLoopInterval)
  {
    int SpawnGroupId = 0;

    for (int i = 0 ; i < nGroupCount ; i++)
    {
      // Staggers group start times. For example, nDelay 10, interval 5 and three groups give
      // delays of 10, 15 and 20.
      float nTempDelay = nDelay + ( nGroupInterval * i );
      int SpawnLocCount = SpawnLocList.Count;
      // Each group draws its own random spawn location, so groups in one call can start at
      // different places.
      int SpawnLocIndex = RandInt(0, SpawnLocCount - 1);
      string SpawnLocName = SpawnLocList[SpawnLocIndex];
      // bLoopArmyCheck is true here, unlike the one-shot patrol above. It is passed on to the LOOP
      // trigger.
      SpawnGroupId = Core_SpawnGroup(nTempDelay, nPlayer, UnitData, SpawnLocName, PatrolLocList, WaveLoopInterval, true, true, null, null, null, -1);

      // A null callback is allowed and is simply skipped.
      if ( ConditionalAction != null)
      {
        ConditionalAction(SpawnGroupId);
      }
    }
    // Earlier groups' trigger IDs are overwritten in the loop. Callers that need each ID must
    // collect them inside ConditionalAction.
    return SpawnGroupId;
  }

  /// <summary>
  /// Single-group looping shortcut: one group, no stagger.
  /// </summary>
  public int UtilsWA_SpawnPatrolLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData,
  List<string> SpawnLocList, List<string> PatrolLocList, float WaveLoopInterval)
  {
    return UtilsWA_SpawnPatrolLoop(nDelay, nPlayer, UnitData, 1, 0.0f, SpawnLocList, PatrolLocList, WaveLoopInterval);
  }

  /// <summary>
  /// Same loop as UtilsWA_ConditionalSpawnPatrolLoop but with no per-group callback. Only the last
  /// group's deploy trigger ID is returned.
  /// </summary>
  public int UtilsWA_SpawnPatrolLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval,
  List<string> SpawnLocList, List<string> PatrolLocList, float WaveLoopInterval)
  {
    int SpawnGroupId = 0;

    for (int i = 0; i < nGroupCount; i++)
    {
      float nTempDelay = nDelay + (nGroupInterval * i);
      int SpawnLocCount = SpawnLocList.Count;
      int SpawnLocIndex = RandInt(0, SpawnLocCount - 1);
      string SpawnLocName = SpawnLocList[SpawnLocIndex];
      SpawnGroupId = Core_SpawnGroup(nTempDelay, nPlayer, UnitData, SpawnLocName, PatrolLocList, WaveLoopInterval, true, true, null, null, null, -1);
    }
    return SpawnGroupId;
  }

  /// <summary>
  /// Builds the triggers for one spawn group and returns the deploy trigger's ID. It creates an
  /// army unless PredefinedArmyID is 0 or greater, then adds a DEPLOY2 trigger. Timing comes from
  /// one of three branches: delay only, delay plus loop, or a timer condition on the deploy trigger
  /// itself. It then adds a MOVEMENT trigger chained to the deploy trigger and, optionally, a
  /// DROPOFF trigger chained to the movement trigger. m_CurrentGroupIndex tags every trigger and
  /// army name of this group and moves on by one per call.
  /// </summary>
  private int Core_SpawnGroup(float nDelay, int nPlayer, List<UnitDataSet> UnitData, string strSpawnLoc, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck, bool bPatrol, List<UnitDataSet> DropOffUnitData, string strDropLoc, string strAttackLoc, int PredefinedArmyID)
  {
    UtilsAH_InitAttackManagement();

    // Any negative PredefinedArmyID means "create a fresh army". Zero or above reuses that army.
    int Army = PredefinedArmyID;

    if (Army < 0)
    {
      // The group index in the name makes each created army name differ from the others made by
      // this method.
      Army = CreateArmy( nPlayer, "Enemy_SpawnedUnits_" + m_CurrentGroupIndex );
    }

    int DeployTrigger = UtilsAH_AddTrigger_DEPLOY2(Army, nPlayer, UnitData, strSpawnLoc, m_CurrentGroupIndex);

    // Branch order matters. A patrol with no loop interval gets just a delay trigger. Any positive
    // loop interval, patrol or not, gets a delay and a loop. Only a non-patrol, non-looping group
    // with a positive delay falls to the timer condition. A non-patrol, non-looping group with
    // nDelay 0 gets no timing trigger here.
    if ( bPatrol && nWaveLoopInterval <= 0 )
    {
      UtilsAH_AddTrigger_DELAY(nDelay, DeployTrigger, m_CurrentGroupIndex);
    }
    else if (nWaveLoopInterval > 0)
    {
      // The delay trigger handles the first deployment. The LOOP trigger then redeploys the same
      // army every nWaveLoopInterval seconds.
      UtilsAH_AddTrigger_DELAY(nDelay, DeployTrigger, m_CurrentGroupIndex);
      UtilsAH_AddTrigger_LOOP(nWaveLoopInterval, DeployTrigger, m_CurrentGroupIndex, Army, nPlayer, bLoopArmyCheck);
    }
    else if ( nDelay > 0.0f )
    {
      // Makes the deploy trigger current so the timer condition is attached to it, rather than to
      // a separate delay trigger.
      SwitchToTrigger(DeployTrigger);

      TriggerCondition_Timer(nDelay);
    }

    bool bUseDropOff = false;

    // Drop-off needs all three values. If any one is null the group just moves along
    // TargetLocList.
    if( DropOffUnitData != null && strDropLoc != null && strAttackLoc != null )
    {
      bUseDropOff = true;
    }

    // The movement trigger is chained after the deploy trigger. bUseDropOff is passed so the
    // movement setup knows a drop-off will follow.
    int MovementTrigger = UtilsAH_AddTrigger_MOVEMENT(Army, nPlayer, TargetLocList, bPatrol, DeployTrigger, m_CurrentGroupIndex, strSpawnLoc, bUseDropOff);

    if (bUseDropOff)
    {
      int DropOffArmy = CreateArmy( nPlayer, "Enemy_DropOffUnits_" + m_CurrentGroupIndex );

      UtilsAH_AddTrigger_DROPOFF(Army, DropOffArmy, nPlayer, DropOffUnitData, strDropLoc, strAttackLoc, MovementTrigger, m_CurrentGroupIndex);
    }

    // Incremented only after all of this group's triggers are created, so they all share one
    // index. The next call starts a fresh one.
    m_CurrentGroupIndex++;

    // Callers treat this deploy trigger ID as the group handle, for example to add extra
    // conditions to it.
    return DeployTrigger;
  }

  /// <summary>
  /// Shared setup for every difficulty. It sets lighting or a day-night cycle, tunes each
  /// configured enemy team, and then changes guardian stats.
  /// </summary>
  private void CommonMapSetup(bool bIsREPEAT, bool bIsELITE, bool bIsLEGENDARY)
  {
    // lighting
    if (VariableGet("UseDayNigthCycle", false))
    {
      SetDayNigthCycle(bIsREPEAT);
    }
    else
    {
      SetMapLighting(bIsREPEAT);
    }

    // AI
    string enemyTeam = VariableGet("EnemyTeamID", string.Empty);
    try
    {
      if (!string.IsNullOrEmpty(enemyTeam))
      {
        // EnemyTeamID is a comma-separated list of team numbers starting at 1. Each is lowered by
        // one, so "2,3" sets up teams 1 and 2.
        string[] enemyTeams = enemyTeam.Split(',');
        if (enemyTeams.Length > 0)
        {
          foreach (string team in enemyTeams)
          {
            // Convert.ToInt32 throws on text that is not a number or is out of int range. The
            // catch below then handles it.
            int enemyTeamNum = Convert.ToInt32(team) - 1;
            SetupAiEnemy(bIsREPEAT, bIsELITE, bIsLEGENDARY, enemyTeamNum);
          }
        }
        else
        {
          throw new Exception("Invalid EnemyTeamID");
        }
      }
      else
      {
        throw new Exception("Invalid EnemyTeamID");
      }
    }
    catch (Exception)
    {
      // Any failure, including an empty EnemyTeamID, falls back to team 1. Teams already set up
      // before a failing entry stay set up, and team 1 is then set up again.
      Info("There wasn't a vaild EnemyTeamID");
      SetupAiEnemy(bIsREPEAT, bIsELITE, bIsLEGENDARY, 1);
    }

    // Runs whatever the EnemyTeamID outcome, because it is outside the try block.
    ModifyGuardians(bIsLEGENDARY);
  }

  /// <summary>
  /// Per-team enemy tuning: DPS handlers and the market for every difficulty, plus extra boosts
  /// only on repeats.
  /// </summary>
  void SetupAiEnemy(bool bIsREPEAT, bool bIsELITE, bool bIsLEGENDARY, int teamId)
  {
    AddDPSHandlers(bIsREPEAT, bIsELITE, bIsLEGENDARY, teamId);

    // ------------ MARKET
    AddMarketManager(bIsREPEAT, bIsLEGENDARY, teamId);

    // ELITE and LEGENDARY boosts only take effect here if IsREPEAT is also set.
    if (bIsREPEAT)
    {
      // ------------ SPECIAL ENEMY BOOST
      AddSpecialEnemyBoosts(bIsELITE, bIsLEGENDARY, teamId);
    }
  }

  /// <summary>
  /// Changes player 0 guardian units. LEGENDARY changes only the raider chief and returns early.
  /// Every other difficulty changes the other four unit types instead.
  /// </summary>
  void ModifyGuardians(bool bIsLEGENDARY)
  {
    if (bIsLEGENDARY)
    {
      UtilsCT_ModifyUnitHealth (0, "Nugget_Npc_RaiderChief", 1200, 0);
      UtilsCT_ModifyUnitMeleeDPS(0, "Nugget_Npc_RaiderChief", 2.0f, 1.0f, 1.0f, 1.0f);
      return;
    }

    // Non-legendary guardians. The Hippikon gets a larger health value than the other three, which
    // share 800.
    UtilsCT_ModifyUnitHealth (0, "Nugget_Npc_Hippikon", 2500, 0);
    UtilsCT_ModifyUnitMeleeDPS(0, "Nugget_Npc_Hippikon", 2.0f, 2.0f, 2.0f, 1.0f);

    UtilsCT_ModifyUnitHealth (0, "Nugget_Npc_GuardWolf", 800, 0);
    UtilsCT_ModifyUnitMeleeDPS(0, "Nugget_Npc_GuardWolf", 2.0f, 2.0f, 2.0f, 1.0f);

    UtilsCT_ModifyUnitHealth (0, "Nugget_Npc_BanditArcher", 800, 0);
    UtilsCT_ModifyUnitMeleeDPS(0, "Nugget_Npc_BanditArcher", 2.0f, 2.0f, 2.0f, 1.0f);

    UtilsCT_ModifyUnitHealth (0, "Nugget_Npc_BadariSlinger", 800, 0);
    UtilsCT_ModifyUnitMeleeDPS(0, "Nugget_Npc_BadariSlinger", 2.0f, 2.0f, 2.0f, 1.0f);
  }

  private void SetMapLighting(bool bIsREPEAT)
  {
    // ----- LIGHTING -----
    // random == no "lighting" variable specified
    string lightSet = VariableGet("lighting", "");
    // An explicit "lighting" variable always wins. With no value and no REPEAT flag, no lighting
    // set is applied at all.
    if (string.IsNullOrEmpty(lightSet))
    {
      if (bIsREPEAT)
      {
        switch (RandInt(1, 4))
        {
          case 1:
            // Region is compared ignoring case, so "minoan crete" also selects the Minoan morning
            // set.
            lightSet = string.Equals(region, "Minoan Crete", StringComparison.OrdinalIgnoreCase) ? "MinoanMorning" : "Morning";
            break;
          case 2:
            lightSet = "Noon";
            break;
          case 3:
            lightSet = "Afternoon";
            break;
          case 4:
            lightSet = "Evening";
            break;
          default:
            // Reached only if RandInt returns something outside 1 to 4. The value is then passed
            // on to SetLightingSet as is.
            lightSet = "INVALID";
            break;
        }

        Info("SetMapLighting: Random: LightSet:[" + lightSet + "]");
        SetLightingSet(lightSet);
      }
    }
    else
    {
      Info("SetMapLighting: NonRandom: LightSet:[" + lightSet + "]");
      SetLightingSet(lightSet);
    }
  }

  private void SetDayNigthCycle(bool bIsREPEAT)
  {
    // Non-repeat runs always start at time of day 1. Repeats start at a random value bounded by 1
    // and 4.
    int tod = bIsREPEAT ? RandInt(1, 4) : 1;
    Info("SetDayNigthCycle: StartingTod:[" + tod + "]");
    UtilsCT_StartDayNightCycle(tod, 120f, 230f, 350f);
  }

  /// <summary>
  /// Only the fourth argument varies: 800 for LEGENDARY, 500 for REPEAT, 350 otherwise. LEGENDARY
  /// is checked first, so it overrides REPEAT.
  /// </summary>
  private void AddMarketManager(bool bIsREPEAT, bool bIsLEGENDARY, int nTeam)
  {
    if (bIsLEGENDARY)
    {
      UtilsEC_AddMarketManager(nTeam, 1500, 1000, -1000, 800, 20);
    }
    else if (bIsREPEAT)
    {
      UtilsEC_AddMarketManager(nTeam, 1500, 1000, -1000, 500, 20);
    }
    else
    {
      UtilsEC_AddMarketManager(nTeam, 1500, 1000, -1000, 350, 20);
    }
  }

  /// <summary>
  /// For every non-human player on nTeam, this lowers melee and ranged DPS. It then registers
  /// stepped DPS toggles keyed to integer thresholds, one set for each human player. The size of
  /// the cut and the steps depend on difficulty.
  /// </summary>
  private void AddDPSHandlers(bool bIsREPEAT, bool bIsELITE, bool bIsLEGENDARY, int nTeam)
  {
    // Starts at 1, so player 0 is never tuned. The inner loop over humans starts at 0.
    for (int i = 1; i < cNumberPlayers; i++)
    {
      if (GetPlayerTeam(i) != nTeam)
      {
        continue;
      }
      if (IsPlayerHuman(i))
      {
        continue;
      }

      Info("SetEnemyDPSHandlers: player:[" + i + "] team: [" + nTeam + "]");

      List<string> MeleeList = UtilsCH_GetMilitaryByAttackType(i, UnitAttackInfo.Melee);
      List<string> RangedList = UtilsCH_GetMilitaryByAttackType(i, UnitAttackInfo.Ranged);

      // The base DPS change sits inside this loop, so it runs once per human. With a coop human
      // present it is applied twice to the same AI player.
      for (int j = 0; j < cNumberPlayers; j++)
      {
        if (IsPlayerHuman(j))
        {
          // LEGENDARY: a -0.2 base, then steps of 0.1 at 30, 40 and 50 and 0.2 at 80, 120, 160 and
          // 180. The steps add up to 1.1 per list. The last bool matches the list: true for melee,
          // false for ranged.
          if (bIsLEGENDARY)
          {
            // -20% DPS
            UtilsCT_ModifyUnitDPS(i, MeleeList, -0.2f, -0.2f, -0.2f, -0.2f, true);
            UtilsCT_ModifyUnitDPS(i, RangedList, -0.2f, -0.2f, -0.2f, -0.2f, false);
            // 10% increases
            UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeList, i, j, 30, true);
            UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeList, i, j, 40, true);
            UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeList, i, j, 50, true);
            // 20% increases
            UtilsCT_SetDPSPopCheckToggle(0.2f, MeleeList, i, j, 80, true);
            UtilsCT_SetDPSPopCheckToggle(0.2f, MeleeList, i, j, 120, true);
            UtilsCT_SetDPSPopCheckToggle(0.2f, MeleeList, i, j, 160, true);
            UtilsCT_SetDPSPopCheckToggle(0.2f, MeleeList, i, j, 180, true);

            // 10% increases
            UtilsCT_SetDPSPopCheckToggle(0.1f, RangedList, i, j, 30, false);
            UtilsCT_SetDPSPopCheckToggle(0.1f, RangedList, i, j, 40, false);
            UtilsCT_SetDPSPopCheckToggle(0.1f, RangedList, i, j, 50, false);
            // 20% increases
            UtilsCT_SetDPSPopCheckToggle(0.2f, RangedList, i, j, 80, false);
            UtilsCT_SetDPSPopCheckToggle(0.2f, RangedList, i, j, 120, false);
            UtilsCT_SetDPSPopCheckToggle(0.2f, RangedList, i, j, 160, false);
            UtilsCT_SetDPSPopCheckToggle(0.2f, RangedList, i, j, 180, false);
          }
          else if (bIsREPEAT)
          {
            // -20% DPS for repeats, -50% DPS for elites
            float dpsDebuff = -0.2f;
            // REPEAT steps are 0.1 at 30, 0.05 at 40 and 50, and 0.1 at 80, 120 and 160, adding up
            // to 0.5. ELITE only deepens the base cut from -0.2 to -0.5.
            if (bIsELITE) { dpsDebuff = -0.5f; }
            UtilsCT_ModifyUnitDPS(i, MeleeList, dpsDebuff, dpsDebuff, dpsDebuff, dpsDebuff, true);
            UtilsCT_ModifyUnitDPS(i, RangedList, dpsDebuff, dpsDebuff, dpsDebuff, dpsDebuff, false);
            // 10% increases
            UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeList, i, j, 30, true);
            // 5% increases
            UtilsCT_SetDPSPopCheckToggle(0.05f, MeleeList, i, j, 40, true);
            UtilsCT_SetDPSPopCheckToggle(0.05f, MeleeList, i, j, 50, true);
            // 10% increases
            UtilsCT_SetDPSPopCheckToggle(0.1f, RangedList, i, j, 30, false);
            // 5% increases
            UtilsCT_SetDPSPopCheckToggle(0.05f, RangedList, i, j, 40, false);
            UtilsCT_SetDPSPopCheckToggle(0.05f, RangedList, i, j, 50, false);
            // 10% increases
            UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeList, i, j, 80, true);
            UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeList, i, j, 120, true);
            UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeList, i, j, 160, true);
            UtilsCT_SetDPSPopCheckToggle(0.1f, RangedList, i, j, 80, false);
            UtilsCT_SetDPSPopCheckToggle(0.1f, RangedList, i, j, 120, false);
            UtilsCT_SetDPSPopCheckToggle(0.1f, RangedList, i, j, 160, false);
          }
          else
          {
            // -30% DPS
            UtilsCT_ModifyUnitDPS(i, MeleeList, -0.3f, -0.3f, -0.3f, -0.3f, true);
            // Default difficulty: a -0.3 base, then 0.1 at 40, 0.05 at 50 and 60, and 0.1 at 70,
            // adding up to 0.3 per list.
            UtilsCT_ModifyUnitDPS(i, RangedList, -0.3f, -0.3f, -0.3f, -0.3f, false);
            // 10% increases
            UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeList, i, j, 40, true);
            // 5% increases
            UtilsCT_SetDPSPopCheckToggle(0.05f, MeleeList, i, j, 50, true);
            UtilsCT_SetDPSPopCheckToggle(0.05f, MeleeList, i, j, 60, true);
            // 10% increases
            UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeList, i, j, 70, true);
            // 10% increases
            UtilsCT_SetDPSPopCheckToggle(0.1f, RangedList, i, j, 40, false);
            // 5% increases
            UtilsCT_SetDPSPopCheckToggle(0.05f, RangedList, i, j, 50, false);
            UtilsCT_SetDPSPopCheckToggle(0.05f, RangedList, i, j, 60, false);
            // 10% increases
            UtilsCT_SetDPSPopCheckToggle(0.1f, RangedList, i, j, 70, false);
          }
        }
      }
    }
  }

  /// <summary>
  /// Shortcut that always includes the research-speed upgrades.
  /// </summary>
  private void AddSpecialEnemyBoosts(bool bIsELITE, bool bIsLEGENDARY,
    int nTeam)
  {
    AddSpecialEnemyBoosts(bIsELITE, bIsLEGENDARY, nTeam, true);
  }

  private void AddSpecialEnemyBoosts(bool bIsELITE, bool bIsLEGENDARY,
    int nTeam, bool upgradeTech)
  {
    // Same AI filter as AddDPSHandlers: players 1 and up on nTeam that are not human.
    for (int nPlayer = 1; nPlayer < cNumberPlayers; nPlayer++)
    {
      if (GetPlayerTeam(nPlayer) != nTeam)
      {
        continue;
      }
      if (IsPlayerHuman(nPlayer))
      {
        continue;
      }

      // -------------- fortress boosts
      UtilsCT_ModifyUnitHealth(nPlayer, UtilsCH_GetFortress(nPlayer), 15000, 0);


      // Fortress health applies to every difficulty that reaches here. The ranged DPS boost for
      // the fortress is LEGENDARY-only.
      if (bIsLEGENDARY)
      {
        UtilsCT_ModifyUnitRangedDPS(nPlayer, UtilsCH_GetFortress(nPlayer), 0f, 0.5f, 0.5f, 0.5f);
      }

      // -------------- guard tower boosts
      if (bIsLEGENDARY)
      {
        UtilsCT_ModifyUnitHealth(nPlayer, UtilsCH_GetGuardtower(nPlayer), 5000, 0);
        UtilsCT_ModifyUnitRangedDPS(nPlayer, UtilsCH_GetGuardtower(nPlayer), 0f, 0.5f, 0.5f, 0.5f);
      }

      // The SetWallsAndTowersToAgeS variable takes precedence. ELITE or LEGENDARY activate the age
      // 1 to 4 wall and tower techs only when it is off. The non-short-circuit | gives the same
      // result as ||.
      if (VariableGet("SetWallsAndTowersToAgeS", false))
      {
        SetWallsAndTowersToAgeS(nPlayer);
      }
      else if (bIsELITE | bIsLEGENDARY)
      {
        // The player number in the trigger name keeps each AI player's trigger name distinct.
        CreateTrigger("p" + nPlayer + "setWallsAndTowersToAge4", true, true);
        for (int age = 1; age <= 4; age++)
        {
          TriggerEffect_SetTechStatus(nPlayer, UtilsCH_GetMiscTechByTypeAndAge(nPlayer, MiscTechType.TechWAL, age),
            (int)TECH_STATUS.TECH_STATUS_ACTIVE);
          TriggerEffect_SetTechStatus(nPlayer, UtilsCH_GetMiscTechByTypeAndAge(nPlayer, MiscTechType.TechTOW, age),
            (int)TECH_STATUS.TECH_STATUS_ACTIVE);
        }
      }

      // ----- TECH SPEED -----
      if (upgradeTech)
      {
        // Increase research speed so that Enemy can reach high levels of technology by the end of the game.
        float atConI = 480f;
        float atConII = 900f;
        float atConIII = 1200f;
        float atConIV = 1800f;
        if (bIsLEGENDARY)
        {
          // LEGENDARY halves each research target, for example 480 to 240 and 1800 to 900, so
          // enemies reach each tech level in half the time.
          atConI = 240f;
          atConII = 450f;
          atConIII = 600f;
          atConIV = 900f;
        }

        TechLevelSet levelI = new TechLevelSet(1);
        TechLevelSet levelII = new TechLevelSet(2);
        TechLevelSet levelIII = new TechLevelSet(3);
        TechLevelSet levelIV = new TechLevelSet(4);

        UtilsCH_UpgradeTech(nPlayer, levelI, atConI, true);
        UtilsCH_UpgradeTech(nPlayer, levelII, atConII, true);
        UtilsCH_UpgradeTech(nPlayer, levelIII, atConIII, true);
        UtilsCH_UpgradeTech(nPlayer, levelIV, atConIV, true);
      }
    }
  }

  /// <summary>
  /// Activates a fixed set of wall and tower tech IDs for one player. Civ_Aegyptus gets its own
  /// three IDs in place of the shared three.
  /// </summary>
  private void SetWallsAndTowersToAgeS(int playerId)
  {
    CreateTrigger("p" + playerId + "setWallsAndTowersToAgeS", true, true);
    // Techs that exist regardless of civilization.
    TriggerEffect_SetTechStatus(playerId, 53, (int)TECH_STATUS.TECH_STATUS_ACTIVE);
    TriggerEffect_SetTechStatus(playerId, 54, (int)TECH_STATUS.TECH_STATUS_ACTIVE);
    TriggerEffect_SetTechStatus(playerId, 268, (int)TECH_STATUS.TECH_STATUS_ACTIVE);

    // Techs that change according to player civilization.
    if (UtilsCH_IsCivMatching(playerId, (int)eCivType.Civ_Aegyptus))
    {
      // Civ_Aegyptus-only tech IDs. Every other civilization takes the else branch.
      TriggerEffect_SetTechStatus(playerId, 1502, (int)TECH_STATUS.TECH_STATUS_ACTIVE);
      TriggerEffect_SetTechStatus(playerId, 1503, (int)TECH_STATUS.TECH_STATUS_ACTIVE);
      TriggerEffect_SetTechStatus(playerId, 1504, (int)TECH_STATUS.TECH_STATUS_ACTIVE);
    }
    else
    {
      TriggerEffect_SetTechStatus(playerId, 57, (int)TECH_STATUS.TECH_STATUS_ACTIVE);
      TriggerEffect_SetTechStatus(playerId, 58, (int)TECH_STATUS.TECH_STATUS_ACTIVE);
      TriggerEffect_SetTechStatus(playerId, 59, (int)TECH_STATUS.TECH_STATUS_ACTIVE);
    }

    // The tech walls and towers 3 is common to all civilizations
    TriggerEffect_SetTechStatus(playerId, 302, (int)TECH_STATUS.TECH_STATUS_ACTIVE); // tech wal3
  }

  /// <summary>
  /// Upgrades a player's techs to a level and activates age techs from age 2 up to the requested
  /// age. Example: age 3 for a civ matching neither Civ_PalaceGreece nor Civ_Aegyptus activates the
  /// age 2 and age 3 techs.
  /// </summary>
  private void ForcePlayerAgeUp(int playerId, int age, bool upgradeTech)
  {
    // upgradeTech is useful for repeats, or coop games where the player has higher age civ
    if (upgradeTech)
    {
      TechLevelSet levelSet = new TechLevelSet(age);
      UtilsCH_UpgradeTech(playerId, levelSet, 0);
    }

    // The tech upgrade above still runs for age below 1. Only the age-tech trigger is skipped.
    if (age < 1)
    {
      return;
    }

    CreateTrigger("UtilsSelmevo_Force_Age_" + age + "_P" + playerId, true, true, false, 4, false, false);

    // Age 1 leaves this loop empty, so the trigger is created with no age tech.
    for (int iAge = 2; iAge <= age; iAge++)
    {
      // Civ_PalaceGreece breaks on the first pass, so it never gets age techs here.
      if (UtilsCH_IsCivMatching(playerId, (int)eCivType.Civ_PalaceGreece))
        break;
      // Civ_Aegyptus gets no age tech when age is exactly 2. For age 3 or more it gets every age
      // from 2 up.
      if (age == 2 && UtilsCH_IsCivMatching(playerId, (int)eCivType.Civ_Aegyptus))
        break;
      TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId, iAge), (int)TECH_STATUS.TECH_STATUS_ACTIVE);
    }
  }

/// Main is the main entry point for your script.
public override void Main()
{
  // Entry point. It validates the scenarioFile and QuestID variables, loads the scenario with
  // object replacements, places external objects, and then runs PostInitSetup for gameplay setup.
  UtilsGT_PreInit();


  string scenarioFilePath = VariableGet("scenarioFile", "");

  SetStatusText("", 0.01f);

  // A missing scenario path stops setup before anything is loaded. The error is shown only through
  // status text.
  if (String.IsNullOrEmpty(scenarioFilePath))
  {
    SetStatusText("Failed to load. Invalid scenarioFile.", 1f);
    return; // We can't continue, and don't want an exception. Just return.
  }

  _questId = VariableGet("QuestID", 0);

  // QuestID must be at least 1. The default of 0 means the variable was not provided.
  if (_questId < 1)
  {
    Error("QuestID is invalid!");
    SetStatusText("QuestID is invalid!", 1f);
    return;
  }

  Info("MAP DATA: scen:[" + scenarioFilePath + "]");

  // Must run before InitializeFromScenario so the CWallTroyGate replacement is registered before
  // the scenario is loaded.
  PreInitSetup();

  GetTerrain("Greek Inland");

  InitializeFromScenario(scenarioFilePath);

  SetSkipBeautify(true);

  /* Setup the Class before QuestPlacements */
  Class questTargets = new Class("questTargets");
  ClassDistanceConstraint classDist = new ClassDistanceConstraint("quest target constraint", questTargets, 30);

  // Uses the questTargets class created just above, which is why the class is created first.
  PlaceExternalObjects(questTargets, 0f);

  // leave this as the last code
  UtilsGT_Init();
  FinishMapVisuals();
  PostInitSetup();

  SetStatusText("Done.", 1f);
}

  private void PreInitSetup() { AddObjectReplacement("CWallTroyGate", "TroyDestroyWall"); }

  private void FinishMapVisuals() { }

  private void PostInitSetup()
  {
    // Difficulty flags default to false, so a run with none set gets the base tuning.
    bool bIsREPEAT = VariableGet("IsREPEAT", false);
    bool bIsELITE = VariableGet("IsELITE", false);
    bool bIsLEGENDARY = VariableGet("IsLEGENDARY", false);

    Info("MAP SETTINGS: bIsREPEAT:[" + bIsREPEAT + "], bIsELITE:[" + bIsELITE + "], bIsLEGENDARY:[" + bIsLEGENDARY + "], region:[" + region + "]");

    // ---- PLAYER / COOP SETUP ----
    int MainPlayer = VariableGet("MainPlayerID", -1);

    // -1 is the "not provided" marker. The main player defaults to 1 and the coop slot to 7.
    if (MainPlayer == -1)
    {
      Info("No MainPlayerID specified, defaulting to 1");
      MainPlayer = 1;
    }

    int CoopPlayer = VariableGet("CoopPlayerID", -1);

    if (CoopPlayer == -1)
    {
      Info("No CoopPlayerID specified, defaulting to 7");
      CoopPlayer = 7;
    }

    // Coop mode is on only when the coop slot is actually held by a human. Just naming a
    // CoopPlayerID is not enough.
    bool bCoop = IsPlayerHuman(CoopPlayer); // a player is playing in the coop team

    if (!bCoop)
    {
      Info("PLAYER INFO: MainPlayerID:[" + MainPlayer + "]");
    }
    else
    {
      Info("PLAYER INFO: MainPlayerID:[" + MainPlayer + "], CoopPlayerID:[" + CoopPlayer + "]");
    }

    // Enemy tuning runs before the area strings and waves are set up below.
    CommonMapSetup(bIsREPEAT, bIsELITE, bIsLEGENDARY);

    // Spawn areas Player2, Player3 and Player4 are the spawn points for enemy players 3, 4 and 5
    // in the wave setup below.
    _player2S = UtilsAH_ConvertAreaToTriggerString("Player2");
    _player3S = UtilsAH_ConvertAreaToTriggerString("Player3");
    _player4S = UtilsAH_ConvertAreaToTriggerString("Player4");
    _aFlag = UtilsAH_ConvertAreaToTriggerString("Quest_Area_A");
    _bFlag = UtilsAH_ConvertAreaToTriggerString("Quest_Area_B");
    _cFlag = UtilsAH_ConvertAreaToTriggerString("Quest_Area_C");

    /* Setup Area flag combination (A/B/C) */

    SetupFlagsUtils(40, new List<int> { 10, 15, 25, 30 });

    // Each quest area is paired with its flag name and a numeric ID, passed through as given.
    UtilsFlagsObjectives("Quest_Area_A", "FlagA", 3772);
    UtilsFlagsObjectives("Quest_Area_B", "FlagB", 3771);
    UtilsFlagsObjectives("Quest_Area_C", "FlagC", 3770);

    // Coop gets age II and III techs for the coop player. Solo gets 1500 of each resource for the
    // main player instead.
    if (bCoop)
    {
      // Age up the coop player
      int techID = UtilsCH_GetAgeTechID(CoopPlayer, 2); // age II
      CreateTrigger("CoopAge3", true, true, false, 4, false, false);
      TriggerEffect_SetTechStatus(CoopPlayer, techID, (int)TECH_STATUS.TECH_STATUS_ACTIVE);
      techID = UtilsCH_GetAgeTechID(CoopPlayer, 3); // age III
      TriggerEffect_SetTechStatus(CoopPlayer, techID, (int)TECH_STATUS.TECH_STATUS_ACTIVE);
    }
    else
    {
      // Give extra resources for solo players
      CreateTrigger("ExtraSolo", true, true, false, 4, false, false);
      TriggerEffect_GrantResources(MainPlayer, "food", 1500);
      TriggerEffect_GrantResources(MainPlayer, "wood", 1500);
      TriggerEffect_GrantResources(MainPlayer, "gold", 1500);
      TriggerEffect_GrantResources(MainPlayer, "stone", 1500);
    }

    if (bIsLEGENDARY)
    {
      // LEGENDARY raises the health of player 2's walls, to 20000 solo or 30000 in coop.
      int wallsHealth = !bCoop ? 20000 : 30000;
      List<string> walls = UtilsCH_GetListOfWalls(2);
      foreach (string w in walls)
        UtilsCT_ModifyUnitHealth(2, w, wallsHealth, 0);

      // LegendaryCommunicationWithScenario
      CreateTrigger("LegendaryCommunicationWithScenario", true, true, false, 4, false, false);
      // Sets the quest variable "legendary" to 1 so the scenario can tell the difficulty.
      TriggerEffect_QuestVarSet("legendary", 1);
    }

    // Seting Waves
    Level1Spawns(3, _player2S, _bFlag, 2, bCoop);
    Level1Spawns(4, _player3S, _aFlag, 1, bCoop);
    Level1Spawns(5, _player4S, _cFlag, 3, bCoop);

    Level2Spawns(3, _player2S, _bFlag, 2, bCoop);
    Level2Spawns(4, _player3S, _aFlag, 1, bCoop);
    Level2Spawns(5, _player4S, _cFlag, 3, bCoop);

    Level3Spawns(3, _player2S, _bFlag, 2, bCoop);
    Level3Spawns(4, _player3S, _aFlag, 1, bCoop);
    Level3Spawns(5, _player4S, _cFlag, 3, bCoop);

    Level4Spawns(3, _player2S, _bFlag, 2, bCoop);
    Level4Spawns(4, _player3S, _aFlag, 1, bCoop);
    Level4Spawns(5, _player4S, _cFlag, 3, bCoop);

    Level5Spawns(3, _player2S, _bFlag, 2, bCoop);
    Level5Spawns(4, _player3S, _aFlag, 1, bCoop);
    Level5Spawns(5, _player4S, _cFlag, 3, bCoop);
  }

  /// <summary>
  /// Creates one looping wave group that spawns 10 seconds in and redeploys every waveInterval
  /// seconds. The group marches from spawnLocation to flagLocation.
  /// </summary>
  private void BattleOfThySpawnAttack(int playerId, List<UnitDataSet> unitList,
    float waveInterval, string spawnLocation, string flagLocation, string stopWave)
  {
    UtilsWA_ConditionalSpawnPatrolLoop(10f, playerId, unitList, 1, 0f,
      deployTriggerId =>
      {
        // Makes the group's deploy trigger current and adds a condition that the quest variable
        // named by stopWave equals 1.
        SwitchToTrigger(deployTriggerId);
        TriggerCondition_QuestVarCheck(stopWave, "==", 1);
      },
      new List<string> { spawnLocation },
      new List<string> { flagLocation }, waveInterval);
  }

  /// <summary>
  /// Level 1: one Early unit type, 4 to 6 units in coop or 2 to 4 solo, looping every 15 seconds.
  /// </summary>
  private void Level1Spawns(int playerId, string spawnLocation, string flagLocation, int flagId, bool isCoop)
  {
    BattleOfThySpawnAttack(playerId,
      new List<UnitDataSet> { new UnitDataSet(GetRandomUnit(playerId, EnumGameOfUnit.Early), isCoop ? RandInt(4, 6) : RandInt(2, 4)) },
      15, spawnLocation, flagLocation, GetWaveVariable(flagId, 1));
  }

  /// <summary>
  /// Level 2: two Early sets in one group. Each set draws its own unit type and count, so the two
  /// can differ or match.
  /// </summary>
  private void Level2Spawns(int playerId, string spawnLocation, string flagLocation, int flagId, bool isCoop)
  {
    BattleOfThySpawnAttack(playerId,
      new List<UnitDataSet> { new UnitDataSet(GetRandomUnit(playerId, EnumGameOfUnit.Early), isCoop ? RandInt(4, 6) : RandInt(2, 4)),
        new UnitDataSet(GetRandomUnit(playerId, EnumGameOfUnit.Early), isCoop ? RandInt(4, 6) : RandInt(2, 4)) },
      15, spawnLocation, flagLocation, GetWaveVariable(flagId, 2));
  }

  private void Level3Spawns(int playerId, string spawnLocation, string flagLocation, int flagId, bool isCoop)
  {
    // Level 3 makes two separate groups that share one wave variable. Two Early sets loop every 15
    // seconds and a Mid set loops every 20.
    BattleOfThySpawnAttack(playerId,
      new List<UnitDataSet> { new UnitDataSet(GetRandomUnit(playerId, EnumGameOfUnit.Early), isCoop ? RandInt(7, 9) : RandInt(5, 7)), new UnitDataSet(GetRandomUnit(playerId, EnumGameOfUnit.Early), isCoop ? RandInt(7, 9) : RandInt(5, 7)) },
      15, spawnLocation, flagLocation, GetWaveVariable(flagId, 3));
    BattleOfThySpawnAttack(playerId,
      new List<UnitDataSet> { new UnitDataSet(GetRandomUnit(playerId, EnumGameOfUnit.Mid), isCoop ? RandInt(7, 9) : RandInt(5, 7)) },
      20, spawnLocation, flagLocation, GetWaveVariable(flagId, 3));
  }

  /// <summary>
  /// Level 4 makes three groups under one wave variable. Early sets loop every 15 seconds, Mid
  /// every 20 and Late every 25. The Late group is smallest: 3 to 5 in coop, 1 to 3 solo.
  /// </summary>
  private void Level4Spawns(int playerId, string spawnLocation, string flagLocation, int flagId, bool isCoop)
  {
    BattleOfThySpawnAttack(playerId,
      new List<UnitDataSet> { new UnitDataSet(GetRandomUnit(playerId, EnumGameOfUnit.Early), isCoop ? RandInt(8, 11) : RandInt(6, 9)),
        new UnitDataSet(GetRandomUnit(playerId, EnumGameOfUnit.Early), isCoop ? RandInt(8, 11) : RandInt(6, 9)) },
      15, spawnLocation, flagLocation, GetWaveVariable(flagId, 4));
    BattleOfThySpawnAttack(playerId,
      new List<UnitDataSet> { new UnitDataSet(GetRandomUnit(playerId, EnumGameOfUnit.Mid), isCoop ? RandInt(6, 9) : RandInt(4, 7)) },
      20, spawnLocation, flagLocation, GetWaveVariable(flagId, 4));
    BattleOfThySpawnAttack(playerId,
      new List<UnitDataSet> { new UnitDataSet(GetRandomUnit(playerId, EnumGameOfUnit.Late), isCoop ? RandInt(3, 5) : RandInt(1, 3)) },
      25, spawnLocation, flagLocation, GetWaveVariable(flagId, 4));
  }
}
