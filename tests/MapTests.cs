/*
 * Runs the map script on a scenario file and checks what it left in the engine's public fields:
 * status text, wall civs, tech triggers, placed camp factories, armies, spawn, move and start
 * triggers, and guardian-tier triggers. Run gives each test a temporary copy of the scenario with
 * chosen area lines dropped, so the script's handling of a missing camp area or a missing Player1
 * area can be checked. Players 1 and 3 are set to Greek, and every other player's civ reads as "".
 */
using System.IO;
using System.Linq;
using Xunit;

public class MapTests
{
    // Runs the map as the example host does, on the example's scenario less the areas named.
    static RMScript Run(params string[] missingAreas)
    {
        string file = Path.GetTempFileName();
        // The trailing space in the prefix keeps a name from matching a longer one. Dropping
        // "Quest_Area_B" leaves a line such as "area Quest_Area_BC 1 2" in place.
        File.WriteAllLines(file, File.ReadAllLines("camps.scn").Where(line => !missingAreas.Any(area => line.StartsWith("area " + area + " "))));
        RMScript map = new RMScript();
        map.Variables["scenarioFile"] = file;
        map.Variables["player1Civ"] = "Greek";
        map.Variables["player3Civ"] = "Greek";
        map.Main();
        File.Delete(file);
        return map;
    }

    /// <summary>
    /// Single throws if no trigger has the name or if several do, so each lookup also checks that
    /// the name is unique.
    /// </summary>
    static Trigger Named(RMScript map, string name) => map.Triggers.Single(t => t.Name == name);

    [Fact]
    public void MapFromScenarioRaisesTechAndBuildsSevenCampsAgainstPlayer1()
    {
        RMScript map = Run();

        Assert.Equal("Done.", map.StatusText);
        Assert.Equal("Greek", map.WallCivs[2]);
        // Joining Calls uses Call.ToString, which quotes string arguments and writes numbers in
        // the invariant culture.
        Assert.Equal("SetTechLevel(2, \"TOW\", 4) SetTechLevel(2, \"WAL\", 2)", string.Join(" ", Named(map, "UtilsCH_TECH_1001").Effects));
        Assert.Equal("SetTechLevel(3, \"TOW\", 4) SetTechLevel(3, \"WAL\", 2)", string.Join(" ", Named(map, "UtilsCH_TECH_1002").Effects));
        Assert.Equal(new[] { "Barracks", "Barracks", "Stable", "Archery Range", "Barracks", "Heavy Barracks", "Heavy Barracks" },
            map.Objects.Select(o => o.Unit));
        Assert.All(map.Objects, o => Assert.Equal(3, o.Player));

        string[] units = { "Hoplite", "Hoplite", "Spartiate Guard", "Peltast", "Hoplite", "Sparta", "Sparta" };
        int[] populations = { 5, 20, 50, 15, 40, 60, 70 };
        for (int camp = 0; camp < 7; camp++)
        {
            Trigger spawn = Named(map, "BA_CAMP_SPAWN_" + (camp + 1));
            Call deploy = spawn.Effects[0];
            Assert.Equal(units[camp], deploy.Args[2]);
            // The last condition is the population check on player 1, so its threshold sets the
            // order in which the camps wake up.
            Assert.Equal("PlayerPopulation(1, \">\", " + populations[camp] + ")", spawn.Conditions.Last().ToString());
            // The factory's army guards the spawn, and the deployed army is the one sent to Player1.
            Assert.Equal(new[] { camp }, map.Armies[(int)spawn.Conditions[1].Args[1]].Units);
            Call move = Named(map, "BA_CAMP_MOVE_" + (camp + 1)).Effects.Single();
            // The location "200,60" comes from GetTriggerLocationString, which joins the area's X
            // and Z meters with a comma.
            Assert.Equal(new object[] { 3, deploy.Args[1], "200,60", "true" }, move.Args);
        }
    }

