// Stand-in for the game's random-map engine (not the engine itself): the base class a map script
// derives from. It answers from what the host laid down in Host and records what the script asks for.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace RandomMapBuilder
{
    public abstract partial class RandomMap
    {
        public abstract void Main();

        // ---- Players ----
        public int cNumberPlayers => Host.Players.Count;
        public static bool IsPlayerHuman(int player) => Slot(player)?.Human ?? false;
        public static bool IsPlayerSpectator(int player) => Slot(player)?.Spectator ?? false;
        public static int GetPlayerTeam(int player) => Slot(player)?.Team ?? -1;
        public static int GetPlayerCiv(int player) => (int)(Slot(player)?.Civ ?? 0);
        public static int GetPlayerLevel(int player) => Slot(player)?.Level ?? 0;
        static PlayerSlot Slot(int player) => player >= 0 && player < Host.Players.Count ? Host.Players[player] : null;

        // ---- Randomness and settings ----
        /// <summary>A whole number from min to max, both included.</summary>
        public static int RandInt(int min, int max) => Host.Random.Next(min, max + 1);

        public static int VariableGet(string name, int defaultValue) =>
            Host.Variables.TryGetValue(name, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static bool VariableGet(string name, bool defaultValue) =>
            Host.Variables.TryGetValue(name, out string v) ? bool.Parse(v) : defaultValue;
        public static string VariableGet(string name, string defaultValue) =>
            Host.Variables.TryGetValue(name, out string v) ? v : defaultValue;

        // ---- Log ----
        public static void Info(string text) => Host.Log.Add("INFO: " + text);
        public static void Error(string text) => Host.Log.Add("ERROR: " + text);
        public static void SetStatusText(string text, float progress)
        {
            Host.StatusText = text;
            Host.Progress = progress;
        }

        // ---- Map ----
        public void InitializeFromScenario(string path) => Host.ScenarioPath = path;
        public void SetSkipBeautify(bool skip) => Host.SkipBeautify = skip;
        public void AddObjectReplacement(string from, string to) => Host.ObjectReplacements.Add(from + " -> " + to);
        public void SetLightingSet(string lightSet) => Host.LightingSet = lightSet;
        public static float XFractionToMeters(float x) => x * Host.MapSizeX;
        public static float ZFractionToMeters(float z) => z * Host.MapSizeZ;
        public static float XMetersToFraction(float x) => x / Host.MapSizeX;
        public static float ZMetersToFraction(float z) => z / Host.MapSizeZ;

        /// <summary>The "x, y, z" form that trigger locations take, on the ground.</summary>
        public static string GetTriggerLocationString(float x, float z) => Text(x) + ", 0, " + Text(z);

        public static void GetUnitPosition(int unitId, out float x, out float z)
        {
            PlacedUnit unit = Host.Units.Find(u => u.Id == unitId);
            x = unit?.X ?? 0f;
            z = unit?.Z ?? 0f;
        }

        // ---- Quest objects ----
        public int cNumberExternalObjects => Host.ExternalObjects.Count;
        public static string ExternObjGetArea(int i) => Host.ExternalObjects[i].Area;
        public static int ExternObjGetTeam(int i) => Host.ExternalObjects[i].Team;
        public static string ExternObjGetData(int i) => Host.ExternalObjects[i].Data;
        public static bool ExternObjGetForceToCenter(int i) => Host.ExternalObjects[i].ForceToCenter;
        public static string ExternObjGetType(int i) => Host.ExternalObjects[i].Type;
        public static string ExternObjGetName(int i) => Host.ExternalObjects[i].Name;
        public static int ExternObjGetCount(int i) => Host.ExternalObjects[i].Count;
        public static bool ExternObjGetUseQuestTargetIndicator(int i) => Host.ExternalObjects[i].UseQuestTargetIndicator;
        public static GroupingRotationType ExternObjGetGroupingRotationType(int i) => Host.ExternalObjects[i].RotationType;
        public static bool ExternObjGetGroupingRotateUnitOrientations(int i) => Host.ExternalObjects[i].RotateUnitOrientations;
        public Dictionary<string, List<Constraint>> mQuestTargetConstraints => Host.QuestTargetConstraints;
        public Dictionary<string, bool> mQuestTargetPlaceAtCenter => Host.QuestTargetPlaceAtCenter;
        public void SetQuestTargetPlaceAtCenter(string area, bool value) => Host.QuestTargetPlaceAtCenter[area] = value;

        // ---- Areas ----
        public static Area FindArea(string name) => Host.Areas.TryGetValue(name, out Area area) ? area : null;
        public static float AreaTilesToFraction(int tiles) => tiles * 4f / (Host.MapSizeX * Host.MapSizeZ);
        public static void GetAreaLocation(Area area, out float x, out float z)
        {
            x = area.X;
            z = area.Z;
        }

        // ---- Armies ----
        public int CreateArmy(int player, string name)
        {
            Host.Armies.Add(new ArmyRecord { Id = Host.Armies.Count, Player = player, Name = name });
            return Host.Armies.Count - 1;
        }

        public void AddUnitsToArmy(int player, int army, int objectDefId) => Host.Armies[army].ObjectDefs.Add(objectDefId);

        internal static string Text(object value) => value switch
        {
            null => "null",
            bool b => b ? "true" : "false",
            float f => f.ToString(CultureInfo.InvariantCulture),
            IEnumerable<string> list => string.Join("; ", list),
            _ => Convert.ToString(value, CultureInfo.InvariantCulture),
        };
    }
}
