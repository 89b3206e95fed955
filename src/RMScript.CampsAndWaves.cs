/*
 * Builds trigger-driven enemy camps and attack waves for the random map. A camp builder may place
 * one factory object, then sets up a repeating spawn trigger that deploys one unit at a time into
 * a deploy army at the camp while its conditions hold, plus an optional move trigger that sends
 * that army toward a target location. Wave builders pick random spawn locations and hand each
 * group to Core_SpawnGroup, staggering the groups in time. The public overloads only fill in
 * defaults before reaching the core methods. Both camp cores read and advance the shared
 * m_CurrentCampIndex, which keeps each camp's trigger, army and object names distinct.
 */
using System;
using System.Collections.Generic;

using RandomMapBuilder;

public partial class RMScript : RandomMap
{
	#region EACH CAMP
	/// <summary>
	/// The fullest public camp overload. It passes bForceArmy as false and the loop delay as 19,
	/// and nPredefinedArmyID is used as the deploy army when it is not -1.
	/// </summary>
	public int UtilsCA_MakeCampAtLoc(
		int playerID
		, string strFactoryUnit
		, string strDeployUnit
		, float nStartDelay
		, float nSpawnInterval
		, string strTargetLoc
		, Class cSpawnerClass
		, float locX
		, float locZ
		, string strCampGrouping
		, float offsetX
		, float offsetZ
		, bool bRotate
		, string strReqQuestVar
		, int MaintainCount
		, List<Constraint> factoryConstraints
		, float minFactoryDistance
		, float maxFactoryDistance
		, int nPredefinedArmyID)
	{
		return Core_MakeCampAtLoc(
			playerID
			, strFactoryUnit
			, strDeployUnit
			, nStartDelay
			, nSpawnInterval
			, strTargetLoc
			, false
			, cSpawnerClass
			, locX
			, locZ
			, strCampGrouping
			, offsetX
			, offsetZ
			, bRotate
			, strReqQuestVar
			, MaintainCount
			, factoryConstraints
			, minFactoryDistance
			, maxFactoryDistance
			, 19f
			, nPredefinedArmyID);
	}

	/// <summary>
	/// Same as the full overload, but passes -1 as the army ID, so the core always creates a fresh
	/// deploy army for this camp.
	/// </summary>
	public int UtilsCA_MakeCampAtLoc(
		int playerID
		, string strFactoryUnit
		, string strDeployUnit
		, float nStartDelay
		, float nSpawnInterval
		, string strTargetLoc
		, Class cSpawnerClass
		, float locX
		, float locZ
		, string strCampGrouping
		, float offsetX
		, float offsetZ
		, bool bRotate
		, string strReqQuestVar
		, int MaintainCount
		, List<Constraint> factoryConstraints
		, float minFactoryDistance
		, float maxFactoryDistance)
	{
		return Core_MakeCampAtLoc(
			playerID
			, strFactoryUnit
			, strDeployUnit
			, nStartDelay
			, nSpawnInterval
			, strTargetLoc
			, false
			, cSpawnerClass
			, locX
			, locZ
			, strCampGrouping
			, offsetX
			, offsetZ
			, bRotate
			, strReqQuestVar
			, MaintainCount
			, factoryConstraints
			, minFactoryDistance
			, maxFactoryDistance
			, 19f
			, -1);
	}

	/// <summary>
	/// Without distance bounds, the minimum and maximum factory distances reach the core as 0.
	/// </summary>
	public int UtilsCA_MakeCampAtLoc(
		int playerID
		, string strFactoryUnit
		, string strDeployUnit
		, float nStartDelay
		, float nSpawnInterval
		, string strTargetLoc
		, Class cSpawnerClass
		, float locX
		, float locZ
		, string strCampGrouping
		, float offsetX
		, float offsetZ
		, bool bRotate
		, string strReqQuestVar
		, int MaintainCount
		, List<Constraint> factoryConstraints)
	{
		return Core_MakeCampAtLoc(
			playerID
			, strFactoryUnit
			, strDeployUnit
			, nStartDelay
			, nSpawnInterval
			, strTargetLoc
			, false
			, cSpawnerClass
			, locX
			, locZ
			, strCampGrouping
			, offsetX
			, offsetZ
			, bRotate
			, strReqQuestVar
			, MaintainCount
			, factoryConstraints
			, 0f
			, 0f
			, 19f
			, -1);
	}

