// Stand-in for the game's random-map engine (not the engine itself): triggers. Each condition and
// effect is recorded as text on the current trigger, such as "QuestVarCheck(ECaptureA, >=, 40)".
using System.Collections.Generic;
using System.Linq;

namespace RandomMapBuilder
{
    public abstract partial class RandomMap
    {
        public int CreateTrigger(string name, bool active, bool runImmediately) =>
            AddTrigger(name, 0, active, runImmediately);
        public int CreateTrigger(string name, bool active, bool runImmediately, bool loop) =>
            AddTrigger(name, 0, active, runImmediately, loop);
        public int CreateTrigger(string name, bool active, bool runImmediately, bool loop, int priority, bool flag5, bool flag6) =>
            AddTrigger(name, priority, active, runImmediately, loop, flag5, flag6);

        static int AddTrigger(string name, int priority, params bool[] flags)
        {
            Host.CurrentTrigger = new TriggerRecord { Id = Host.Triggers.Count, Name = name, Flags = flags, Priority = priority, Active = flags[0] };
            Host.Triggers.Add(Host.CurrentTrigger);
            return Host.CurrentTrigger.Id;
        }

        public void SwitchToTrigger(int id) => Host.CurrentTrigger = Host.Triggers[id];
        public void SetTriggerPriority(int priority) => Host.CurrentTrigger.Priority = priority;
        public void SetTriggerActive(bool active) => Host.CurrentTrigger.Active = active;

        static void Condition(string name, params object[] args) => Host.CurrentTrigger.Conditions.Add(Call(name, args));
        static void Effect(string name, params object[] args) => Host.CurrentTrigger.Effects.Add(Call(name, args));
        static string Call(string name, object[] args) => name + "(" + string.Join(", ", args.Select(Text)) + ")";

        // ---- Conditions ----
        public void TriggerCondition_Timer(float seconds) => Condition("Timer", seconds);
        public void TriggerCondition_ArmyDistanceToPoint(int player, int army, string location, string op, float distance) =>
            Condition("ArmyDistanceToPoint", player, army, location, op, distance);
        public void TriggerCondition_ArmyUnitCount(int player, int army, string op, int count) => Condition("ArmyUnitCount", player, army, op, count);
        public void TriggerCondition_PlayerUnitCount(int player, string unit, string op, int count) => Condition("PlayerUnitCount", player, unit, op, count);
        public void TriggerCondition_PlayerPopulation(int player, string op, int population) => Condition("PlayerPopulation", player, op, population);
        public void TriggerCondition_PlayerResource(int player, string resource, string op, int amount) =>
            Condition("PlayerResource", player, resource, op, amount);
        public void TriggerCondition_QuestVarCheck(string questVar, string op, int value) => Condition("QuestVarCheck", questVar, op, value);
        public void TriggerCondition_UnitsInArea(int unitId, int player, string unitType, float radius, string op, int count) =>
            Condition("UnitsInArea", unitId, player, unitType, radius, op, count);
        public void TriggerCondition_UnitsInAreaOfPosition(string location, int player, string unitType, float radius, string op, int count) =>
            Condition("UnitsInAreaOfPosition", location, player, unitType, radius, op, count);
        public void TriggerCondition_PercentComplete(int unitId, string op, int percent) => Condition("PercentComplete", unitId, op, percent);
        public void TriggerCondition_PercentDamaged(int unitId, string op, int percent) => Condition("PercentDamaged", unitId, op, percent);
        public void TriggerCondition_IsDead(int unitId) => Condition("IsDead", unitId);

        // ---- Effects ----
        public void TriggerEffect_ArmyDeploy(int player, int army, string unit, string location, int count, string clearFirst) =>
            Effect("ArmyDeploy", player, army, unit, location, count, clearFirst);
        public void TriggerEffect_ArmyMove(int player, int army, string location, string attackMove) =>
            Effect("ArmyMove", player, army, location, attackMove);
        public void TriggerEffect_ArmyMove(int player, int army, string location, string attackMove, int loopTrigger) =>
            Effect("ArmyMove", player, army, location, attackMove, loopTrigger);
        /// <summary>The army walks round the locations in order, again and again.</summary>
        public void TriggerEffect_ArmyPatrol(int player, int army, List<string> locations, string attackMove) =>
            Effect("ArmyPatrol", player, army, locations, attackMove);
        public void TriggerEffect_ArmyKill(int player, int army) => Effect("ArmyKill", player, army);
        public void TriggerEffect_FireEvent(int trigger) => Effect("FireEvent", trigger);
        public void TriggerEffect_DisableTrigger(int trigger) => Effect("DisableTrigger", trigger);
        public void TriggerEffect_UnitMakeInvulnerable(int unitId, string invulnerable) => Effect("UnitMakeInvulnerable", unitId, invulnerable);
        public void TriggerEffect_QuestVarSet(string questVar, int value) => Effect("QuestVarSet", questVar, value);
        public void TriggerEffect_QuestVarModify(string questVar, string op, int value) => Effect("QuestVarModify", questVar, op, value);
        public void TriggerEffect_Convert(int unitId, int player) => Effect("Convert", unitId, player);
        public void TriggerEffect_Destroy(int unitId) => Effect("Destroy", unitId);
        public void TriggerEffect_GrantResources(int player, string resource, int amount) => Effect("GrantResources", player, resource, amount);
        public void TriggerEffect_QuestObjectiveComplete(int questId, string objective) => Effect("QuestObjectiveComplete", questId, objective);
        public void TriggerEffect_QuestObjectiveFail(int questId, string objective) => Effect("QuestObjectiveFail", questId, objective);
        public void TriggerEffect_SetTechStatus(int player, int techId, int status) => Effect("SetTechStatus", player, techId, status);
        public void TriggerEffect_FlareMinimap(int player, int flareType, string location, string visible) =>
            Effect("FlareMinimap", player, flareType, location, visible);
        /// <summary>Relative: value is a fraction of the field (0.1 is 10 % more); else the field is set to value.</summary>
        public void TriggerEffect_ModifyProtoUnit(int player, string protoUnit, string field, float value, bool relative) =>
            Effect("ModifyProtoUnit", player, protoUnit, field, value, relative);
        public void TriggerEffect_SetLightingSet(string lightSet) => Effect("SetLightingSet", lightSet);
    }
}