    [Fact]
    public void MapWithoutScenarioFileIsRefused()
    {
        RMScript map = new RMScript();
        map.Variables["player1Civ"] = "Greek";
        // No scenarioFile variable is set, so Main must stop before it places anything or makes
        // any triggers.
        map.Main();

        Assert.Equal("Failed to load. Invalid scenarioFile.", map.StatusText);
        Assert.Null(map.Terrain);
        Assert.Empty(map.WallCivs);
        Assert.Empty(map.Objects);
        Assert.Empty(map.Armies);
        Assert.Empty(map.Triggers);
    }

    [Fact]
    public void CampWhoseAreaIsMissingIsSkippedAndNamesStayContiguous()
    {
        RMScript map = Run("Quest_Area_B");

        Assert.Equal(Enumerable.Range(1, 6).Select(i => "BA_SPAWNER_" + i), map.Objects.Select(o => o.Name));
        // The 20 is missing because camp B was the second camp. The later camps keep their
        // thresholds but move down one number in their names.
        Assert.Equal(new object[] { 5, 50, 15, 40, 60, 70 },
            Enumerable.Range(1, 6).Select(i => Named(map, "BA_CAMP_SPAWN_" + i).Conditions.Last().Args[2]));
        Assert.DoesNotContain(map.Triggers, t => t.Name.EndsWith("_7"));
    }

    [Fact]
    public void WithoutPlayer1TheMoveTriggersCarryNoMove()
    {
        // Without the Player1 area all seven move triggers are still made, so the trigger IDs stay
        // the same, but they have no ArmyMove effect.
        RMScript map = Run("Player1");

        Trigger[] moves = map.Triggers.Where(t => t.Name.StartsWith("BA_CAMP_MOVE_")).ToArray();
        Assert.Equal(7, moves.Length);
        Assert.All(moves, t => Assert.Empty(t.Effects));
    }

    [Fact]
    public void SpawnStartsInactiveAndItsStartTriggerFiresItAfterTheDelay()
    {
        RMScript map = Run();
        Trigger move = Named(map, "BA_CAMP_MOVE_1"), spawn = Named(map, "BA_CAMP_SPAWN_1"), start = Named(map, "BA_CAMP_START_1");

        Assert.False(spawn.Active);
        Assert.True(spawn.Loop);
        Assert.Equal("Timer(19)", spawn.Conditions[0].ToString());
        Assert.False(move.Active);
        // FireEvent takes a trigger ID, and the stub sets each ID to the trigger's index in
        // Triggers.
        Assert.Equal("FireEvent(" + move.ID + ")", spawn.Effects.Last().ToString());
        Assert.True(start.Active);
        Assert.Equal("Timer(126)", start.Conditions.Single().ToString());
        Assert.Equal("FireEvent(" + spawn.ID + ")", start.Effects.Single().ToString());
    }

    [Fact]
    public void TiersPastTheTablesTakeTheLastEntry()
    {
        RMScript map = Run();
        Trigger[] tiers = map.Triggers.Where(t => t.Name.StartsWith("UtilsGT_TRACK_")).ToArray();

        Assert.Equal(3, map.QuestVars["GT_PlayerTier"]);
        Assert.Equal(8, tiers.Length);
        // Tier 3 is the last tier in the tables. Tiers 4 to 7 reuse its entry through Math.Min in
        // UtilsGT_Init, which gives the 700 values checked below.
        Assert.Equal("SetNuggetGuardianStats(450, 0.55, 0.55)", tiers[3].Effects.Single().ToString());
        for (int tier = 4; tier < 8; tier++)
        {
            Assert.Equal("QuestVarCheck(\"GT_PlayerTier\", \"==\", " + tier + ")", tiers[tier].Conditions.Single().ToString());
            Assert.Equal("SetNuggetGuardianStats(700, 0.7, 0.7)", tiers[tier].Effects.Single().ToString());
        }
    }
}
