// STAND-IN FOR THE GAME ENGINE, not the engine. The engine is the host program that loads a
// random-map script and calls Main(); it is not rebuilt here. This file gives the script the
// types and members that it calls and records what the script asks for in public fields that a
// host and the tests read: status text, placed objects, armies, triggers, quest variables and wall
// civs. There is no placement solver, no terrain and no game simulation: an object is placed at
// the point it is asked for, and constraints, classes and distances are taken and not used.
// A scenario is plain text, one entry a line, in meters: "size <width> <height>" and
// "area <name> <x> <z>"; blank lines and lines starting with '#' are skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

public enum TerrainPickerRegionType { }
public enum GroupingRotationType { GroupingRotationTypeLookAtCenter }
public class TerrainData { }
public class AnimalCollective { }
public class ExternalObjectSet { }

public class Class
{
    public string Name;
    public Class(string name) { Name = name; }
}

public class Constraint
{
    public string Name;
}

public class ClassDistanceConstraint : Constraint
{
    public ClassDistanceConstraint(string name, Class objClass, float distance) { Name = name; }
}

public class EdgeDistanceConstraint : Constraint
{
    public EdgeDistanceConstraint(string name, Area area, float distance) { Name = name; }
}

public class Area
{
    public string Name;
    public float X, Z;
}

public class PlacedObject
{
    public int DefID, Player;
    public string Name, Unit;
    public float X, Z;
}

public class Army
{
    public int Player;
    public string Name;
    public List<int> Units = new List<int>();
}

