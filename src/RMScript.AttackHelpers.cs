using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    #region Army and attack helpers

    /// <summary>
    /// Once per map: sets the quest var ATTACK_COMPLETE that every camp and spawned group waits on;
    /// setting it to 1 later stops them all.
    /// </summary>
    private void UtilsAH_InitAttackManagement()
    {
        if (m_AttackManagementSet)
        {
            return;
        }
        m_AttackManagementSet = true;

        CreateTrigger("UtilsAH_ATTACK_MANAGEMENT", true, true, false, 4, false, false);
        TriggerEffect_QuestVarSet("ATTACK_COMPLETE", 0);
    }

    /// <summary>
    /// The trigger location string of the named scenario area's place.
    /// </summary>
    private string UtilsAH_ConvertAreaToTriggerString(string areaName)
    {
        float areaX = 0f;
        float areaZ = 0f;
        GetAreaLocation(FindArea(areaName), out areaX, out areaZ);
        return GetTriggerLocationString(areaX, areaZ);
    }

    /// <summary>
    /// The group's deploy trigger: each entry's UnitCount of UnitType joins the army at strSpawnLoc.
    /// An entry with a MaintainCount deploys only while the player has fewer of that unit. It is
    /// active, so it fires at once unless a delay, a loop or a timer holds it back.
    /// </summary>
    private int UtilsAH_AddTrigger_DEPLOY2(int nArmy, int nPlayer, List<UnitDataSet> UnitData, string strSpawnLoc, int nIndex)
    {
        int deployTrigger = CreateTrigger("UtilsAH_GROUP_" + nIndex + "_TRIGGER_DEPLOY", true, false);

        foreach (UnitDataSet unitSet in UnitData)
        {
            if (unitSet.MaintainCount > 0)
            {
                TriggerCondition_PlayerUnitCount(nPlayer, unitSet.UnitType, "<", unitSet.MaintainCount);
            }
        }

        // The same limits as every camp.
        TriggerCondition_PlayerPopulation(nPlayer, "<", m_MaxPopAllowed);
        TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);

        foreach (UnitDataSet unitSet in UnitData)
        {
            TriggerEffect_ArmyDeploy(nPlayer, nArmy, unitSet.UnitType, strSpawnLoc, unitSet.UnitCount, "true");
        }

        return deployTrigger;
    }

    /// <summary>
    /// Holds the deploy trigger back until nDelay has passed.
    /// </summary>
    private int UtilsAH_AddTrigger_DELAY(float nDelay, int nDeployTrigger, int nIndex)
    {
        // The deploy trigger must be current when it is switched off.
        SwitchToTrigger(nDeployTrigger);
        SetTriggerActive(false);

        int delayTrigger = CreateTrigger("UtilsAH_GROUP_" + nIndex + "_TRIGGER_DELAY", true, false);
        TriggerCondition_Timer(nDelay);
        TriggerEffect_FireEvent(nDeployTrigger);

        return delayTrigger;
    }

    /// <summary>
    /// Fires the deploy trigger again every nInterval, from its first deploy on. With bArmyCheck
    /// only once the army has no units left.
    /// </summary>
    private int UtilsAH_AddTrigger_LOOP(float nInterval, int nDeployTrigger, int nIndex, int nArmy, int nPlayer, bool bArmyCheck)
    {
        int loopTrigger = CreateTrigger("UtilsAH_GROUP_" + nIndex + "_TRIGGER_LOOP", false, false, true);
        TriggerCondition_Timer(nInterval);

        if (bArmyCheck)
        {
            TriggerCondition_ArmyUnitCount(nPlayer, nArmy, "==", 0);
        }

        TriggerEffect_FireEvent(nDeployTrigger);

        SwitchToTrigger(nDeployTrigger);
        TriggerEffect_FireEvent(loopTrigger);

        return loopTrigger;
    }

    /// <summary>
    /// The trigger the deploy sets off. A patrol walks round its spawn place and targets again and
    /// again; other groups attack-move to each target in turn, and a transport with a drop-off only
    /// moves, so it does not stop to fight on the way to its drop place, the last target.
    /// </summary>
    private int UtilsAH_AddTrigger_MOVEMENT(int nArmy, int nPlayer, List<string> TargetLocList, bool bPatrol, int nDeployTrigger, int nIndex, string strSpawnLoc, bool bDropOff)
    {
        int movementTrigger = CreateTrigger("UtilsAH_GROUP_" + nIndex + "_TRIGGER_MOVE", false, false);

        if (bPatrol)
        {
            List<string> patrolLocList = new List<string> { strSpawnLoc };
            patrolLocList.AddRange(TargetLocList);
            TriggerEffect_ArmyPatrol(nPlayer, nArmy, patrolLocList, "true");
        }
        else
        {
            foreach (string targetLoc in TargetLocList)
            {
                TriggerEffect_ArmyMove(nPlayer, nArmy, targetLoc, bDropOff ? "false" : "true");
            }
        }

        SwitchToTrigger(nDeployTrigger);
        TriggerEffect_FireEvent(movementTrigger);

        return movementTrigger;
    }

    /// <summary>
    /// Once the transport army is at strDropLoc, the cargo is deployed there into the drop army and
    /// sent to attack strAttackLoc. The movement trigger sets it off.
    /// </summary>
    private int UtilsAH_AddTrigger_DROPOFF(int nTransportArmy, int nDropArmy, int nPlayer, List<UnitDataSet> DropOffUnitData, string strDropLoc, string strAttackLoc, int nMovementTrigger, int nIndex)
    {
        int dropOffTrigger = CreateTrigger("UtilsAH_GROUP_" + nIndex + "_TRIGGER_DROPOFF", false, false);
        TriggerCondition_ArmyDistanceToPoint(nPlayer, nTransportArmy, strDropLoc, "<", 10f);

        foreach (UnitDataSet unitSet in DropOffUnitData)
        {
            TriggerEffect_ArmyDeploy(nPlayer, nDropArmy, unitSet.UnitType, strDropLoc, unitSet.UnitCount, "true");
        }

        TriggerEffect_ArmyMove(nPlayer, nDropArmy, strAttackLoc, "true");

        SwitchToTrigger(nMovementTrigger);
        TriggerEffect_FireEvent(dropOffTrigger);

        return dropOffTrigger;
    }

    /// <summary>
    /// Places the grouping for the player at x, z in meters, turned at random when bRotate is set.
    /// </summary>
    private void UtilsAH_AddGrouping(int nPlayer, string strGrouping, float x, float z, string strPrefix, int nIndex, bool bRotate)
    {
        Grouping grouping = new Grouping(strPrefix + nIndex + "_GROUPING", strGrouping);
        grouping.SetRotationType(bRotate ? GroupingRotationType.Random : GroupingRotationType.None);
        grouping.PlaceAtLoc(nPlayer, XMetersToFraction(x), ZMetersToFraction(z), 1);
    }

    #endregion
}
