using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    private bool isMapSkirmish;
    private bool isTerrainPickerInitalized;
    private TerrainData selectedData;
    private string region;
    private string questMapSize;
    private bool m_TODStarted;
    private static Dictionary<string, int> dTechList;
    private int m_TechStatusInactive;
    private static string[] m_CivPrefixArray;
    private static string[] m_CivNameArray;
    private static Dictionary<string, int> m_COMMON_UNITS;
    private static Dictionary<string, int>[] m_CUSTOM_UNITS;
    private static List<FactoryTechInfo>[] m_MILITARY_FACTORIES;
    private static List<UnitTechInfo>[] m_MILITARY_UNITS;
    private static string[,] m_SKIRMISH_GUARD_UNITS;
    private static string[] m_SKIRMISH_HIGH_RESOURCES_UNIT;
    private static string[] m_CONVERTING_PRIEST_UNITS;
    private static string[] m_CUSTOM_SURVIVAL_UNIT;
    private static string[] m_CUSTOM_SIEGE_BUILDING;
    private static string[] m_CUSTOM_SIEGE_UNIT;
    private static List<Dictionary<string, int>> m_NODE_CAPTURE_UNITS;
    private static string[] m_WALL_UNITS;
    private static List<MiscTechInfo>[] m_MISC_TECH;
    private static Dictionary<string, List<int>> dAdvisorList;
    private static List<MilestoneTechInfo>[] m_MILESTONE_TECH;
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
    private ExternalObjectSet PlaceExternalObjects(Class questTargetClass, float clusterDistance)
    {
        // Both lists are filled even for entries whose count is zero, so callers still receive
        // those definitions. Dictionary.Add throws if two external objects share a name within the
        // same type.
        ExternalObjectSet objectSet = new ExternalObjectSet();
        objectSet.ObjectList = new Dictionary<string, ObjectDef>();
        objectSet.GroupingList = new Dictionary<string, Grouping>();
        for (int i = 0; i < this.cNumberExternalObjects; ++i)
        {
            string areaName = RandomMap.ExternObjGetArea(i);
            Area area = RandomMap.FindArea(areaName);
            // Entries whose named area does not exist, whose team is negative or whose data is
            // empty are skipped silently.
            if (area != null)
            {
                int player = RandomMap.ExternObjGetTeam(i);
                if (player >= 0)
                {
                    string data = RandomMap.ExternObjGetData(i);
                    if (data != "")
                    {
                        // Stays null when the area has no registered constraints, which skips
                        // the constraint loops below.
                        List<Constraint> constraints = null;
                        this.mQuestTargetConstraints.TryGetValue(areaName, out constraints);
                        bool placeAtCenter = RandomMap.ExternObjGetForceToCenter(i);
                        // The per-area setting is consulted only when the object itself does
                        // not force centering. A missing key leaves it false, so placement
                        // falls back to scattering within the area.
                        if (!placeAtCenter)
                            this.mQuestTargetPlaceAtCenter.TryGetValue(areaName, out placeAtCenter);
                        string type = RandomMap.ExternObjGetType(i);
                        string name = RandomMap.ExternObjGetName(i);
                        if (type == "proto")
                        {
                            ObjectDef obj = new ObjectDef(name);
                            objectSet.ObjectList.Add(name, obj);
                            int count = RandomMap.ExternObjGetCount(i);
                            if (count > 0)
                            {
                                // The highlight is set before AddItem, so it is applied even
                                // if AddItem then fails.
                                if (RandomMap.ExternObjGetUseQuestTargetIndicator(i))
                                    obj.SetQuestTargetIndicator("Effects\\GamePlay\\Highlight\\Highlight.xml");
                                // Class, constraints and placement happen only when the item
                                // was accepted. A rejected item leaves an empty definition in
                                // ObjectList.
                                if (obj.AddItem(data, 1, clusterDistance))
                                {
                                    if (questTargetClass != null)
                                        obj.AddToClass(questTargetClass);
                                    if (constraints != null)
                                    {
                                        foreach (Constraint constraint in constraints)
                                            obj.AddConstraint(constraint);
                                    }
                                    // PlaceAtAreaLoc places at the area's location;
                                    // PlaceInArea spreads the count over the area.
                                    if (placeAtCenter)
                                        obj.PlaceAtAreaLoc(player, area, count);
                                    else
                                        obj.PlaceInArea(player, area, count);
                                }
                            }
                        }
                        else if (type == "group")
                        {
                            Grouping grouping = new Grouping(name, data);
                            grouping.SetGroupingPlaceOffMapOK(true);
                            objectSet.GroupingList.Add(name, grouping);
                            int count = RandomMap.ExternObjGetCount(i);
                            if (count > 0)
                            {
                                if (questTargetClass != null)
                                    grouping.AddToClass(questTargetClass);
                                // Rotation settings are read per entry, so groupings in the
                                // same area can rotate differently.
                                GroupingRotationType rotationType = RandomMap.ExternObjGetGroupingRotationType(i);
                                grouping.SetRotationType(rotationType);
                                bool rotateOrientations = RandomMap.ExternObjGetGroupingRotateUnitOrientations(i);
                                grouping.SetRotateUnitOrientations(rotateOrientations);
                                if (constraints != null)
                                {
                                    foreach (Constraint constraint in constraints)
                                        grouping.AddConstraint(constraint);
                                }
                                if (placeAtCenter)
                                    grouping.PlaceAtAreaLoc(player, area, count);
                                else
                                    grouping.PlaceInArea(player, area, count);
                            }
                        }
                    }
                }
            }
        }
        return objectSet;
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
        int areaNumber = 1;
        // The tile count is converted once and used as both minimum and maximum size, so every
        // player area has the same fixed size.
        float size = RandomMap.AreaTilesToFraction(tiles);
        // Starts at 1, so player index 0 never gets a player area.
        for (int iPlayer = 1; iPlayer < this.cNumberPlayers; ++iPlayer)
        {
            if (ignoreAI && !RandomMap.IsPlayerHuman(iPlayer))
                continue;
            if (RandomMap.IsPlayerSpectator(iPlayer))
                continue;
            Area area = new Area("Player" + areaNumber);
            ++areaNumber;
            area.SetAsPlayersArea(iPlayer);
            area.SetSize(size, size);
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
            this.SetQuestTargetPlaceAtCenter("Player" + (areaNumber - 1), true);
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
