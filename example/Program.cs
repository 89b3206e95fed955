// The start: does the engine's part and no more. It lays down a match, sets the map variables from
// the command line (Name=Value), creates RMScript, calls Main() and prints what was recorded.
//   dotnet run --project example -- [--coop] [--seed N] scenarioFile=thymbra.scn QuestID=1 EnemyTeamID=2
using System;
using System.Linq;
using RandomMapBuilder;

public static class Match
{
    /// <summary>
    /// Slot 0 Gaia, 1 the human main player, 2-6 AI enemies (team index 1), 7 the co-op slot (human
    /// only in co-op), 8 an AI ally; the scenario's areas and a few quest objects.
    /// </summary>
    public static void Lay(bool coop, int seed = 0)
    {
        Host.Reset(seed);
        Host.AddPlayer(false, 0, eCivType.Civ_Greek, 0);
        Host.AddPlayer(true, 0, eCivType.Civ_Greek, 27, 200f, 40f);
        Host.AddPlayer(false, 1, eCivType.Civ_Aegyptus, 30, 60f, 340f);
        Host.AddPlayer(false, 1, eCivType.Civ_Persian, 30, 200f, 360f);
        Host.AddPlayer(false, 1, eCivType.Civ_Norse, 30, 340f, 340f);
        Host.AddPlayer(false, 1, eCivType.Civ_Celtic, 30, 40f, 200f);
        Host.AddPlayer(false, 1, eCivType.Civ_Babylonian, 30, 360f, 200f);
        Host.AddPlayer(coop, 0, eCivType.Civ_Egyptian, 22, 240f, 40f);
        Host.AddPlayer(false, 0, eCivType.Civ_PalaceGreece, 30, 160f, 40f);

        Host.AddArea("Player2", 60f, 340f);
        Host.AddArea("Player3", 200f, 360f);
        Host.AddArea("Player4", 340f, 340f);
        Host.AddArea("Quest_Area_A", 120f, 200f);
        Host.AddArea("Quest_Area_B", 200f, 240f);
        Host.AddArea("Quest_Area_C", 280f, 200f);

        Host.ExternalObjects.Add(new ExternalObject { Area = "Quest_Area_A", Team = 0, Type = "proto", Name = "FlagA", Data = "Flag", Count = 1, ForceToCenter = true, UseQuestTargetIndicator = true });
        Host.ExternalObjects.Add(new ExternalObject { Area = "Quest_Area_B", Team = 0, Type = "proto", Name = "FlagB", Data = "Flag", Count = 1 });
        Host.ExternalObjects.Add(new ExternalObject { Area = "Quest_Area_C", Team = 0, Type = "proto", Name = "FlagC", Data = "Flag", Count = 1 });
        Host.ExternalObjects.Add(new ExternalObject { Area = "Player3", Team = 3, Type = "group", Name = "PersianCamp", Data = "Camp_Persian", Count = 1, RotationType = GroupingRotationType.Random });
    }

    /// <summary>Sets each Name=Value argument as a map variable and runs the script.</summary>
    public static RMScript Run(params string[] variables)
    {
        foreach (string variable in variables)
        {
            int split = variable.IndexOf('=');
            Host.Variables[variable.Substring(0, split)] = variable.Substring(split + 1);
        }
        RMScript script = new RMScript();
        script.Main();
        return script;
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        int seedAt = Array.IndexOf(args, "--seed");
        Match.Lay(args.Contains("--coop"), seedAt >= 0 ? int.Parse(args[seedAt + 1]) : Environment.TickCount);
        Match.Run(args.Where(a => a.Contains('=')).ToArray());

        Console.WriteLine("Status: " + Host.StatusText);
        Console.WriteLine("\nLog:");
        Host.Log.ForEach(line => Console.WriteLine("  " + line));
        Console.WriteLine("\nPlaced:");
        Host.Units.ForEach(u => Console.WriteLine("  #" + u.Id + " " + u.Unit + " (" + u.Def + ") player " + u.Player + " at " + u.X + ", " + u.Z));
        Console.WriteLine("\nLighting: " + (Host.LightingSet ?? "(default)"));
        Console.WriteLine("\nTriggers:");
        Host.Triggers.ForEach(t => Console.WriteLine("  " + t));
    }
}