	/// <summary>
	/// A null constraint list makes Core_MakeCampAtLoc skip its constraint loop entirely.
	/// </summary>
	public int UtilsCA_MakeCampAtLoc(
		int playerID
		, string strFactoryUnit
		, string strDeployUnit
		, float nStartDelay
		, float nSpawnInterval
		, string strTargetLoc
		, Class cSpawnerClass
		, float locX
		, float locZ
		, string strCampGrouping
		, float offsetX
		, float offsetZ
		, bool bRotate
		, string strReqQuestVar
		, int MaintainCount)
	{
		return Core_MakeCampAtLoc(
			playerID
			, strFactoryUnit
			, strDeployUnit
			, nStartDelay
			, nSpawnInterval
			, strTargetLoc
			, false
			, cSpawnerClass
			, locX
			, locZ
			, strCampGrouping
			, offsetX
			, offsetZ
			, bRotate
			, strReqQuestVar
			, MaintainCount
			, null
			, 0f
			, 0f
			, 19f
			, -1);
	}

	/// <summary>
	/// MaintainCount of -1 fails the core's MaintainCount &gt; 0 test, and a null quest var skips
	/// the quest-var gate. Spawning is then limited only by the timer, the factory-distance check,
	/// population and ATTACK_COMPLETE.
	/// </summary>
	public int UtilsCA_MakeCampAtLoc(
		int playerID
		, string strFactoryUnit
		, string strDeployUnit
		, float nStartDelay
		, float nSpawnInterval
		, string strTargetLoc
		, Class cSpawnerClass
		, float locX
		, float locZ
		, string strCampGrouping
		, float offsetX
		, float offsetZ
		, bool bRotate)
	{
		return Core_MakeCampAtLoc(
			playerID
			, strFactoryUnit
			, strDeployUnit
			, nStartDelay
			, nSpawnInterval
			, strTargetLoc
			, false
			, cSpawnerClass
			, locX
			, locZ
			, strCampGrouping
			, offsetX
			, offsetZ
			, bRotate
			, null
			, -1
			, null
			, 0f
			, 0f
			, 19f
			, -1);
	}

	/// <summary>
	/// The null grouping skips UtilsAH_AddGrouping, so the offsets and rotation have no effect and
	/// are passed as zero and false.
	/// </summary>
	public int UtilsCA_MakeCampAtLoc(
		int playerID
		, string strFactoryUnit
		, string strDeployUnit
		, float nStartDelay
		, float nSpawnInterval
		, string strTargetLoc
		, Class cSpawnerClass
		, float locX
		, float locZ
		, string strReqQuestVar
		, int MaintainCount)
	{
		return Core_MakeCampAtLoc(
			playerID
			, strFactoryUnit
			, strDeployUnit
			, nStartDelay
			, nSpawnInterval
			, strTargetLoc
			, false
			, cSpawnerClass
			, locX
			, locZ
			, null
			, 0f
			, 0f
			, false
			, strReqQuestVar
			, MaintainCount
			, null
			, 0f
			, 0f
			, 19f
			, -1);
	}

	/// <summary>
	/// The minimal form gives a camp with no grouping, no unit cap, no quest-var gate and no
	/// factory constraints.
	/// </summary>
	public int UtilsCA_MakeCampAtLoc(
		int playerID
		, string strFactoryUnit
		, string strDeployUnit
		, float nStartDelay
		, float nSpawnInterval
		, string strTargetLoc
		, Class cSpawnerClass
		, float locX
		, float locZ)
	{
		return Core_MakeCampAtLoc(
			playerID
			, strFactoryUnit
			, strDeployUnit
			, nStartDelay
			, nSpawnInterval
			, strTargetLoc
			, false
			, cSpawnerClass
			, locX
			, locZ
			, null
			, 0f
			, 0f
			, false
			, null
			, -1
			, null
			, 0f
			, 0f
			, 19f
			, -1);
	}

	/// <summary>
	/// ForceArmy variants pass bForceArmy as true. When strTargetLoc is set, the core then builds
	/// an extra loop trigger whose ID is handed to the move effect; here its timer is the default
	/// 19.
	/// </summary>
	public int UtilsCA_MakeCampAtLocForceArmy(
		int playerID
		, string strFactoryUnit
		, string strDeployUnit
		, float nStartDelay
		, float nSpawnInterval
		, string strTargetLoc
		, Class cSpawnerClass
		, float locX
		, float locZ
		, string strReqQuestVar
		, int MaintainCount)
	{
		return Core_MakeCampAtLoc(
			playerID
			, strFactoryUnit
			, strDeployUnit
			, nStartDelay
			, nSpawnInterval
			, strTargetLoc
			, true
			, cSpawnerClass
			, locX
			, locZ
			, null
			, 0f
			, 0f
			, false
			, strReqQuestVar
			, MaintainCount
			, null
			, 0f
			, 0f
			, 19f
			, -1);
	}

