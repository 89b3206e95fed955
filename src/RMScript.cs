using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    private bool isMapSkirmish;
    private bool isTerrainPickerInitalized;
    private RMScript.TerrainData selectedData;
    private string region;
    private string questMapSize;
    private bool m_TODStarted;
    private static Dictionary<string, int> dTechList;
    private int m_TechStatusInactive;
    private static string[] m_CivPrefixArray;
    private static string[] m_CivNameArray;
    private static Dictionary<string, int> m_COMMON_UNITS;
    private static Dictionary<string, int>[] m_CUSTOM_UNITS;
    private static List<RMScript.FactoryTechInfo>[] m_MILITARY_FACTORIES;
    private static List<RMScript.UnitTechInfo>[] m_MILITARY_UNITS;
    private static string[,] m_SKIRMISH_GUARD_UNITS;
    private static string[] m_SKIRMISH_HIGH_RESOURCES_UNIT;
    private static string[] m_CONVERTING_PRIEST_UNITS;
    private static string[] m_CUSTOM_SURVIVAL_UNIT;
    private static string[] m_CUSTOM_SIEGE_BUILDING;
    private static string[] m_CUSTOM_SIEGE_UNIT;
    private static List<Dictionary<string, int>> m_NODE_CAPTURE_UNITS;
    private static string[] m_WALL_UNITS;
    private static List<RMScript.MiscTechInfo>[] m_MISC_TECH;
    private static Dictionary<string, List<int>> dAdvisorList;
    private static List<RMScript.MilestoneTechInfo>[] m_MILESTONE_TECH;
    private bool _gtInitComplete;
    private bool _gtPreInitComplete;
    private bool m_MaxTroopCountSet;
    private bool m_AttackManagementSet;
    private int _flagId;
    private int _pointsNeeded;
    private int _flagQuestId;
    private string _aFlag;
    private string _bFlag;
    private string _cFlag;
    private string _player2S;
    private string _player3S;
    private string _player4S;
    private int _questId;

    /// <summary>
    /// Place all external objects, both units and structure, at their starting locations.
    /// Constraints and class tags are set if they are given in the quest.
    /// </summary>
    /// <param name="questTargetClass">Class to add the placed objects to, if any.</param>
    /// <param name="clusterDistance">Distance as a fraction of a map unit for objects to be clumped together.</param>
    /// <returns>The object definitions and groupings that were created.</returns>
    private RMScript.ExternalObjectSet PlaceExternalObjects(Class questTargetClass, float clusterDistance)
    {
        // Both lists are filled even for entries whose count is zero, so callers still receive
        // those definitions. Dictionary.Add throws if two external objects share a name within the
        // same type.
        RMScript.ExternalObjectSet rmScriptExternalObjectSet = new RMScript.ExternalObjectSet();
        rmScriptExternalObjectSet.ObjectList = new Dictionary<string, ObjectDef>();
        rmScriptExternalObjectSet.GroupingList = new Dictionary<string, Grouping>();
        for (int index1 = 0; index1 < this.cNumberExternalObjects; ++index1)
        {
            string area_name = RandomMap.ExternObjGetArea(index1);
            Area area1 = RandomMap.FindArea(area_name);
            // Entries whose named area does not exist, whose team is negative or whose data is
            // empty are skipped silently.
            if (area1 != null)
            {
                int team = RandomMap.ExternObjGetTeam(index1);
                if (team >= 0)
                {
                    int player = team;
                    if (player >= 0)
                    {
                        string data = RandomMap.ExternObjGetData(index1);
                        if (!(data == ""))
                        {
                            // Stays null when the area has no registered constraints, which skips
                            // the constraint loops below.
                            List<Constraint> mQuestTargetConstraint = null;
                            this.mQuestTargetConstraints.TryGetValue(area_name, out mQuestTargetConstraint);
                            bool flag = RandomMap.ExternObjGetForceToCenter(index1);
                            // The per-area setting is consulted only when the object itself does
                            // not force centering. A missing key leaves the flag false, so
                            // placement falls back to scattering within the area.
                            if (!flag)
                                this.mQuestTargetPlaceAtCenter.TryGetValue(area_name, out flag);
                            string type = RandomMap.ExternObjGetType(index1);
                            string name = RandomMap.ExternObjGetName(index1);
                            if (type == "proto")
                            {
                                ObjectDef obj = new ObjectDef(name);
                                rmScriptExternalObjectSet.ObjectList.Add(name, obj);
                                int count = RandomMap.ExternObjGetCount(index1);
                                if (count > 0)
                                {
                                    // The highlight is set before AddItem, so it is applied even
                                    // if AddItem then fails.
                                    if (RandomMap.ExternObjGetUseQuestTargetIndicator(index1))
                                        obj.SetQuestTargetIndicator("Effects\\GamePlay\\Highlight\\Highlight.xml");
                                    // Class, constraints and placement happen only when the item
                                    // was accepted. A rejected item leaves an empty definition in
                                    // ObjectList.
                                    if (obj.AddItem(data, 1, clusterDistance))
                                    {
                                        if (questTargetClass != null)
                                            obj.AddToClass(questTargetClass);
                                        if (mQuestTargetConstraint != null)
                                        {
                                            foreach (Constraint constraint in mQuestTargetConstraint)
                                                obj.AddConstraint(constraint);
                                        }
                                        // PlaceAtAreaLoc places at the area's location;
                                        // PlaceInArea spreads the count over the area.
                                        if (flag)
                                            obj.PlaceAtAreaLoc(player, area1, count);
                                        else
                                            obj.PlaceInArea(player, area1, count);
                                    }
                                }
                            }
                            else if (type == "group")
                            {
                                Grouping grouping = new Grouping(name, data);
                                grouping.SetGroupingPlaceOffMapOK(true);
                                rmScriptExternalObjectSet.GroupingList.Add(name, grouping);
                                int count = RandomMap.ExternObjGetCount(index1);
                                if (count > 0)
                                {
                                    if (questTargetClass != null)
                                        grouping.AddToClass(questTargetClass);
                                    // Rotation settings are read per entry, so groupings in the
                                    // same area can rotate differently.
                                    GroupingRotationType rotationType = RandomMap.ExternObjGetGroupingRotationType(index1);
                                    grouping.SetRotationType(rotationType);
                                    bool onOrientations = RandomMap.ExternObjGetGroupingRotateUnitOrientations(index1);
                                    grouping.SetRotateUnitOrientations(onOrientations);
                                    if (mQuestTargetConstraint != null)
                                    {
                                        foreach (Constraint constraint in mQuestTargetConstraint)
                                            grouping.AddConstraint(constraint);
                                    }
                                    if (flag)
                                        grouping.PlaceAtAreaLoc(player, area1, count);
                                    else
                                        grouping.PlaceInArea(player, area1, count);
                                }
                            }
                        }
                    }
                }
            }
        }
        return rmScriptExternalObjectSet;
    }

    /// <summary>
    /// Create a player area for each player in the map and place that player at the center of their player area.
    /// Set the class of the player area to the given class.
    /// </summary>
    /// <param name="playerAreaClass">The class to set all players player areas to.</param>
    /// <param name="tiles">The size of the player area in tiles.</param>
    /// <param name="debug">Set the terrain of the player area to a visible debug tile.</param>
    /// <param name="ignoreAI">Only create player areas for human players.</param>
    private void CreatePlayerAreas(Class playerAreaClass, int tiles, bool debug, bool ignoreAI)
    {
        // Area names count up from 1 over only the players that actually get an area, so skipped
        // human, AI or spectator slots leave no gaps in the names.
        int num = 1;
        // The tile count is converted once and used as both minimum and maximum size, so every
        // player area has the same fixed size.
        float tiles1 = RandomMap.AreaTilesToFraction(tiles);
        // Starts at 1, so player index 0 never gets a player area.
        for (int iPlayer = 1; iPlayer < this.cNumberPlayers; ++iPlayer)
        {
            if (ignoreAI && !RandomMap.IsPlayerHuman(iPlayer))
                continue;
            if (RandomMap.IsPlayerSpectator(iPlayer))
                continue;
            Area area = new Area("Player" + (object)num);
            ++num;
            area.SetAsPlayersArea(iPlayer);
            area.SetSize(tiles1, tiles1);
            area.AddToClass(playerAreaClass);
            // Full coherence with exactly one blob keeps each player area a single compact patch.
            area.SetCoherence(1f);
            if (debug)
                area.SetTerrainType("greek\\citytile01_df");
            area.SetMinBlobs(1);
            area.SetMaxBlobs(1);
            area.SetToPlayerLoc(iPlayer);
            // A failed build is not reported as a warning.
            area.SetWarnFailure(false);
            area.SetQuest(true);
            area.Build();
            // Keyed by the area's name, which PlaceExternalObjects looks up to force centered
            // placement.
            this.SetQuestTargetPlaceAtCenter("Player" + (object)(num - 1), true);
        }
    }

    /// <summary>
    /// Defaults to creating areas for human players only.
    /// </summary>
    private void CreatePlayerAreas(Class playerAreaClass, int tiles, bool debug)
      => this.CreatePlayerAreas(playerAreaClass, tiles, debug, true);

    /// <summary>
    /// Defaults to no debug terrain and human players only.
    /// </summary>
    private void CreatePlayerAreas(Class playerAreaClass, int tiles)
      => this.CreatePlayerAreas(playerAreaClass, tiles, false);
}
