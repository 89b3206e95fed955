// Stand-in for the game's random-map engine (not the engine itself): areas, object definitions,
// groupings, classes and constraints. Placing records units at the given place or the area's place.
using System.Collections.Generic;
using System.Linq;

namespace RandomMapBuilder
{
    public enum GroupingRotationType
    {
        None,
        Random,
    }

    public enum TECH_STATUS
    {
        TECH_STATUS_OBTAINABLE = 1,
        TECH_STATUS_ACTIVE = 2,
    }

    /// <summary>A player's civilization; the value is also the civ's row in the script's civ tables.</summary>
    public enum eCivType
    {
        Civ_Greek,
        Civ_Egyptian,
        Civ_Celtic,
        Civ_Persian,
        Civ_Babylonian,
        Civ_Norse,
        Civ_Aegyptus,
        Civ_PalaceGreece,
    }

    public class Class
    {
        public string Name;
        public Class(string name) => Name = name;
    }

    public class Constraint
    {
        public string Name;
        public Constraint(string name) => Name = name;
    }

    public class EdgeDistanceConstraint : Constraint
    {
        public Area Area;
        public float Distance;
        public EdgeDistanceConstraint(string name, Area area, float distance) : base(name) { Area = area; Distance = distance; }
    }

    public class ClassDistanceConstraint : Constraint
    {
        public Class Class;
        public float Distance;
        public ClassDistanceConstraint(string name, Class cls, float distance) : base(name) { Class = cls; Distance = distance; }
    }

    public class Area
    {
        public string Name;
        public float X;
        public float Z;
        public int Player = -1;
        public float MinSize;
        public float MaxSize;
        public float Coherence;
        public string TerrainType;
        public int MinBlobs;
        public int MaxBlobs;
        public bool WarnFailure = true;
        public bool Quest;
        public List<Class> Classes = new List<Class>();

        public Area(string name) => Name = name;

        public void SetAsPlayersArea(int player) => Player = player;
        public void SetSize(float min, float max) { MinSize = min; MaxSize = max; }
        public void AddToClass(Class cls) => Classes.Add(cls);
        public void SetCoherence(float coherence) => Coherence = coherence;
        public void SetTerrainType(string terrain) => TerrainType = terrain;
        public void SetMinBlobs(int blobs) => MinBlobs = blobs;
        public void SetMaxBlobs(int blobs) => MaxBlobs = blobs;
        public void SetWarnFailure(bool warn) => WarnFailure = warn;
        public void SetQuest(bool quest) => Quest = quest;

        public void SetToPlayerLoc(int player)
        {
            X = Host.Players[player].StartX;
            Z = Host.Players[player].StartZ;
        }

        public void Build() => Host.BuiltAreas.Add(this);
    }

    /// <summary>What can be placed: each call records the units at the place it names.</summary>
    public abstract class Placeable
    {
        public string Name;

        protected abstract IEnumerable<string> UnitsToPlace { get; }

        public void PlaceAtLoc(int player, float xFraction, float zFraction, int count) =>
            Place("PlaceAtLoc", player, RandomMap.XFractionToMeters(xFraction), RandomMap.ZFractionToMeters(zFraction), count);
        public void PlaceInArea(int player, Area area, int count) => Place("PlaceInArea", player, area.X, area.Z, count);
        public void PlaceAtAreaLoc(int player, Area area, int count) => Place("PlaceAtAreaLoc", player, area.X, area.Z, count);

        void Place(string how, int player, float x, float z, int count)
        {
            for (int i = 0; i < count; i++)
                foreach (string unit in UnitsToPlace)
                    Host.Units.Add(new PlacedUnit { Id = Host.Units.Count + 1, Player = player, Def = Name, Unit = unit, How = how, X = x, Z = z });
        }
    }

    public class ObjectDef : Placeable
    {
        public int mID;
        public List<(string Unit, int Count, float ClusterDistance)> Items = new List<(string, int, float)>();
        public List<Class> Classes = new List<Class>();
        public List<Constraint> Constraints = new List<Constraint>();
        public string QuestTargetIndicator;
        public float MinDistance;
        public float MaxDistance;

        public ObjectDef(string name)
        {
            Name = name;
            mID = Host.NextObjectDefId++;
        }

        public bool AddItem(string unit) => AddItem(unit, 1, 0f);

        /// <summary>False, and nothing added, for an empty unit name.</summary>
        public bool AddItem(string unit, int count, float clusterDistance)
        {
            if (string.IsNullOrEmpty(unit))
                return false;
            Items.Add((unit, count, clusterDistance));
            return true;
        }

        public void AddToClass(Class cls) => Classes.Add(cls);
        public void AddConstraint(Constraint constraint) => Constraints.Add(constraint);
        public void SetQuestTargetIndicator(string effect) => QuestTargetIndicator = effect;
        public void SetMinDistance(float distance) => MinDistance = distance;
        public void SetMaxDistance(float distance) => MaxDistance = distance;

        protected override IEnumerable<string> UnitsToPlace => Items.SelectMany(item => Enumerable.Repeat(item.Unit, item.Count));

        /// <summary>The id of the first unit this definition placed for the player, or -1.</summary>
        public int GetUnitPlacedOfPlayer(int player) => Host.Units.Find(u => u.Def == Name && u.Player == player)?.Id ?? -1;
    }

    public class Grouping : Placeable
    {
        public string Data;
        public bool PlaceOffMapOK;
        public GroupingRotationType RotationType;
        public bool RotateUnitOrientations;
        public List<Class> Classes = new List<Class>();
        public List<Constraint> Constraints = new List<Constraint>();

        public Grouping(string name, string data) { Name = name; Data = data; }

        public void SetGroupingPlaceOffMapOK(bool ok) => PlaceOffMapOK = ok;
        public void AddToClass(Class cls) => Classes.Add(cls);
        public void SetRotationType(GroupingRotationType type) => RotationType = type;
        public void SetRotateUnitOrientations(bool rotate) => RotateUnitOrientations = rotate;
        public void AddConstraint(Constraint constraint) => Constraints.Add(constraint);

        protected override IEnumerable<string> UnitsToPlace => new[] { Data };
    }
}