	/// <summary>
	/// Same as the overload above, but the caller supplies the loop trigger's timer instead of 19.
	/// </summary>
	public int UtilsCA_MakeCampAtLocForceArmy(
		int playerID
		, string strFactoryUnit
		, string strDeployUnit
		, float nStartDelay
		, float nSpawnInterval
		, string strTargetLoc
		, Class cSpawnerClass
		, float locX
		, float locZ
		, string strReqQuestVar
		, int MaintainCount
		, float nLoopDelay)
	{
		return Core_MakeCampAtLoc(
			playerID
			, strFactoryUnit
			, strDeployUnit
			, nStartDelay
			, nSpawnInterval
			, strTargetLoc
			, true
			, cSpawnerClass
			, locX
			, locZ
			, null
			, 0f
			, 0f
			, false
			, strReqQuestVar
			, MaintainCount
			, null
			, 0f
			, 0f
			, nLoopDelay
			, -1);
	}

	/// <summary>
	/// Area counterpart of Core_MakeCampAtLoc that places the factory somewhere inside spawnArea.
	/// Unlike the point version it requires a factory, uses the UtilsCA_CAMPA_ prefix, never raises
	/// priority for short intervals, and takes no min/max distance or caller constraints.
	/// </summary>
	int Core_MakeCampInArea(
		int playerID
		, string strFactoryUnit
		, string strDeployUnit
		, float nStartDelay
		, float nSpawnInterval
		, string strTargetLoc
		, bool bForceArmy
		, Class cSpawnerClass
		, Area spawnArea
		, float nEdgeDist
		, float nClassDist
		, string strCampGrouping
		, float offsetX
		, float offsetZ
		, bool bRotate
		, string strReqQuestVar
		, int MaintainCount
		, int nPredefinedArmyID)
	{
		// This early return happens before any army is created or m_CurrentCampIndex changes, so a
		// rejected call uses up no camp index.
		if (spawnArea == null || string.IsNullOrEmpty(strFactoryUnit)) return -1;

		float unitPosX = 0f;
		float unitPosZ = 0f;
		string PREFIX = "UtilsCA_CAMPA_";
		string kTRUE = "true";
		string currentTriggerLoc = null;

		int targetLocTriggerID = -1;
		int spawnTriggerID = -1;
		int loopLocTriggerID = -1;
		int deployArmyID = nPredefinedArmyID;
		int spawnArmyID = -1;

		// The deploy army receives every spawned unit and is the army the move triggers act on. A
		// predefined ID lets several camps feed one army.
		if (deployArmyID == -1)
		{
			deployArmyID = CreateArmy(playerID, PREFIX + m_CurrentCampIndex + "_ARMY_DEPLOY");
		}

		ObjectDef factoryDef = new ObjectDef(PREFIX + m_CurrentCampIndex + "_FACTORY");
		factoryDef.AddItem(strFactoryUnit);
		factoryDef.AddToClass(cSpawnerClass);

		// A zero or negative edge distance adds no edge constraint.
		if (nEdgeDist > 0f)
		{
			Constraint edgeDistaceConstraint = new EdgeDistanceConstraint(PREFIX + m_CurrentCampIndex + "_EDGE", spawnArea, nEdgeDist);
			factoryDef.AddConstraint(edgeDistaceConstraint);
		}

		// The factory joins cSpawnerClass just above, so this keeps each new factory at least
		// nClassDist from earlier objects of that class and spreads out camps that share a class.
		if (nClassDist > 0f)
		{
			Constraint classDistaceConstraint = new ClassDistanceConstraint(PREFIX + m_CurrentCampIndex + "_CLASS", cSpawnerClass, nClassDist);
			factoryDef.AddConstraint(classDistaceConstraint);
		}

		// Exactly one factory is placed. Its actual position is then read back, so the spawn point
		// follows wherever placement put it.
		factoryDef.PlaceInArea(playerID, spawnArea, 1);

		GetUnitPosition(factoryDef.GetUnitPlacedOfPlayer(playerID), out unitPosX, out unitPosZ);
		currentTriggerLoc = GetTriggerLocationString(unitPosX, unitPosZ);

		// The spawn army holds only the factory. It is used solely for the distance condition on
		// the spawn trigger.
		spawnArmyID = CreateArmy(playerID, PREFIX + m_CurrentCampIndex + "_ARMY_SPAWN");
		AddUnitsToArmy(playerID, spawnArmyID, factoryDef.mID);

		if (!string.IsNullOrEmpty(strCampGrouping))
		{
			UtilsAH_AddGrouping(playerID, strCampGrouping, unitPosX + offsetX, unitPosZ + offsetZ, PREFIX, m_CurrentCampIndex, bRotate);
		}

		if (!string.IsNullOrEmpty(strTargetLoc))
		{
			if (bForceArmy)
			{
				// The loop trigger's timer is fixed at 19 rather than taken from a parameter. Its ID
				// is passed to the move trigger below.
				loopLocTriggerID = CreateTrigger(PREFIX + m_CurrentCampIndex + "_TRIGGER_LOOP", false, false, true);
				TriggerCondition_Timer(19f);
				TriggerEffect_ArmyMove(playerID, deployArmyID, strTargetLoc, kTRUE);
			}

			// The move trigger has no condition of its own here and runs when the spawn trigger
			// fires its event. loopLocTriggerID is still -1 when bForceArmy is false.
			targetLocTriggerID = CreateTrigger(PREFIX + m_CurrentCampIndex + "_TRIGGER_MOVE", false, false);
			TriggerEffect_ArmyMove(playerID, deployArmyID, strTargetLoc, kTRUE, loopLocTriggerID);
		}

		// The TriggerCondition_ and TriggerEffect_ calls that follow take no trigger ID, so they
		// attach to this spawn trigger.
		spawnTriggerID = CreateTrigger(PREFIX + m_CurrentCampIndex + "_TRIGGER_SPAWN", true, false, true);
		TriggerCondition_Timer(nSpawnInterval);

		if (spawnArmyID > -1)
		{
			// The factory must still be within 10 of the spot where it was placed for a spawn to
			// happen.
			TriggerCondition_ArmyDistanceToPoint(playerID, spawnArmyID, currentTriggerLoc, "<", 10f);
		}

		if (MaintainCount > 0)
		{
			TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);
		}

