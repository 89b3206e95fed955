using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using RandomMapBuilder;

// The stand-in's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Recorded
{
    public const string Quest = "scenarioFile=thymbra.scn";

    /// <summary>Lays the example's match and runs Main() with these map variables.</summary>
    public static RMScript RunQuest(bool coop, params string[] variables)
    {
        Match.Lay(coop);
        return Match.Run(variables);
    }

    public static List<TriggerRecord> Named(string prefix) => Host.TriggersNamed(prefix).ToList();

    public static List<TriggerRecord> Deploys => Host.Triggers.Where(t => t.Name.EndsWith("_TRIGGER_DEPLOY")).ToList();

    /// <summary>Every effect of that kind, over all triggers.</summary>
    public static List<string> Effects(string call) => Host.Triggers.SelectMany(t => t.Effects).Where(e => e.StartsWith(call + "(")).ToList();

    /// <summary>The (player, unit) of each ArmyDeploy effect of the trigger.</summary>
    public static IEnumerable<(int Player, string Unit)> Deployed(TriggerRecord trigger) =>
        trigger.Effects.Select(e => Regex.Match(e, @"^ArmyDeploy\((\d+), \d+, (\w+),")).Where(m => m.Success)
            .Select(m => (int.Parse(m.Groups[1].Value), m.Groups[2].Value));

    /// <summary>Calls one of the script's private methods, the form with that many arguments, as Main() would.</summary>
    public static object Call(RMScript script, string method, params object[] args) =>
        typeof(RMScript).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
            .Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(script, args);
}
