using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    #region Random units

    /// <summary>
    /// Draws a unit of the player's civilization for the stage. Aegyptus draws as Egypt and Palace
    /// Greece as Greece. Without automatic buildings, so only from the stage's own pools.
    /// </summary>
    private string GetRandomUnit(int playerId, EnumGameOfUnit stage)
    {
        switch ((eCivType)GetPlayerCiv(playerId))
        {
            case eCivType.Civ_Egyptian:
            case eCivType.Civ_Aegyptus:
                return EgyptianRandomUnit(playerId, stage, false);
            case eCivType.Civ_Celtic:
                return CelticsRandomUnit(playerId, stage, false);
            case eCivType.Civ_Persian:
                return PersianRandomUnit(playerId, stage, false);
            case eCivType.Civ_Babylonian:
                return BabylonianRandomUnit(playerId, stage, false);
            case eCivType.Civ_Norse:
                return NorseRandomUnit(playerId, stage, false);
            case eCivType.Civ_Greek:
            case eCivType.Civ_PalaceGreece:
            default:
                return GreekRandomUnit(playerId, stage, false);
        }
    }

    /// <summary>
    /// One factory type from the pool, where a repeated entry weighs more, and one age from minAge
    /// to maxAge, both included.
    /// </summary>
    private string GetRandomUnit(int playerId, int minAge, int maxAge, List<FactorySubType> factoryTypes)
    {
        FactorySubType factoryType = factoryTypes[RandInt(0, factoryTypes.Count - 1)];
        return UtilsCH_GetMilitaryUnit(playerId, factoryType, RandInt(minAge, maxAge));
    }

    /// <summary>
    /// One entry of the pool, then one age from its MinAge to its MaxAge.
    /// </summary>
    private string GetRandomUnit(int playerId, List<RandomInfo> pool)
    {
        RandomInfo info = pool[RandInt(0, pool.Count - 1)];
        return UtilsCH_GetMilitaryUnit(playerId, info.ThisFactory, RandInt(info.MinAge, info.MaxAge));
    }

    #endregion
}