/// <summary>A trigger condition or effect with its arguments in order.</summary>
public class Call
{
    public string Name;
    public object[] Args;
    public override string ToString() =>
        Name + "(" + string.Join(", ", Args.Select(a => a is string ? "\"" + a + "\"" : Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
}

public class Trigger
{
    public int ID, Priority;
    public string Name;
    public bool Active, Option, Loop;
    public List<Call> Conditions = new List<Call>();
    public List<Call> Effects = new List<Call>();
}

public abstract class RandomMap
{
    [ThreadStatic] internal static RandomMap Current;

    public Dictionary<string, string> Variables = new Dictionary<string, string>();
    public string StatusText, Terrain;
    public float Width, Height;
    public List<Area> Areas = new List<Area>();
    public List<PlacedObject> Objects = new List<PlacedObject>();
    public List<Army> Armies = new List<Army>();
    public List<Trigger> Triggers = new List<Trigger>();
    public Dictionary<string, int> QuestVars = new Dictionary<string, int>();
    public Dictionary<int, string> WallCivs = new Dictionary<int, string>();
    internal int ObjectDefCount;

    protected RandomMap() { Current = this; }

    public abstract void Main();

    public void SetStatusText(string text, float progress) => StatusText = text;
    public string VariableGet(string name, string defaultValue) =>
        Variables.TryGetValue(name, out string value) ? value : defaultValue;
    public string GetPlayerCiv(int player) => VariableGet("player" + player + "Civ", "");
    public void SetPlayerWallCiv(int player, string civ) => WallCivs[player] = civ;
    public void QuestVarSet(string name, int value) => QuestVars[name] = value;
    public void GetTerrain(string name) => Terrain = name;
    public void SetSkipBeautify(bool skip) { }

    public void InitializeFromScenario(string file)
    {
        foreach (string line in File.ReadAllLines(file))
        {
            string[] p = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0 || p[0].StartsWith("#"))
                continue;
            if (p[0] == "size")
            {
                Width = Meters(p[1]);
                Height = Meters(p[2]);
            }
            else if (p[0] == "area")
                Areas.Add(new Area { Name = p[1], X = Meters(p[2]), Z = Meters(p[3]) });
            else
                throw new FormatException("Unknown scenario line: " + line);
        }
    }

    static float Meters(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    public ExternalObjectSet PlaceExternalObjects(Class objClass, float distance) => new ExternalObjectSet();
    public Area FindArea(string name) => Areas.Find(a => a.Name == name);

    public void GetUnitPosition(int unit, out float x, out float z)
    {
        x = Objects[unit].X;
        z = Objects[unit].Z;
    }

    public string GetTriggerLocationString(float x, float z) =>
        string.Format(CultureInfo.InvariantCulture, "{0},{1}", x, z);
    public float XMetersToFraction(float meters) => meters / Width;
    public float ZMetersToFraction(float meters) => meters / Height;
    public float XFractionToMeters(float fraction) => fraction * Width;
    public float ZFractionToMeters(float fraction) => fraction * Height;

    public int CreateArmy(int player, string name)
    {
        Armies.Add(new Army { Player = player, Name = name });
        return Armies.Count - 1;
    }

    public void AddUnitsToArmy(int player, int army, int objectDefID)
    {
        for (int unit = 0; unit < Objects.Count; unit++)
            if (Objects[unit].DefID == objectDefID && Objects[unit].Player == player)
                Armies[army].Units.Add(unit);
    }

    // The trigger made last is the current one: conditions, effects and settings go to it.
    public int CreateTrigger(string name) => CreateTrigger(name, true, false, false);
    public int CreateTrigger(string name, bool active, bool option) => CreateTrigger(name, active, option, false);
    public int CreateTrigger(string name, bool active, bool option, bool loop)
    {
        Triggers.Add(new Trigger { ID = Triggers.Count, Name = name, Active = active, Option = option, Loop = loop });
        return Triggers.Count - 1;
    }

    public void SetTriggerActive(bool active) => Triggers[^1].Active = active;
    public void SetTriggerPriority(int priority) => Triggers[^1].Priority = priority;

    void Condition(string name, params object[] args) => Triggers[^1].Conditions.Add(new Call { Name = name, Args = args });
    void Effect(string name, params object[] args) => Triggers[^1].Effects.Add(new Call { Name = name, Args = args });

    public void TriggerCondition_Timer(float seconds) => Condition("Timer", seconds);
    public void TriggerCondition_ArmyDistanceToPoint(int player, int army, string location, string op, float distance) =>
        Condition("ArmyDistanceToPoint", player, army, location, op, distance);
    public void TriggerCondition_PlayerPopulation(int player, string op, int amount) =>
        Condition("PlayerPopulation", player, op, amount);
    public void TriggerCondition_PlayerUnitCount(int player, string unit, string op, int count) =>
        Condition("PlayerUnitCount", player, unit, op, count);
    public void TriggerCondition_QuestVarCheck(string name, string op, int value) =>
        Condition("QuestVarCheck", name, op, value);

    public void TriggerEffect_ArmyMove(int player, int army, string location, string flag) =>
        Effect("ArmyMove", player, army, location, flag);
    public void TriggerEffect_ArmyMove(int player, int army, string location, string flag, int trigger) =>
        Effect("ArmyMove", player, army, location, flag, trigger);
    public void TriggerEffect_ArmyDeploy(int player, int army, string unit, string location, int count, string flag) =>
        Effect("ArmyDeploy", player, army, unit, location, count, flag);
    public void TriggerEffect_FireEvent(int trigger) => Effect("FireEvent", trigger);
    public void TriggerEffect_SetTechLevel(int player, string techLine, int level) =>
        Effect("SetTechLevel", player, techLine, level);
    public void TriggerEffect_SetNuggetGuardianStats(float hp, float meleeDps, float rangedDps) =>
        Effect("SetNuggetGuardianStats", hp, meleeDps, rangedDps);
}

public class ObjectDef
{
    public int mID;
    RandomMap m_Map = RandomMap.Current;
    string m_Name;
    List<(string Unit, int Count)> m_Items = new List<(string, int)>();

    public ObjectDef(string name)
    {
        m_Name = name;
        mID = m_Map.ObjectDefCount++;
    }

    public void AddItem(string unit, int count, float distance) => m_Items.Add((unit, count));
    public void AddToClass(Class objClass) { }
    public void AddConstraint(Constraint constraint) { }
    public void SetMinDistance(float distance) { }
    public void SetMaxDistance(float distance) { }

    public void PlaceInArea(int player, Area area, int count) => Place(player, area.X, area.Z, count);
    public void PlaceAtLoc(int player, float xFraction, float zFraction, int count) =>
        Place(player, m_Map.XFractionToMeters(xFraction), m_Map.ZFractionToMeters(zFraction), count);

    /// <summary>The first unit this definition placed for the player, or -1.</summary>
    public int GetUnitPlacedOfPlayer(int player) => m_Map.Objects.FindIndex(o => o.DefID == mID && o.Player == player);

    void Place(int player, float x, float z, int count)
    {
        for (int i = 0; i < count; i++)
            foreach (var item in m_Items)
                for (int n = 0; n < item.Count; n++)
                    m_Map.Objects.Add(new PlacedObject { DefID = mID, Name = m_Name, Unit = item.Unit, Player = player, X = x, Z = z });
    }
}

/// <summary>A grouping is placed here as one object whose unit is the grouping's name.</summary>
public class Grouping : ObjectDef
{
    public Grouping(string name, string grouping) : base(name) { AddItem(grouping, 1, 0.0f); }

    public void SetGroupingPlaceOffMapOK(bool ok) { }
    public void SetRotationType(GroupingRotationType type) { }
    public void SetRotateUnitOrientations(bool rotate) { }
}
