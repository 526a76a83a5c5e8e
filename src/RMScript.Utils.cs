using System;
using System.Collections.Generic;

public partial class RMScript
{
	public struct TechLevelSet
	{
		public int TOW_TechLevel;
		public int WAL_TechLevel;
	}

	Area m_AreaA, m_AreaB, m_AreaC, m_AreaD, m_AreaE;
	Area m_Player1, m_Player2, m_Player3, m_Player4;

	/// <summary>
	/// Camp lines of each civ: the factory, then the unit it trains at ages 1 to 4; "" where the civ
	/// has none.
	/// </summary>
	static readonly Dictionary<string, Dictionary<string, string[]>> m_CivCampLines = new Dictionary<string, Dictionary<string, string[]>>
	{
		{ "Greek", new Dictionary<string, string[]>
			{
				{ "INF01", new[] { "Barracks", "Hoplite", "Xiphos", "King", "" } },
				{ "INF02", new[] { "Heavy Barracks", "", "", "", "Sparta" } },
				{ "ARC01", new[] { "Archery Range", "", "Peltast", "Peltast", "Peltast" } },
				{ "CAV01", new[] { "Stable", "", "Thessalian", "Companion", "Spartiate Guard" } },
				{ "FORT", new[] { "Fortress", "", "", "Mace Pikeman", "" } }
			}
		}
	};

	/// <summary>
	/// The entry of the player's civ for a camp line, from toAge down to fromAge: the first that is
	/// set, "" where there is none. Age 0 is the line's factory.
	/// </summary>
	string UtilsCH_GetCivCampLine(int playerID, string line, int fromAge, int toAge)
	{
		Dictionary<string, string[]> civLines;
		if (m_CivCampLines.TryGetValue(GetPlayerCiv(playerID), out civLines))
		{
			for (int age = toAge; age >= fromAge; age--)
			{
				if (civLines[line][age] != "")
				{
					return civLines[line][age];
				}
			}
		}
		return "";
	}

	string UtilsCH_GetCivFactory_INF01(int playerID) { return UtilsCH_GetCivCampLine(playerID, "INF01", 0, 0); }
	string UtilsCH_GetCivFactory_INF02(int playerID) { return UtilsCH_GetCivCampLine(playerID, "INF02", 0, 0); }
	string UtilsCH_GetCivFactory_ARC01(int playerID) { return UtilsCH_GetCivCampLine(playerID, "ARC01", 0, 0); }
	string UtilsCH_GetCivFactory_CAV01(int playerID) { return UtilsCH_GetCivCampLine(playerID, "CAV01", 0, 0); }
	string UtilsCH_GetCivFactory_FORT(int playerID) { return UtilsCH_GetCivCampLine(playerID, "FORT", 0, 0); }

	string UtilsCH_GetCivUnitBuiltBy_INF01(int playerID, int fromAge, int toAge) { return UtilsCH_GetCivCampLine(playerID, "INF01", fromAge, toAge); }
	string UtilsCH_GetCivUnitBuiltBy_INF02(int playerID, int fromAge, int toAge) { return UtilsCH_GetCivCampLine(playerID, "INF02", fromAge, toAge); }
	string UtilsCH_GetCivUnitBuiltBy_ARC01(int playerID, int fromAge, int toAge) { return UtilsCH_GetCivCampLine(playerID, "ARC01", fromAge, toAge); }
	string UtilsCH_GetCivUnitBuiltBy_CAV01(int playerID, int fromAge, int toAge) { return UtilsCH_GetCivCampLine(playerID, "CAV01", fromAge, toAge); }
	string UtilsCH_GetCivUnitBuiltBy_FORT_MAIN(int playerID, int fromAge, int toAge) { return UtilsCH_GetCivCampLine(playerID, "FORT", fromAge, toAge); }

	/// <summary>
	/// Gives playerID the walls of the human player's civ.
	/// </summary>
	void UtilsCH_ForceWallsToMatchPlayerCiv(int playerID)
	{
		SetPlayerWallCiv(playerID, GetPlayerCiv(m_HumanPlayerID));
	}

	/// <summary>
	/// One trigger that sets playerID's tower and wall tech levels after delay seconds.
	/// </summary>
	void UtilsCH_UpgradeTech(int playerID, TechLevelSet techLevels, float delay)
	{
		CreateTrigger("UtilsCH_TECH_" + m_CurrentCHTriggerIndex);
		TriggerCondition_Timer(delay);
		TriggerEffect_SetTechLevel(playerID, "TOW", techLevels.TOW_TechLevel);
		TriggerEffect_SetTechLevel(playerID, "WAL", techLevels.WAL_TechLevel);
		m_CurrentCHTriggerIndex++;
	}

	/// <summary>
	/// The named area's position as a trigger location, or null where the scenario lacks the area.
	/// </summary>
	string UtilsAH_ConvertAreaToTriggerString(string areaName)
	{
		Area area = FindArea(areaName);
		return area == null ? null : GetTriggerLocationString(area.X, area.Z);
	}

	/// <summary>
	/// Places strCampGrouping for playerID at locX, locZ meters, named campPrefix + campIndex.
	/// </summary>
	void UtilsAH_AddGrouping(int playerID, string strCampGrouping, float locX, float locZ,
	string campPrefix, int campIndex, bool bRotate)
	{
		Grouping collisionGrouping = new Grouping(campPrefix + campIndex, strCampGrouping);
		collisionGrouping.SetGroupingPlaceOffMapOK(true);
		collisionGrouping.SetMinDistance(0.0f);
		collisionGrouping.SetMaxDistance(0.0f);
		if (bRotate)
		{
			collisionGrouping.SetRotationType(GroupingRotationType.GroupingRotationTypeLookAtCenter);
			collisionGrouping.SetRotateUnitOrientations(true);
		}
		collisionGrouping.PlaceAtLoc(playerID, XMetersToFraction(locX), ZMetersToFraction(locZ), 1);
	}

	int UtilsGT_TierOfLevel(int playerLevel)
	{
		return (playerLevel - 1) / _gtLevelsPerTier;
	}

	/// <summary>
	/// Sets the player-tier quest variable to the tier of the starting player level.
	/// </summary>
	void UtilsGT_PreInit()
	{
		QuestVarSet(_gtPlayerTier, UtilsGT_TierOfLevel(_gtStartingPlayerLevel));
	}

	/// <summary>
	/// One tracking trigger per tier up to _gtMaxPlayerLevel: when the player-tier quest variable
	/// equals that tier, it sets the nugget guardians' stats of that tier.
	/// </summary>
	void UtilsGT_Init()
	{
		for (int tier = 0; tier <= UtilsGT_TierOfLevel(_gtMaxPlayerLevel); tier++)
		{
			int entry = Math.Min(tier, _gtNuggetHp.Length - 1);
			CreateTrigger("UtilsGT_TRACK_" + _gtCurrentTrackingIndex);
			TriggerCondition_QuestVarCheck(_gtPlayerTier, "==", tier);
			TriggerEffect_SetNuggetGuardianStats(_gtNuggetHp[entry], _gtNuggetMeleeDps[entry], _gtNuggetRangedDps[entry]);
			_gtCurrentTrackingIndex++;
		}
	}
}