		if (!string.IsNullOrEmpty(strReqQuestVar))
		{
			TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
		}

		// Spawning stops once the player's population reaches m_MaxPopAllowed or once the quest
		// var ATTACK_COMPLETE is non-zero.
		TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
		TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);

		// Each firing deploys a single strDeployUnit into the deploy army at the camp location.
		TriggerEffect_ArmyDeploy(playerID, deployArmyID, strDeployUnit, currentTriggerLoc, 1, kTRUE);

		if (targetLocTriggerID > -1)
		{
			TriggerEffect_FireEvent(targetLocTriggerID);
		}

		// SetTriggerActive(false) runs while the spawn trigger is still current, so it starts
		// inactive. A separate start trigger fires it after nStartDelay; with a zero delay the
		// spawn trigger is live at once.
		if (nStartDelay > 0f)
		{
			SetTriggerActive(false);
			CreateTrigger(PREFIX + m_CurrentCampIndex + "_TRIGGER_START", true, false);
			TriggerCondition_Timer(nStartDelay);
			TriggerEffect_FireEvent(spawnTriggerID);
		}

		// The index advances only after every name for this camp is built, so the next camp gets
		// fresh names.
		m_CurrentCampIndex += 1;

		return spawnTriggerID;
	}

	/// <summary>
	/// Point-based core reached by every public camp overload. It returns the spawn trigger's ID so
	/// callers can attach more conditions or fire it themselves.
	/// </summary>
	int Core_MakeCampAtLoc(
		int playerID
		, string strFactoryUnit
		, string strDeployUnit
		, float nStartDelay
		, float nSpawnInterval
		, string strTargetLoc
		, bool bForceArmy
		, Class cSpawnerClass
		, float locX
		, float locZ
		, string strCampGrouping
		, float offsetX
		, float offsetZ
		, bool bRotate
		, string strReqQuestVar
		, int MaintainCount
		, List<Constraint> factoryConstraints
		, float minFactoryDistance
		, float maxFactoryDistance
		, float nLoopDelay
		, int nPredefinedArmyID)
	{
		float unitPosX = 0f;
		float unitPosZ = 0f;
		string PREFIX = "UtilsCA_CAMPL_";
		string kTRUE = "true";
		string currentTriggerLoc = null;

		int targetLocTriggerID = -1;
		int spawnTriggerID = -1;
		int loopLocTriggerID = -1;
		int deployArmyID  = nPredefinedArmyID;
		int spawnArmyID = -1;

		// A predefined army is reused as given. Otherwise a new army named from the current camp
		// index is created before anything else.
		if (deployArmyID == -1)
		{
			deployArmyID = CreateArmy(playerID, PREFIX + m_CurrentCampIndex + "_ARMY_DEPLOY");
		}

		// With a factory type, the camp spawns at the placed factory. Without one, it spawns at
		// the raw location and has no spawn army.
		if (!string.IsNullOrEmpty(strFactoryUnit))
		{
			ObjectDef factoryDef = new ObjectDef(PREFIX + m_CurrentCampIndex + "_FACTORY");
			factoryDef.AddItem(strFactoryUnit);
			// The caller's distance bounds are applied to placement. The overloads that omit them
			// pass 0 for both.
			factoryDef.SetMinDistance(minFactoryDistance);
			factoryDef.SetMaxDistance(maxFactoryDistance);
			factoryDef.AddToClass(cSpawnerClass);

			// Caller constraints are added in list order, and a null list adds none.
			if (factoryConstraints != null)
			{
				foreach (Constraint factoryConstraint in factoryConstraints)
				{
					factoryDef.AddConstraint(factoryConstraint);
				}
			}

			factoryDef.PlaceAtLoc(playerID, locX, locZ, 1);

			// The trigger location is built from the factory's actual position rather than from
			// locX and locZ.
			GetUnitPosition(factoryDef.GetUnitPlacedOfPlayer(playerID), out unitPosX, out unitPosZ);
			currentTriggerLoc = GetTriggerLocationString(unitPosX, unitPosZ);

			spawnArmyID = CreateArmy(playerID, PREFIX + m_CurrentCampIndex + "_ARMY_SPAWN");
			AddUnitsToArmy(playerID, spawnArmyID, factoryDef.mID);
		}
		else
		{
			// Here locX and locZ go through XFractionToMeters and ZFractionToMeters. spawnArmyID
			// stays -1, so the spawn trigger gets no factory-distance condition.
			unitPosX = XFractionToMeters(locX);
			unitPosZ = ZFractionToMeters(locZ);
			currentTriggerLoc = GetTriggerLocationString(unitPosX, unitPosZ);
		}

		if (!string.IsNullOrEmpty(strCampGrouping))
		{
			// The grouping sits at the camp position plus the offsets. For example, a factory at
			// (120, 80) with offsets (5, -3) places it at (125, 77).
			UtilsAH_AddGrouping(playerID, strCampGrouping, unitPosX + offsetX, unitPosZ + offsetZ, PREFIX, m_CurrentCampIndex, bRotate);
		}

		if (!string.IsNullOrEmpty(strTargetLoc))
		{
			// The loop trigger is built before the move trigger so that its ID exists when the
			// move effect is added. Its timer is nLoopDelay, 19 from most overloads.
			if (bForceArmy)
			{
				loopLocTriggerID = CreateTrigger(PREFIX + m_CurrentCampIndex + "_TRIGGER_LOOP", false, false, true);
				TriggerCondition_Timer(nLoopDelay);
				TriggerEffect_ArmyMove(playerID, deployArmyID, strTargetLoc, kTRUE);
			}

			targetLocTriggerID = CreateTrigger(PREFIX + m_CurrentCampIndex + "_TRIGGER_MOVE", false, false);
			// The move effect carries loopLocTriggerID, which is -1 unless bForceArmy created a
			// loop trigger.
			TriggerEffect_ArmyMove(playerID, deployArmyID, strTargetLoc, kTRUE, loopLocTriggerID);
		}

		spawnTriggerID = CreateTrigger(PREFIX + m_CurrentCampIndex + "_TRIGGER_SPAWN", true, false, true);

		// Fast-spawning camps get priority 4. An interval of 5 is raised, while 5.5 keeps the
		// default.
		if (nSpawnInterval <= 5f)
		{
			SetTriggerPriority(4);
		}

		TriggerCondition_Timer(nSpawnInterval);

		// This is only added when a factory exists; the condition requires it to remain within 10
		// of its placed spot.
		if (spawnArmyID > -1)
		{
			TriggerCondition_ArmyDistanceToPoint(playerID, spawnArmyID, currentTriggerLoc, "<", 10f);
		}

		if (MaintainCount > 0)
		{
			// The count is for the whole player, not just this camp. With MaintainCount 6, every
			// camp of that unit type stops while the player has 6 or more of it.
			TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);
		}

		if (!string.IsNullOrEmpty(strReqQuestVar))
		{
			// The camp spawns only while strReqQuestVar equals 0.
			TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
		}

		// Every camp stops spawning once the player's population reaches m_MaxPopAllowed, or once
		// the quest var ATTACK_COMPLETE is non-zero.
		TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
		TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);

		// Each firing adds one strDeployUnit to the deploy army at the camp location.
		TriggerEffect_ArmyDeploy(playerID, deployArmyID, strDeployUnit, currentTriggerLoc, 1, kTRUE);

		if (targetLocTriggerID > -1)
		{
			// Firing the move trigger after the deploy sends the whole deploy army, including the
			// new unit, toward strTargetLoc.
			TriggerEffect_FireEvent(targetLocTriggerID);
		}

		if (nStartDelay > 0f)
		{
			// The spawn trigger is still the current one, so it starts inactive. The start trigger
			// fires it once nStartDelay has passed.
			SetTriggerActive(false);
			CreateTrigger(PREFIX + m_CurrentCampIndex + "_TRIGGER_START", true, false);
			TriggerCondition_Timer(nStartDelay);
			TriggerEffect_FireEvent(spawnTriggerID);
		}

		// This advances the index shared with Core_MakeCampInArea, so both cores keep distinct
		// names.
		m_CurrentCampIndex += 1;

		return spawnTriggerID;
	}
	#endregion

	#region WAVE UTILITIES

	/// <summary>
	/// One-shot form of the conditional attack, with loop interval 0 and no army check.
	/// </summary>
	public int UtilsWA_ConditionalAttack(
		float nDelay
		, int nSpawnPlayer
		, int nCheckPlayer
		, List<UnitDataSet> UnitData
		, List<UnitDataSet> ConditionalData
		, List<string> SpawnLocList
		, List<string> TargetLocList
		)
	{
		return UtilsWA_ConditionalAttackLoop(
			nDelay
			, nSpawnPlayer
			, nCheckPlayer
			, UnitData
			, ConditionalData
			, SpawnLocList
			, TargetLocList
			, 0f
			, false);
	}

	/// <summary>
	/// Spawns one group, then gates that group's trigger on nCheckPlayer owning enough units.
	/// </summary>
	public int UtilsWA_ConditionalAttackLoop(
		float nDelay
		, int nSpawnPlayer
		, int nCheckPlayer
		, List<UnitDataSet> UnitData
		, List<UnitDataSet> ConditionalData
		, List<string> SpawnLocList
		, List<string> TargetLocList
		, float nWaveLoopInterval
		, bool bLoopArmyCheck
		)
	{
		int nGroupID = 0;
		int nSpawnLocCount = SpawnLocList.Count;
		// SpawnLocList must be non-empty; indexing an empty List throws
		// ArgumentOutOfRangeException.
		int nSpawnLocIndex = RandInt(0, nSpawnLocCount - 1);
		String strSpawnLocation = SpawnLocList[nSpawnLocIndex];

		// The trailing false, three nulls and -1 mean no cargo, no drop or attack location, and a
		// fresh army.
		nGroupID = Core_SpawnGroup(nDelay, nSpawnPlayer, UnitData, strSpawnLocation,
			TargetLocList, nWaveLoopInterval, bLoopArmyCheck, false, null, null, null, -1);

		// The returned group ID is a trigger, and switching to it makes the following conditions
		// attach to it.
		SwitchToTrigger(nGroupID);

		foreach (UnitDataSet ConditionSet in ConditionalData)
		{
			// Each set adds a condition that nCheckPlayer owns at least UnitCount of UnitType; a
			// set with UnitCount 3 requires three or more. An empty ConditionalData adds nothing,
			// and a null one throws.
			TriggerCondition_PlayerUnitCount(nCheckPlayer, ConditionSet.UnitType, ">=", ConditionSet.UnitCount);
		}

		return nGroupID;
	}

	/// <summary>
	/// Wraps a single unit type into a one-entry UnitDataSet list and spawns one group, with no
	/// delay spacing and no looping.
	/// </summary>
	public int UtilsWA_SpawnWave(float nDelay, int nPlayer, string strUnitType, int nUnitsPerGroup, List<string> SpawnLocList, List<string> TargetLocList)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, SpawnLocList, TargetLocList, 0f, false, -1);
	}

	/// <summary>
	/// Same as above, but the maintain count travels inside the UnitDataSet to Core_SpawnGroup.
	/// </summary>
	public int UtilsWA_SpawnWave(float nDelay, int nPlayer, string strUnitType, int nUnitsPerGroup, int nUnitMaintainCount, List<string> SpawnLocList, List<string> TargetLocList)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup, nUnitMaintainCount));
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, SpawnLocList, TargetLocList, 0f, false, -1);
	}

	/// <summary>
	/// Spawns nGroupCount groups of one unit type, nGroupInterval apart.
	/// </summary>
	public int UtilsWA_SpawnWave(float nDelay, int nPlayer, string strUnitType, int nUnitsPerGroup, int nGroupCount, float nGroupInterval, List<string> SpawnLocList, List<string> TargetLocList)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, SpawnLocList, TargetLocList, 0f, false, -1);
	}

	/// <summary>
	/// Conditional variants hand each new group ID to ConditionalAction right after that group is
	/// spawned.
	/// </summary>
	public int UtilsWA_ConditionalSpawnWave(float nDelay, int nPlayer, string strUnitType, int nUnitsPerGroup, int nGroupCount, float nGroupInterval, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));
		return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, ConditionalAction, SpawnLocList, TargetLocList, 0f, false, -1);
	}

	public int UtilsWA_ConditionalSpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList)
	{
		return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, ConditionalAction, SpawnLocList, TargetLocList, 0f, false, -1);
	}

	public int UtilsWA_SpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> TargetLocList)
	{
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, SpawnLocList, TargetLocList, 0f, false, -1);
	}

	public int UtilsWA_ConditionalSpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList)
	{
		return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, ConditionalAction, SpawnLocList, TargetLocList, 0f, false, -1);
	}

	public int UtilsWA_SpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, List<string> SpawnLocList, List<string> TargetLocList)
	{
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, SpawnLocList, TargetLocList, 0f, false, -1);
	}

	/// <summary>
	/// PredefinedArmyID is passed through so every group joins an existing army instead of a new
	/// one.
	/// </summary>
	public int UtilsWA_SpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> TargetLocList, int PredefinedArmyID)
	{
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, SpawnLocList, TargetLocList, 0f, false, PredefinedArmyID);
	}

	public int UtilsWA_SpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, List<string> SpawnLocList, List<string> TargetLocList, int PredefinedArmyID)
	{
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, SpawnLocList, TargetLocList, 0f, false, PredefinedArmyID);
	}

	public int UtilsWA_ConditionalSpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList, int PredefinedArmyID)
	{
		return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, ConditionalAction, SpawnLocList, TargetLocList, 0f, false, PredefinedArmyID);
	}

	/// <summary>
	/// Loop overloads expose nWaveLoopInterval and bLoopArmyCheck and pass them unchanged to
	/// Core_SpawnGroup for each group.
	/// </summary>
	public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, string strUnitType, int nUnitsPerGroup,
		List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, -1);
	}

	public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, string strUnitType, int nUnitsPerGroup, int nUnitMaintainCount,
		List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup, nUnitMaintainCount));
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, -1);
	}

	public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, string strUnitType, int nUnitsPerGroup, int nGroupCount, float nGroupInterval,
	List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, -1);
	}

	public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData,
		List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
	{
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, -1);
	}

	public int UtilsWA_ConditionalSpawnWaveLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData
		, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
	{
		return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, ConditionalAction, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, -1);
	}

	public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval,
		List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
	{
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, -1);
	}

	/// <summary>
	/// Main wave loop that most non-conditional wave overloads reach.
	/// </summary>
	public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval,
		List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck, int PredefinedArmyID)
	{
		int nGroupID = 0;

		for (int i = 0; i < nGroupCount; ++i)
		{
			// Groups are staggered from nDelay. With nDelay 30, nGroupInterval 10 and three
			// groups, the delays are 30, 40 and 50.
			float tempDelay = nDelay + nGroupInterval * i;
			int nSpawnLocCount = SpawnLocList.Count;
			// Each group draws its spawn location on its own, so two groups may share one. The
			// same UnitData list is passed to every group.
			int nSpawnLocIndex = RandInt(0, nSpawnLocCount - 1);
			String strSpawnLocation = SpawnLocList[nSpawnLocIndex];

			nGroupID = Core_SpawnGroup(tempDelay, nPlayer, UnitData, strSpawnLocation,
				TargetLocList, nWaveLoopInterval, bLoopArmyCheck, false, null, null, null, PredefinedArmyID);
		}

		// Only the last group's ID is returned. With nGroupCount of 0 or less the loop never runs
		// and 0 is returned.
		return nGroupID;
	}

	/// <summary>
	/// Same loop as UtilsWA_SpawnWaveLoop, with a callback after each group.
	/// </summary>
	public int UtilsWA_ConditionalSpawnWaveLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval,
		Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck, int PredefinedArmyID)
	{
		int nGroupID = 0;

		for (int i = 0; i < nGroupCount; ++i)
		{
			float tempDelay = nDelay + nGroupInterval * i;
			int nSpawnLocCount = SpawnLocList.Count;
			int nSpawnLocIndex = RandInt(0, nSpawnLocCount - 1);
			String strSpawnLocation = SpawnLocList[nSpawnLocIndex];

			nGroupID = Core_SpawnGroup(tempDelay, nPlayer, UnitData, strSpawnLocation,
				TargetLocList, nWaveLoopInterval, bLoopArmyCheck, false, null, null, null, PredefinedArmyID);

			// A null callback is allowed and simply skipped. Otherwise it runs once per group, in
			// spawn order.
			if (ConditionalAction != null)
			{
				ConditionalAction(nGroupID);
			}
		}

		return nGroupID;
	}

	/// <summary>
	/// Single-unit-type transport wave with no looping. AttackLocList supplies the cargo's attack
	/// location.
	/// </summary>
	public int UtilsWA_SpawnTransport(float nDelay, int nPlayer, string strTransportType, string strUnitType, int nUnitsPerGroup, List<string> SpawnLocList, List<string> TargetLocList, List<string> AttackLocList)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));
		return UtilsWA_SpawnTransportLoop(nDelay, nPlayer, strTransportType, UnitData, SpawnLocList, TargetLocList, 0f, false, AttackLocList);
	}

	public int UtilsWA_SpawnTransport(float nDelay, int nPlayer, string strTransportType, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> TargetLocList, List<string> AttackLocList)
	{
		return UtilsWA_SpawnTransportLoop(nDelay, nPlayer, strTransportType, UnitData, SpawnLocList, TargetLocList, 0f, false, AttackLocList);
	}

	public int UtilsWA_SpawnTransportLoop(float nDelay, int nPlayer, string strTransportType, string strUnitType, int nUnitsPerGroup, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck, List<string> AttackLocList)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));
		return UtilsWA_SpawnTransportLoop(nDelay, nPlayer, strTransportType, UnitData, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, AttackLocList);
	}

	/// <summary>
	/// Core transport builder. The transport type becomes the spawned group, and UnitData becomes
	/// its cargo.
	/// </summary>
	public int UtilsWA_SpawnTransportLoop(float nDelay, int nPlayer, string strTransportType, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck, List<string> AttackLocList)
	{
		List<UnitDataSet> TransportData = new List<UnitDataSet>();
		// Each call spawns exactly one transport.
		TransportData.Add(new UnitDataSet(strTransportType, 1));

		int nSpawnLocCount = SpawnLocList.Count;
		int nSpawnLocIndex = RandInt(0, nSpawnLocCount - 1);
		String strSpawnLocation = SpawnLocList[nSpawnLocIndex];
		int nTargetLocCount = TargetLocList.Count;
		// The last entry of TargetLocList is the drop location, while the whole list is still
		// passed on. TargetLocList, SpawnLocList and AttackLocList must all be non-empty.
		String strDropLocation = TargetLocList[nTargetLocCount - 1];
		int nAttackLocCount = AttackLocList.Count;
		int nAttackLocIndex = RandInt(0, nAttackLocCount - 1);
		// The cargo's attack location is drawn at random from AttackLocList.
		String strAttackLocation = AttackLocList[nAttackLocIndex];

		// The transport is the group itself. UnitData is passed as cargo with the drop and attack
		// locations, and -1 asks for a fresh army.
		return Core_SpawnGroup(nDelay, nPlayer, TransportData, strSpawnLocation, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, false, UnitData, strDropLocation, strAttackLocation, -1);
	}

	#endregion WAVE UTILITIES
}
