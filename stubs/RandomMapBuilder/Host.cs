// Stand-in for the game's random-map engine (not the engine itself): the match the host lays down
// before it calls Main(), and a read-out of what the script recorded. No game runs here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RandomMapBuilder
{
    public sealed class PlayerSlot
    {
        public bool Human;
        public bool Spectator;
        public int Team;
        public eCivType Civ;
        public float StartX;
        public float StartZ;
        public int Level;
    }

    public sealed class ExternalObject
    {
        public string Area;
        public int Team;
        public string Data;
        public bool ForceToCenter;
        public string Type;
        public string Name;
        public int Count;
        public bool UseQuestTargetIndicator;
        public GroupingRotationType RotationType;
        public bool RotateUnitOrientations;
    }

    public sealed class TriggerRecord
    {
        public int Id;
        public string Name;
        public bool[] Flags;
        public int Priority;
        public bool Active;
        public List<string> Conditions = new List<string>();
        public List<string> Effects = new List<string>();

        public override string ToString() =>
            "#" + Id + " " + Name + " [" + string.Join(", ", Flags.Select(f => f ? "true" : "false")) + "] priority " + Priority
            + (Active ? "" : " inactive") + "\n    if:   " + string.Join("\n          ", Conditions) + "\n    then: " + string.Join("\n          ", Effects);
    }

    public sealed class ArmyRecord
    {
        public int Id;
        public int Player;
        public string Name;
        public List<int> ObjectDefs = new List<int>();
    }

    public sealed class PlacedUnit
    {
        public int Id;
        public int Player;
        public string Def;
        public string Unit;
        /// <summary>The placing call: PlaceAtLoc, PlaceInArea or PlaceAtAreaLoc.</summary>
        public string How;
        public float X;
        public float Z;
    }

    /// <summary>Host state: static, because the script calls static engine members.</summary>
    public static class Host
    {
        // Laid down by the host.
        public static List<PlayerSlot> Players = new List<PlayerSlot>();
        public static Dictionary<string, string> Variables = new Dictionary<string, string>();
        public static Dictionary<string, Area> Areas = new Dictionary<string, Area>();
        public static List<ExternalObject> ExternalObjects = new List<ExternalObject>();
        public static Dictionary<string, List<Constraint>> QuestTargetConstraints = new Dictionary<string, List<Constraint>>();
        public static Dictionary<string, bool> QuestTargetPlaceAtCenter = new Dictionary<string, bool>();
        public static float MapSizeX = 400f;
        public static float MapSizeZ = 400f;
        public static Random Random = new Random(0);

        // Recorded from the script.
        public static List<TriggerRecord> Triggers = new List<TriggerRecord>();
        public static TriggerRecord CurrentTrigger;
        public static List<ArmyRecord> Armies = new List<ArmyRecord>();
        public static List<PlacedUnit> Units = new List<PlacedUnit>();
        public static List<Area> BuiltAreas = new List<Area>();
        public static List<string> ObjectReplacements = new List<string>();
        public static List<string> Log = new List<string>();
        public static string LightingSet;
        public static string ScenarioPath;
        public static bool SkipBeautify;
        public static string StatusText;
        public static float Progress;
        public static int NextObjectDefId;

        /// <summary>Clears the match and everything recorded, and seeds RandInt.</summary>
        public static void Reset(int seed = 0)
        {
            Players.Clear();
            Variables.Clear();
            Areas.Clear();
            ExternalObjects.Clear();
            QuestTargetConstraints.Clear();
            QuestTargetPlaceAtCenter.Clear();
            MapSizeX = 400f;
            MapSizeZ = 400f;
            Random = new Random(seed);
            Triggers.Clear();
            CurrentTrigger = null;
            Armies.Clear();
            Units.Clear();
            BuiltAreas.Clear();
            ObjectReplacements.Clear();
            Log.Clear();
            LightingSet = null;
            ScenarioPath = null;
            SkipBeautify = false;
            StatusText = null;
            Progress = 0f;
            NextObjectDefId = 0;
        }

        public static void AddPlayer(bool human, int team, eCivType civ, int level, float startX = 0f, float startZ = 0f, bool spectator = false) =>
            Players.Add(new PlayerSlot { Human = human, Spectator = spectator, Team = team, Civ = civ, Level = level, StartX = startX, StartZ = startZ });

        /// <summary>A scenario area, placed at (x, z) in meters.</summary>
        public static void AddArea(string name, float x, float z) => Areas[name] = new Area(name) { X = x, Z = z };

        public static TriggerRecord Trigger(string name) => Triggers.Single(t => t.Name == name);

        public static IEnumerable<TriggerRecord> TriggersNamed(string prefix) => Triggers.Where(t => t.Name.StartsWith(prefix, StringComparison.Ordinal));
    }
}
