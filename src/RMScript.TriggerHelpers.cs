using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    #region Trigger helpers

    /// <summary>
    /// The attack fields a DPS change touches, hack, pierce, crush and bonus, for melee and ranged.
    /// </summary>
    private static readonly ModifyProtoUnitFields[] m_MeleeDPSFields = new ModifyProtoUnitFields[]
    {
        ModifyProtoUnitFields.HandAttackHack, ModifyProtoUnitFields.HandAttackPierce,
        ModifyProtoUnitFields.HandAttackCrush, ModifyProtoUnitFields.HandBonusVsBuilding
    };

    private static readonly ModifyProtoUnitFields[] m_RangedDPSFields = new ModifyProtoUnitFields[]
    {
        ModifyProtoUnitFields.RangedAttackHack, ModifyProtoUnitFields.RangedAttackPierce,
        ModifyProtoUnitFields.RangedAttackCrush, ModifyProtoUnitFields.RangedBonusVsBuilding
    };

    /// <summary>
    /// Sets the unit's hit points to nHealth once nDelay seconds have passed.
    /// </summary>
    private void UtilsCT_ModifyUnitHealth(int nPlayer, string strUnit, int nHealth, int nDelay)
    {
        CreateTrigger("UtilsCT_Health_" + m_CurrentCTTriggerIndex + "_P" + nPlayer, true, true, false, 4, false, false);
        m_CurrentCTTriggerIndex++;
        TriggerCondition_Timer(nDelay);
        TriggerEffect_ModifyProtoUnit(nPlayer, strUnit, ModifyProtoUnitFields.Hitpoints.ToString(), nHealth, false);
    }

    private void UtilsCT_ModifyUnitMeleeDPS(int nPlayer, string strUnit, float fHack, float fPierce, float fCrush, float fBonus)
    {
        UtilsCT_ModifyUnitDPS(nPlayer, new List<string> { strUnit }, fHack, fPierce, fCrush, fBonus, true);
    }

    private void UtilsCT_ModifyUnitRangedDPS(int nPlayer, string strUnit, float fHack, float fPierce, float fCrush, float fBonus)
    {
        UtilsCT_ModifyUnitDPS(nPlayer, new List<string> { strUnit }, fHack, fPierce, fCrush, fBonus, false);
    }

    /// <summary>
    /// Changes the units' melee or ranged attack by a share of it: -0.2 is 20 % less, 0.5 is half
    /// as much again.
    /// </summary>
    private void UtilsCT_ModifyUnitDPS(int nPlayer, List<string> Units, float fHack, float fPierce, float fCrush, float fBonus, bool bMelee)
    {
        CreateTrigger("UtilsCT_DPS_" + m_CurrentCTTriggerIndex + "_P" + nPlayer, true, true, false, 4, false, false);
        m_CurrentCTTriggerIndex++;
        UtilsCT_AddDPSEffects(nPlayer, Units, new float[] { fHack, fPierce, fCrush, fBonus }, bMelee);
    }

    /// <summary>
    /// Changes the AI player's units by fChange once the human player's population reaches
    /// nPopulation.
    /// </summary>
    private void UtilsCT_SetDPSPopCheckToggle(float fChange, List<string> Units, int nAiPlayer, int nHumanPlayer, int nPopulation, bool bMelee)
    {
        CreateTrigger("UtilsCT_DPSPopCheck_" + m_CurrentCTTriggerIndex + "_P" + nAiPlayer, true, false, false, 4, false, false);
        m_CurrentCTTriggerIndex++;
        TriggerCondition_PlayerPopulation(nHumanPlayer, ">=", nPopulation);
        UtilsCT_AddDPSEffects(nAiPlayer, Units, new float[] { fChange, fChange, fChange, fChange }, bMelee);
    }

    private void UtilsCT_AddDPSEffects(int nPlayer, List<string> Units, float[] changes, bool bMelee)
    {
        ModifyProtoUnitFields[] fields = bMelee ? m_MeleeDPSFields : m_RangedDPSFields;
        foreach (string unit in Units)
        {
            for (int i = 0; i < fields.Length; i++)
            {
                TriggerEffect_ModifyProtoUnit(nPlayer, unit, fields[i].ToString(), changes[i], true);
            }
        }
    }

    /// <summary>
    /// Once a map: the lighting of time of day nStartTod (1 is morning, as in SetMapLighting), then
    /// the next time of day at each of the three given times, back to morning after evening.
    /// </summary>
    private void UtilsCT_StartDayNightCycle(int nStartTod, float fFirstChange, float fSecondChange, float fThirdChange)
    {
        if (m_TODStarted)
        {
            return;
        }
        m_TODStarted = true;

        // The times of day that have a lighting set come before eTimeOfDayRandom.
        int numTimesOfDay = (int)timeOfDay.eTimeOfDayRandom;
        SetLightingSet(UtilsCT_GetLightSet((timeOfDay)((nStartTod - 1) % numTimesOfDay)));

        float[] changeTimes = new float[] { fFirstChange, fSecondChange, fThirdChange };
        for (int i = 0; i < changeTimes.Length; i++)
        {
            CreateTrigger("UtilsCT_TimeOfDay_" + m_CurrentCTTriggerIndex, true, false, false, 4, false, false);
            m_CurrentCTTriggerIndex++;
            TriggerCondition_Timer(changeTimes[i]);
            TriggerEffect_SetLightingSet(UtilsCT_GetLightSet((timeOfDay)((nStartTod + i) % numTimesOfDay)));
        }
    }

    /// <summary>
    /// eTimeOfDayNoon gives "Noon", the names SetMapLighting sets.
    /// </summary>
    private static string UtilsCT_GetLightSet(timeOfDay tod)
    {
        return tod.ToString().Substring("eTimeOfDay".Length);
    }

    /// <summary>
    /// Every nInterval, each AI player of the team sells nSellAmount (a negative grant) of a
    /// resource it has more than nSellAbove of, and buys nBuyAmount of one it has less than
    /// nBuyBelow of.
    /// </summary>
    private void UtilsEC_AddMarketManager(int nTeam, int nSellAbove, int nBuyBelow, int nSellAmount, int nBuyAmount, float nInterval)
    {
        string[] resources = new string[] { "food", "wood", "gold" };
        for (int nPlayer = 1; nPlayer < cNumberPlayers; nPlayer++)
        {
            if (GetPlayerTeam(nPlayer) != nTeam || IsPlayerHuman(nPlayer))
            {
                continue;
            }

            foreach (string resource in resources)
            {
                CreateTrigger("UtilsEC_MarketSell_" + m_CurrentCTTriggerIndex + "_P" + nPlayer, true, false, true);
                m_CurrentCTTriggerIndex++;
                TriggerCondition_Timer(nInterval);
                TriggerCondition_PlayerResource(nPlayer, resource, ">", nSellAbove);
                TriggerEffect_GrantResources(nPlayer, resource, nSellAmount);

                CreateTrigger("UtilsEC_MarketBuy_" + m_CurrentCTTriggerIndex + "_P" + nPlayer, true, false, true);
                m_CurrentCTTriggerIndex++;
                TriggerCondition_Timer(nInterval);
                TriggerCondition_PlayerResource(nPlayer, resource, "<", nBuyBelow);
                TriggerEffect_GrantResources(nPlayer, resource, nBuyAmount);
            }
        }
    }

    #endregion
}
