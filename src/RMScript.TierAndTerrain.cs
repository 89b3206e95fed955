using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    #region Tier and terrain

    /// <summary>
    /// Gaia's nugget guardians, which get the stats of the main player's tier.
    /// </summary>
    private static readonly List<string> _gtNuggetGuardians = new List<string>
    {
        "Nugget_Npc_Hippikon", "Nugget_Npc_GuardWolf", "Nugget_Npc_BanditArcher", "Nugget_Npc_BadariSlinger", "Nugget_Npc_RaiderChief"
    };

    /// <summary>
    /// Once, before the scenario loads: hands the main player's tier to the quest as a quest var.
    /// </summary>
    private void UtilsGT_PreInit()
    {
        if (_gtPreInitComplete)
        {
            return;
        }
        _gtPreInitComplete = true;

        int tier = UtilsGT_GetPlayerTier();
        Info("UtilsGT_PreInit: PlayerTier:[" + tier + "]");
        CreateTrigger("UtilsGT_Tracking_" + _gtCurrentTrackingIndex, true, true, false, 4, false, false);
        _gtCurrentTrackingIndex++;
        TriggerEffect_QuestVarSet(_gtPlayerTier, tier);
    }

    /// <summary>
    /// Once, after placement: Gaia's nugget guardians get the hit points and the melee and ranged
    /// DPS changes of the main player's tier.
    /// </summary>
    private void UtilsGT_Init()
    {
        if (_gtInitComplete)
        {
            return;
        }
        _gtInitComplete = true;

        int tierIndex = UtilsGT_GetPlayerTier() - 1;
        float meleeDps = _gtNuggetMeleeDps[tierIndex];
        float rangedDps = _gtNuggetRangedDps[tierIndex];
        CreateTrigger("UtilsGT_Tracking_" + _gtCurrentTrackingIndex, true, true, false, 4, false, false);
        _gtCurrentTrackingIndex++;
        foreach (string guardian in _gtNuggetGuardians)
        {
            TriggerEffect_ModifyProtoUnit(0, guardian, ModifyProtoUnitFields.Hitpoints.ToString(), _gtNuggetHp[tierIndex], false);
        }
        UtilsCT_AddDPSEffects(0, _gtNuggetGuardians, new float[] { meleeDps, meleeDps, meleeDps, meleeDps }, true);
        UtilsCT_AddDPSEffects(0, _gtNuggetGuardians, new float[] { rangedDps, rangedDps, rangedDps, rangedDps }, false);
    }

    /// <summary>
    /// Tier 1 up to the starting level, one tier more every _gtLevelsPerTier levels, and tier 5 at
    /// the highest level and above.
    /// </summary>
    private int UtilsGT_GetPlayerTier()
    {
        int level = GetPlayerLevel(VariableGet("MainPlayerID", 1));
        level = Math.Max(_gtStartingPlayerLevel, Math.Min(level, _gtMaxPlayerLevel));
        return (level - _gtStartingPlayerLevel) / _gtLevelsPerTier + 1;
    }

    /// <summary>
    /// Selects the named region's terrain. The list is filled on the first call.
    /// </summary>
    private void GetTerrain(string name)
    {
        if (!isTerrainPickerInitalized)
        {
            isTerrainPickerInitalized = true;
            terrainList.Add("Greek Inland", new TerrainData { RegionType = TerrainPickerRegionType.Greek });
            terrainList.Add("Minoan Crete", new TerrainData { RegionType = TerrainPickerRegionType.Greek });
        }

        selectedData = terrainList[name];
        region = name;
    }

    #endregion
}
