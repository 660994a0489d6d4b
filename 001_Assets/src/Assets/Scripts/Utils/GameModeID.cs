using System.Collections.Generic;

namespace Quantum
{
    /// <summary>IDs of the game modes.</summary>
    public static class GameModeID
    {
        public static HashString Race = new HashString("Race");
        public static HashString LapsRace = new HashString("LapsRace");
        public static HashString HazardsRace = new HashString("HazardsRace");
        public static HashString TimedRace = new HashString("TimedRace");
        public static HashString Training = new HashString("Training");
        public static HashString Collectors = new HashString("Collectors");
        public static HashString PlatformFight = new HashString("PlatformFight");
        public static HashString TournamentMode = new HashString("TournamentMode");
        public static HashString Testing = new HashString("Testing");
        public static HashString RaceTutorial = new HashString("RaceTutorial");
        public static HashString BuildingSpeedTutorial = new HashString("BuildingSpeedTutorial");
        public static HashString ClimbingWallsTutorial = new HashString("ClimbingWallsTutorial");
        public static HashString CratesAndBombsTutorial = new HashString("CratesAndBombsTutorial");
        public static HashString FireBallTutorial = new HashString("FireBallTutorial");
        public static HashString FreezeRayTutorial = new HashString("FreezeRayTutorial");
        public static HashString GoldenHookTutorial = new HashString("GoldenHookTutorial");
        public static HashString MaintainingSpeedTutorial = new HashString("MaintainingSpeedTutorial");
        public static HashString RocketTutorial = new HashString("RocketTutorial");
        public static HashString ShockwaveTutorial = new HashString("ShockwaveTutorial");
        public static HashString SwitchingDirectionsTutorial = new HashString("SwitchingDirectionsTutorial");
        public static HashString CampaignRace = new HashString("CampaignRace");
        public static HashString CampaignLapsRace = new HashString("CampaignLapsRace");
        public static HashString CampaignHazardsRace = new HashString("CampaignHazardsRace");
        public static HashString EscapeRoom = new HashString("EscapeRoom");
        public static HashString BossFight = new HashString("BossFight");
        public static HashString EndlessFalcon = new HashString("EndlessFalcon");
        public static HashString EndlessFrog = new HashString("EndlessFrog");

        public static HashString Undefined = new HashString("Undefined");

        /// <summary>
        /// Returns all the game mode ID values.
        /// </summary>
        private static List<HashString> GetAllGameModeIDs()
        {
            return new List<HashString>()
            {
                Race, LapsRace, HazardsRace, TimedRace, Training, Collectors, PlatformFight, TournamentMode, Testing, RaceTutorial, BuildingSpeedTutorial, ClimbingWallsTutorial, CratesAndBombsTutorial, FireBallTutorial, FreezeRayTutorial, GoldenHookTutorial, MaintainingSpeedTutorial, RocketTutorial, ShockwaveTutorial, SwitchingDirectionsTutorial, CampaignRace, CampaignLapsRace, CampaignHazardsRace, EscapeRoom, BossFight, EndlessFalcon, EndlessFrog
            };
        }

        public static HashString GetHashString(int hash)
        {
            foreach (HashString id in GetAllGameModeIDs())
            {
                if (id.Hash == hash)
                    return id;
            }

            return Undefined;
        }
    }
}
