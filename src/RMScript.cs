/*
 * Builds a scenario-driven map. Main reads the "scenarioFile" variable, loads terrain and the
 * scenario, and places external objects. PostInitSetup then raises tower and wall tech for both
 * enemy players and builds seven timed spawning camps for the non-AI enemy. Each camp places one
 * factory unit and turns its position into a trigger location string. It then wires a spawn army,
 * a deploy army and triggers so units appear at that spot and march to a target. Camp builders
 * share index counters that make every object, army and trigger name unique and advance only after
 * a camp is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public partial class RMScript : RandomMap
{
#region Global Data
    public Dictionary<string, TerrainData> terrainList = new Dictionary<string, TerrainData>();
    public Dictionary<TerrainPickerRegionType, AnimalCollective> animalList = new Dictionary<TerrainPickerRegionType, AnimalCollective>();

    private Class playerGroupingClass = new Class("player Grouping");
    private string m_PopupTextResourceBonus = "{61954}";


    private int m_CurrentCTTriggerIndex = 1001;
    private int m_CurrentCHTriggerIndex = 1001;

    private int m_TechStatusActive = 2;
    private int m_TechStatusObtainable = 1;

    /// <summary>
    /// Entry i here and row i of each of the three tables below cover the same unit line, going by
    /// the matching row comments, so all four must keep the same order and length (eight).
    /// </summary>
    private int[] m_TechData_Start = new int[]
    {
        74,     // Snipes: Assyrian Sagittarius at Start

        113,    // Snipes: Minoan Toxotes at Start
        780,    // Snipes: Shang Bowman at Start
        833,    // Snipes: Greek Toxotes at Start
        1916,   // Snipes: Spartan Toxotes at Start

        1420,   // Snipes: Persian Horsearcher at Start
        1576,   // Snipes: Sakas Horsearcher at Start

        2364    // Snipes: Byzantine Toxotes at Start
    };

    /// <summary>
    /// Each row holds three tech IDs, one per column, for the same unit line as the matching entry
    /// in m_TechData_Start.
    /// </summary>
    private int[,] m_TechData_Age = new int[,]
    {
        { 0,    1,      2 },    // Snipes: Assyrian Sagittarius at Age #

        { 110,  111,    112 },  // Snipes: Minoan Toxotes at Age #
        { 773,  774,    775 },  // Snipes: Shang Bowman at Age #
        { 830,  831,    832 },  // Snipes: Greek Toxotes at Age #
        { 1917, 1918,   1919 }, // Snipes: Spartan Toxotes at Age #

        { 1483, 1418,   1419 }, // Snipes: Persian Horsearcher at Age #
        { 1573, 1574,   1575 }, // Snipes: Sakas Horsearcher at Age #

        { 2365, 2366,   2367 }  // Snipes: Byzantine Toxotes at Age #
    };

    /// <summary>
    /// Several entries repeat m_TechData_Age values; the Minoan row is identical in both tables,
    /// and the Spartan and Persian rows share their first column.
    /// </summary>
    private int[,] m_TechData_ChampionAge = new int[,]
    {
        { 0,    1498,	1179 }, // Snipes: Assyrian Sagittarius at Age #

        { 110,	111,	112 },  // Snipes: Minoan Toxotes at Age #
        { 1777, 1499,	1181 }, // Snipes: Shang Bowman at Age #
        { 1757,	1500,	1180 }, // Snipes: Greek Toxotes at Age #
        { 1917,	1992,	1993 }, // Snipes: Spartan Toxotes at Age #

        { 1483,	1501,	1505 }, // Snipes: Persian Horsearcher at Age #
        { 1744, 1646,	1648 }, // Snipes: Sakas Horsearcher at Age #

        { 2365,	2467,	2468 }  // Snipes: Byzantine Toxotes at Age #
    };

    /// <summary>
    /// Slots holding -1 have no ID; only the Minoan row is filled in all three columns, and the
    /// Persian row only in its first.
    /// </summary>
    private int[,] m_TechData_DummyAge = new int[,]
    {
        { -1,	-1,		-1  },	// Snipes: Assyrian Sagittarius at Age #

        { 442,	443,	444 },	// Snipes: Minoan Toxotes at Age #
        { -1,	-1,		-1  },	// Snipes: Shang Bowman at Age #
        { -1,	-1,		-1  },	// Snipes: Greek Toxotes at Age #
        { -1,	-1,		-1  },	// Snipes: Spartan Toxotes at Age #

        { 1484, -1,		-1  },	// Snipes: Persian Horsearcher at Age #
        { -1,	-1,		-1  },	// Snipes: Sakas Horsearcher at Age #

        { -1,	-1,		-1  }	// Snipes: Byzantine Toxotes at Age #
    };

#endregion


#region Map Setup
    /// <summary>
    /// The step order matters: PostInitSetup receives the class and object set produced by
    /// PlaceExternalObjects, so it has to run after that placement.
    /// </summary>
    public override void Main ()
    {
        // Run one time pre-init data
        UtilsGT_PreInit();

		// The status starts at 0.01 progress; both the failure branch and the normal end set 1.0,
		// so the bar always finishes full.
		SetStatusText("", 0.01f);
        // Get the scenario file VariableGet value. Exit if there is no file specified,
        // otherwise RMFile will get a scenario error.

        string loadedLDFile = VariableGet("scenarioFile", "");
		// VariableGet falls back to "" when the variable is missing, so this one check covers both
		// a missing and an empty value.
		if (String.IsNullOrEmpty(loadedLDFile))
		{
			SetStatusText("Failed to load. Invalid scenarioFile.", 1.0f);
			return;
		}

        PreInitSetup();

        // Load terrain
        GetTerrain(m_DefaultTerrain);

        // Pull the local map from the scenario file
		InitializeFromScenario(loadedLDFile);
        SetSkipBeautify(true);

	  //	-------------------------------------------------
        // Create the externals

        Class questTargetsClass = new Class("questTargets");
        Constraint classDistConstraint = new ClassDistanceConstraint("quest target constraint", questTargetsClass, 30.0f);
        // The returned object set is handed to PostInitSetup at the end of Main.
        ExternalObjectSet objSet = PlaceExternalObjects(questTargetsClass, 0.0f);

        UtilsGT_Init();

        // Add final code for asthetics here.
        FinishMapVisuals();

        // Objective setup. You must run this pass after external alignment.
        PostInitSetup(questTargetsClass, objSet);

        SetStatusText("Done.", 1.0f);
    }


    /// <summary>
    /// Runs before GetTerrain and InitializeFromScenario, so wall matching for the AI enemy is
    /// requested ahead of the scenario load.
    /// </summary>
    void PreInitSetup()
    {
        // Neutral Assyrians need to match player civ due to extremely different Walls
        UtilsCH_ForceWallsToMatchPlayerCiv(m_AI_EnemyPlayerID);


    }


    void FinishMapVisuals()
    {
    }
#endregion


    /// <summary>
    /// Applies the tech levels, looks up the named areas, then creates seven custom camps for the
    /// non-AI enemy, all marching toward the Player1 area.
    /// </summary>
    void PostInitSetup(Class questTargetsClass, ExternalObjectSet objSet)
    {
        // ---------------------------------------------------------------
        // Tech Upgrades
        // ---------------------------------------------------------------

        TechLevelSet realTechUpgradeSet = default(TechLevelSet);
        // TechLevelSet comes from default(...), so it is a struct, and every field not set here
        // keeps its zero default.
        realTechUpgradeSet.TOW_TechLevel = 4; // TOWERS; fixing Akkadians - Colossi and Great Wonder obtainable below Age 4
        realTechUpgradeSet.WAL_TechLevel = 2; // WALLS

        // The same level set goes to both enemy players, with 0.0f as the third argument in each
        // call.
        UtilsCH_UpgradeTech(m_AI_EnemyPlayerID, realTechUpgradeSet, 0.0f);
        UtilsCH_UpgradeTech(m_NoAI_EnemyPlayerID, realTechUpgradeSet, 0.0f);

        // ---------------------------------------------------------------

		// Custom Ramped Standard Camps

		// Customer Camp Class - ASSYRIAN/Classic
		Class customCampClass = new Class("CustomCampClass");

		// The number pair after each of these lines repeats the start delay and spawn interval
		// that camp receives below.
		m_AreaA = FindArea("Quest_Area_A"); // 126, 19
		m_AreaB = FindArea("Quest_Area_B"); // 121, 19
		m_AreaC = FindArea("Quest_Area_C"); // 332, 50
		m_AreaD = FindArea("Quest_Area_D"); // 232, 22

		m_AreaE = FindArea("Quest_Area_E");
		// Player1 is only turned into the march target; Player2 to Player4 become camp spawn
		// areas.
		m_Player1 = FindArea("Player1");
		m_Player2 = FindArea("Player2");
		m_Player3 = FindArea("Player3");
		m_Player4 = FindArea("Player4");

		// Every camp below uses this one string as its army move target.
		string targetLocation1 = UtilsAH_ConvertAreaToTriggerString("Player1");

        // Store custom camp data
        string factoryUnit = UtilsCH_GetCivFactory_INF01(m_NoAI_EnemyPlayerID);
        string spawnerFactoryUnit = UtilsCH_GetCivFactory_INF02(m_NoAI_EnemyPlayerID);

        string deployUnit1 = UtilsCH_GetCivUnitBuiltBy_INF01(m_NoAI_EnemyPlayerID, 1, 1);    // Hoplite
        string deployUnit2 = UtilsCH_GetCivUnitBuiltBy_INF01(m_NoAI_EnemyPlayerID, 2, 2);    // Xiphos
        string deployUnit3 = UtilsCH_GetCivUnitBuiltBy_INF01(m_NoAI_EnemyPlayerID, 3, 3);    // King
        string deployUnit_Final = UtilsCH_GetCivUnitBuiltBy_INF02(m_NoAI_EnemyPlayerID, 4, 4);    // Sparta

        string factoryUnitArcher = UtilsCH_GetCivFactory_ARC01(m_NoAI_EnemyPlayerID);
        string deployUnit2Archer = UtilsCH_GetCivUnitBuiltBy_ARC01(m_NoAI_EnemyPlayerID, 2, 4);    // Peltast / (Ramped Archer Unit)

        string factoryUnitCavalry = UtilsCH_GetCivFactory_CAV01(m_NoAI_EnemyPlayerID);
        string deployUnit2Cav = UtilsCH_GetCivUnitBuiltBy_CAV01(m_NoAI_EnemyPlayerID, 2, 2);    // Thessalian
        string deployUnit3Cav = UtilsCH_GetCivUnitBuiltBy_CAV01(m_NoAI_EnemyPlayerID, 3, 3);    // Companion
        string deployUnitFinalCav = UtilsCH_GetCivUnitBuiltBy_CAV01(m_NoAI_EnemyPlayerID, 4, 4);    // Spartiate? Guard 

        string factoryUnitFort = UtilsCH_GetCivFactory_FORT(m_NoAI_EnemyPlayerID);
        string deployUnitFortMain = UtilsCH_GetCivUnitBuiltBy_FORT_MAIN(m_NoAI_EnemyPlayerID, 3, 3);    // Mace Pikeman

		// Camp A: its start trigger waits on a 126 timer, after which spawning is checked on a 19
		// timer. One unit deploys only while the human's population is above 5 and the enemy's is
		// below m_MaxPopAllowed (180). A null grouping and zero offsets and distances mean no
		// grouping and no placement constraints.
		Custom_MakeEnemyCamp(m_NoAI_EnemyPlayerID, factoryUnit, deployUnit1, 126.0f, 19.0f, targetLocation1, customCampClass, m_AreaA, null, 0, 0, 0, 0, false, m_HumanPlayerID, 5);
		// Same units as camp A, but it needs a human population above 20.
		Custom_MakeEnemyCamp(m_NoAI_EnemyPlayerID, factoryUnit, deployUnit1, 121.0f, 19.0f, targetLocation1, customCampClass, m_AreaB, null, 0, 0, 0, 0, false, m_HumanPlayerID, 20);
		// Cavalry camp, gated on a human population above 50.
		Custom_MakeEnemyCamp(m_NoAI_EnemyPlayerID, factoryUnitCavalry, deployUnitFinalCav, 332.0f, 50.0f, targetLocation1, customCampClass, m_AreaC, null, 0.0f, 0.0f, 0.0f, 0.0f, false, m_HumanPlayerID, 50);
		// Archer camp, gated on a human population above 15.
		Custom_MakeEnemyCamp(m_NoAI_EnemyPlayerID, factoryUnitArcher, deployUnit2Archer, 232.0f, 22.0f, targetLocation1, customCampClass, m_AreaD, null, 0.0f, 0.0f, 0.0f, 0.0f, false, m_HumanPlayerID, 15);
        
		// The three player-area camps unlock at human populations of 40, 60 and 70, so spawning
		// grows as the human's population rises.
		Custom_MakeEnemyCamp(m_NoAI_EnemyPlayerID, factoryUnit, deployUnit1, 463.0f, 29.0f, targetLocation1, customCampClass, m_Player2, null, 0, 0, 0, 0, false, m_HumanPlayerID, 40);
		Custom_MakeEnemyCamp(m_NoAI_EnemyPlayerID, spawnerFactoryUnit, deployUnit_Final, 442.0f, 41.0f, targetLocation1, customCampClass, m_Player3, null, 0, 0, 0, 0, false, m_HumanPlayerID, 60);
		Custom_MakeEnemyCamp(m_NoAI_EnemyPlayerID, spawnerFactoryUnit, deployUnit_Final, 483.0f, 41.0f, targetLocation1, customCampClass, m_Player4, null, 0, 0, 0, 0, false, m_HumanPlayerID, 70);
    }

    /// <summary>
    /// Places one factory in spawnArea. Builds a move trigger and a repeating spawn trigger that
    /// deploys one strDeployUnit at the factory's position and sends the deploy army to
    /// strTargetLoc. playerIDPop and nPopAmount gate spawning on another player's population.
    /// </summary>
    private void Custom_MakeEnemyCamp(int playerID, string strFactoryUnit, string strDeployUnit,
    float nStartDelay, float nSpawnInterval, string strTargetLoc, Class objClass, Area spawnArea,
    string strCampGrouping, float offsetX, float offsetZ, float nEdgeDist, float nClassDist,
    bool bRotate, int playerIDPop, int nPopAmount)
    {
		// A null area builds nothing and leaves m_CustomCampIndex unchanged.
		if (spawnArea != null)
		{
			// Names carry m_CustomCampIndex, so the first camp uses BA_SPAWNER_1, BA_ARMY_SPAWN_1
			// and so on, and the next camp gets 2.
			ObjectDef campSpawner = new ObjectDef("BA_SPAWNER_" + m_CustomCampIndex);
			campSpawner.AddItem(strFactoryUnit, 1, 0.0f);
			campSpawner.AddToClass(objClass);

			// A distance of zero or less adds no constraint; every call in PostInitSetup passes 0
			// here and for the class distance.
			if (nEdgeDist > 0)
			{
				Constraint edgeConstraint = new EdgeDistanceConstraint("BA_EDGE_" + m_CustomCampIndex, spawnArea, nEdgeDist);
				campSpawner.AddConstraint(edgeConstraint);
			}

			if (nClassDist > 0)
			{
				Constraint classConstraint = new ClassDistanceConstraint("BA_CLASS_" + m_CustomCampIndex, objClass, nClassDist);
				campSpawner.AddConstraint(classConstraint);
			}

			campSpawner.PlaceInArea(playerID, spawnArea, 1);
			// The placed factory's unit ID is needed to read back where placement actually put it.
			int unitPlaced = campSpawner.GetUnitPlacedOfPlayer(playerID);

			float locX = 0.0f;
			float locZ = 0.0f;
			GetUnitPosition(unitPlaced, out locX, out locZ);

			// The same string serves as the deploy point and as the point of the factory distance
			// check.
			string locString = GetTriggerLocationString(locX, locZ); // Only add grouping at X, Z (center of unit placed)

			// Place Grouping
			if (!string.IsNullOrEmpty(strCampGrouping))
			{
				UtilsAH_AddGrouping(playerID, strCampGrouping, locX + offsetX, locZ + offsetZ, "BA_CAMP_", m_CustomCampIndex, bRotate);
			}

			// General camp forming data:
			int armySpawn = CreateArmy(playerID, "BA_ARMY_SPAWN_" + m_CustomCampIndex);
			int armyDeploy = CreateArmy(playerID, "BA_ARMY_DEPLOY_" + m_CustomCampIndex);

			// The spawn army holds only the factory, so the distance condition below passes while
			// that army stays within 10 of the placement point.
			AddUnitsToArmy(playerID, armySpawn, campSpawner.mID);

			// With a positive delay, the spawn trigger is created with false as its second
			// argument, and the start trigger below fires it after the delay. With no delay, that
			// argument is true and no start trigger is made.
			bool triggerStart = (nStartDelay > 0.0f);

			// The move trigger gets its effect only when a target string is given, but it is fired
			// after every deploy either way.
			int triggerMove = CreateTrigger("BA_CAMP_MOVE_" + m_CustomCampIndex, false, false);
			if (!string.IsNullOrEmpty(strTargetLoc))
			{
				TriggerEffect_ArmyMove(playerID, armyDeploy, strTargetLoc, "true");
			}

			// The TriggerCondition and TriggerEffect calls take no trigger ID and attach to the
			// trigger created just before them, so they must stay after this CreateTrigger and
			// before the next one.
			int triggerSpawn = CreateTrigger("BA_CAMP_SPAWN_" + m_CustomCampIndex, !triggerStart, false, true);
			TriggerCondition_Timer(nSpawnInterval);
			TriggerCondition_ArmyDistanceToPoint(playerID, armySpawn, locString, "<", 10.0f);
			TriggerEffect_ArmyDeploy(playerID, armyDeploy, strDeployUnit, locString, 1, "true");

			// The enemy stops deploying once its own population reaches m_MaxPopAllowed.
			TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
			// Example: nPopAmount 20 allows a deploy only once playerIDPop's population is 21 or
			// more.
			TriggerCondition_PlayerPopulation(playerIDPop, ">", nPopAmount);

			// Trigger waves independently for custom camps to prevent the setup camp calling it as a subtrigger.
			TriggerEffect_FireEvent(triggerMove);

			// With the delay, this start trigger fires triggerSpawn once its timer elapses.
			if (triggerStart == true)
			{
				CreateTrigger("BA_CAMP_START_" + m_CustomCampIndex);
				TriggerCondition_Timer(nStartDelay);
				TriggerEffect_FireEvent(triggerSpawn);
			}
			// Advanced only after a camp was built, keeping the next camp's names distinct.
			m_CustomCampIndex++;
		}
	}

    /// <summary>
    /// Returns -1 without building anything when the area is null or the factory unit is empty;
    /// otherwise it returns the spawn trigger's ID. Spawning also stops once the quest variable
    /// ATTACK_COMPLETE is nonzero.
    /// </summary>
    private int Core_MakeCampInArea(int playerID, string strFactoryUnit, string strDeployUnit,
    float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass,
    Area spawnArea, float nEdgeDist, float nClassDist, string strCampGrouping, float offsetX, float offsetZ,
    bool bRotate, string strReqQuestVar, int MaintainCount, int nPredefinedArmyID)
    {
		if (spawnArea == null || string.IsNullOrEmpty(strFactoryUnit))
		{
			return -1;
		}

		float locX = 0.0f;
		float locZ = 0.0f;
		string campPrefix = "UtilsCA_CAMPA_";
		string locString = null;
		int triggerMove = -1;
		int triggerSpawn = -1;
		int armySpawn = -1;

		// Passing -1 creates a fresh deploy army. Any other ID makes this camp deploy into an
		// existing army, so several camps can feed one force.
		int armyDeploy = nPredefinedArmyID;
		if (armyDeploy == -1)
		{
			armyDeploy = CreateArmy(playerID, campPrefix + m_CurrentCampIndex + "_ARMY_DEPLOY");
		}

		ObjectDef campFactory = new ObjectDef(campPrefix + m_CurrentCampIndex + "_FACTORY");
		campFactory.AddItem(strFactoryUnit, 1, 0.0f);
		campFactory.AddToClass(cSpawnerClass);

		if (nEdgeDist > 0.0f)
		{
			Constraint edgeConstraint = new EdgeDistanceConstraint(campPrefix + m_CurrentCampIndex + "_EDGE", spawnArea, nEdgeDist);
			campFactory.AddConstraint(edgeConstraint);
		}

		if (nClassDist > 0.0f)
		{
			Constraint classConstraint = new ClassDistanceConstraint(campPrefix + m_CurrentCampIndex + "_CLASS", cSpawnerClass, nClassDist);
			campFactory.AddConstraint(classConstraint);
		}

		campFactory.PlaceInArea(playerID, spawnArea, 1);
		GetUnitPosition(campFactory.GetUnitPlacedOfPlayer(playerID), out locX, out locZ);
		locString = GetTriggerLocationString(locX, locZ);

		armySpawn = CreateArmy(playerID, campPrefix + m_CurrentCampIndex + "_ARMY_SPAWN");
		AddUnitsToArmy(playerID, armySpawn, campFactory.mID);

		if (!string.IsNullOrEmpty(strCampGrouping))
		{
			UtilsAH_AddGrouping(playerID, strCampGrouping, locX + offsetX, locZ + offsetZ, campPrefix, m_CurrentCampIndex, bRotate);
		}

		if (!string.IsNullOrEmpty(strTargetLoc))
		{
			if (bForceArmy)
			{
				// With bForceArmy, a looping trigger reissues the move order on a 19 timer, on top
				// of the one-shot move fired after each deploy.
				CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_LOOP", false, false, true);
				TriggerCondition_Timer(19.0f);
				TriggerEffect_ArmyMove(playerID, armyDeploy, strTargetLoc, "true");
			}

			triggerMove = CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_MOVE", false, false);
			TriggerEffect_ArmyMove(playerID, armyDeploy, strTargetLoc, "true");
		}

		// The spawn trigger is created with true; when a start delay is given,
		// SetTriggerActive(false) below acts on it because it is still the last trigger created.
		triggerSpawn = CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_SPAWN", true, false, true);
		TriggerCondition_Timer(nSpawnInterval);

		if (armySpawn > -1)
		{
			TriggerCondition_ArmyDistanceToPoint(playerID, armySpawn, locString, "<", 10.0f);
		}

		if (MaintainCount > 0)
		{
			// "<=" lets a deploy happen at the limit: with MaintainCount 3 and three units alive,
			// a fourth can appear. Core_MakeCampAtLoc uses "<", which stops at three.
			TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<=", MaintainCount);
		}

		if (!string.IsNullOrEmpty(strReqQuestVar))
		{
			// A nonempty strReqQuestVar allows deploys only while that quest variable is 0.
			TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
		}

		TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
		TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
		TriggerEffect_ArmyDeploy(playerID, armyDeploy, strDeployUnit, locString, 1, "true");

		if (triggerMove > -1)
		{
			TriggerEffect_FireEvent(triggerMove);
		}

		if (nStartDelay > 0.0f)
		{
			SetTriggerActive(false);
			CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_START", true, false);
			TriggerCondition_Timer(nStartDelay);
			TriggerEffect_FireEvent(triggerSpawn);
		}

		m_CurrentCampIndex++;
		// Callers get the spawn trigger ID so they can fire it from their own triggers.
		return triggerSpawn;
	}

    /// <summary>
    /// Unlike the area version, the factory here is optional. Its placement honors the given
    /// constraints and the min and max distance around locX, locZ. The loop interval comes from
    /// nLoopDelay, and the spawn trigger ID is returned.
    /// </summary>
    private int Core_MakeCampAtLoc(int playerID, string strFactoryUnit, string strDeployUnit,
    float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass,
    float locX, float locZ, string strCampGrouping, float offsetX, float offsetZ, bool bRotate,
    string strReqQuestVar, int MaintainCount, List<Constraint> factoryConstraints,
    float minFactoryDistance, float maxFactoryDistance, float nLoopDelay, int nPredefinedArmyID)
    {
		float campX = 0.0f;
		float campZ = 0.0f;
		string campPrefix = "UtilsCA_CAMPL_";
		string locString = null;
		int triggerLoop = -1;
		int triggerMove = -1;
		int triggerSpawn = -1;
		int armySpawn = -1;

		int armyDeploy = nPredefinedArmyID;
		if (armyDeploy == -1)
		{
			armyDeploy = CreateArmy(playerID, campPrefix + m_CurrentCampIndex + "_ARMY_DEPLOY");
		}

		if (!string.IsNullOrEmpty(strFactoryUnit))
		{
			ObjectDef campFactory = new ObjectDef(campPrefix + m_CurrentCampIndex + "_FACTORY");
			campFactory.AddItem(strFactoryUnit, 1, 0.0f);
			campFactory.SetMinDistance(minFactoryDistance);
			campFactory.SetMaxDistance(maxFactoryDistance);
			campFactory.AddToClass(cSpawnerClass);

			if (factoryConstraints != null)
			{
				foreach (Constraint factoryConstraint in factoryConstraints)
				{
					campFactory.AddConstraint(factoryConstraint);
				}
			}

			campFactory.PlaceAtLoc(playerID, locX, locZ, 1);
			GetUnitPosition(campFactory.GetUnitPlacedOfPlayer(playerID), out campX, out campZ);
			locString = GetTriggerLocationString(campX, campZ);

			armySpawn = CreateArmy(playerID, campPrefix + m_CurrentCampIndex + "_ARMY_SPAWN");
			AddUnitsToArmy(playerID, armySpawn, campFactory.mID);
		}
		else
		{
			// With no factory, locX and locZ go through XFractionToMeters and ZFractionToMeters;
			// with a factory, they go straight to PlaceAtLoc.
			campX = XFractionToMeters(locX);
			campZ = ZFractionToMeters(locZ);
			locString = GetTriggerLocationString(campX, campZ);
		}

		if (!string.IsNullOrEmpty(strCampGrouping))
		{
			UtilsAH_AddGrouping(playerID, strCampGrouping, campX + offsetX, campZ + offsetZ, campPrefix, m_CurrentCampIndex, bRotate);
		}

		if (!string.IsNullOrEmpty(strTargetLoc))
		{
			if (bForceArmy)
			{
				triggerLoop = CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_LOOP", false, false, true);
				TriggerCondition_Timer(nLoopDelay);
				TriggerEffect_ArmyMove(playerID, armyDeploy, strTargetLoc, "true");
			}

			triggerMove = CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_MOVE", false, false);
			// triggerLoop is passed to the move effect; it stays -1 when bForceArmy is false or no
			// loop trigger was made.
			TriggerEffect_ArmyMove(playerID, armyDeploy, strTargetLoc, "true", triggerLoop);
		}

		triggerSpawn = CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_SPAWN", true, false, true);
		// Spawn intervals of 5.0 or less also get trigger priority 4.
		if (nSpawnInterval <= 5.0f)
		{
			SetTriggerPriority(4);
		}
		TriggerCondition_Timer(nSpawnInterval);

		// Without a factory, armySpawn stays -1 and no distance condition is added, so spawning
		// does not depend on any factory.
		if (armySpawn > -1)
		{
			TriggerCondition_ArmyDistanceToPoint(playerID, armySpawn, locString, "<", 10.0f);
		}

		if (MaintainCount > 0)
		{
			TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);
		}

		if (!string.IsNullOrEmpty(strReqQuestVar))
		{
			TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
		}

		TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
		TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
		TriggerEffect_ArmyDeploy(playerID, armyDeploy, strDeployUnit, locString, 1, "true");

		if (triggerMove > -1)
		{
			TriggerEffect_FireEvent(triggerMove);
		}

		if (nStartDelay > 0.0f)
		{
			SetTriggerActive(false);
			CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_START", true, false);
			TriggerCondition_Timer(nStartDelay);
			TriggerEffect_FireEvent(triggerSpawn);
		}

		m_CurrentCampIndex++;
		return triggerSpawn;
	}

	int _gtCurrentTrackingIndex = 1001;
	readonly int _gtLevelsPerTier = 5;
	readonly int _gtMaxPlayerLevel = 40;
	/// <summary>
	/// Per-tier tables: with _gtLevelsPerTier 5 and _gtMaxPlayerLevel 40 there are eight tiers; the
	/// arrays hold five entries, and the tiers past them take the last entry.
	/// </summary>
	readonly float[] _gtNuggetHp = new float[] { 150.0f, 180.0f, 225.0f, 450.0f, 700.0f };
	readonly float[] _gtNuggetMeleeDps = new float[] { 0.18f, 0.18f, 0.27f, 0.55f, 0.7f };
	readonly float[] _gtNuggetRangedDps = new float[] { 0.15f, 0.15f, 0.27f, 0.55f, 0.7f };
	readonly string _gtPlayerTier = "GT_PlayerTier";
	readonly int _gtStartingPlayerLevel = 20;

	/// <summary>
	/// Shared by both Core_MakeCamp methods; their prefixes differ (CAMPA and CAMPL), and one
	/// counter means no two core camps share a number.
	/// </summary>
	int m_CurrentCampIndex = 1001;
	int m_CurrentGroupIndex = 1001;
	int m_CurrentForceCompleteIndex = 1;
	int m_CurrentObjectIndex = 1;
	int m_CurrentAreaIndex = 1;

	/// <summary>
	/// Every spawn trigger in this class stops deploying once its player's population reaches this
	/// value.
	/// </summary>
	int m_MaxPopAllowed = 180;
	int m_HumanPlayerID = 1;
	int m_AI_EnemyPlayerID = 2; // Bane of the other side by AI
	/// <summary>
	/// The custom camps in PostInitSetup are all created for this player.
	/// </summary>
	int m_NoAI_EnemyPlayerID = 3; // Neutral Bane of the other side
	/// <summary>
	/// Starts at 1, unlike the other indices at 1001, and numbers only the BA_ names from
	/// Custom_MakeEnemyCamp.
	/// </summary>
	int m_CustomCampIndex = 1;

	/// <summary>
	/// Passed to GetTerrain in Main before the scenario file is loaded.
	/// </summary>
	string m_DefaultTerrain = "Persian Rock";
}
