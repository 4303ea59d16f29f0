/// <summary>
/// Holds the game's tuning values as compile-time constants, grouped in nested classes by topic.
/// The topics are camera, tick length, network address, lights, home base, map size, buildings,
/// starting resources and per-class unit stats. Nothing here holds state or behavior; other scripts
/// read the values. For example, CycleScript takes SECONDS_PER_TICK as its tick length, and
/// HomeBaseScript starts its countdown from VICTORY_TIMER. Because the values are const, C# copies
/// them into each use when compiling, so anything that reads them has to be rebuilt after a change.
/// </summary>
public class Config
{

    public class CAMERA
    {
        /// <summary>
        /// Scroll limits, with the in limit of 1 below the out limit of 15.
        /// </summary>
        public const int MAX_SCROLL_OUT = 15;
        public const int MAX_SCROLL_IN = 1;
        public const int SCREEN_BOUNDS = 50;
        public const float SPEED_MODIFIER = 0.5f;
        public const float SPEED_MODIFIER_Y = 0.75f;
        public const int DEFAULT_SPEED = 75;

        public const int MAX_SCREEN_X = 50;
        public const int MAX_SCREEN_Y = 50;

        /// <summary>
        /// The window is 1024 by 768. At that size, ClickScript's filter ignores clicks in the
        /// bottom 128 pixels.
        /// </summary>
        public const int WINDOW_HEIGHT = 768;
        public const int WINDOW_WIDTH = 1024;
    }

    /// <summary>
    /// Tick length in seconds. CycleScript ticks once its timer passes this value, and
    /// HomeBaseScript.CycleTick multiplies the remaining victory ticks by it, so 4 ticks left show
    /// as 12 seconds.
    /// </summary>
    public class CYCLE
    {
        /// <summary>
        /// CycleScript's SECONDSPERTICK takes this value.
        /// </summary>
        public const float SECONDS_PER_TICK = 3;
    }

    public class NETWORK
    {
        public const string IP = "127.0.0.1";
        public const int PORT = 25002;
        /// <summary>
        /// The same port written as text; keep it equal to PORT.
        /// </summary>
        public const string PORT_STRING = "25002";
    }

    public class LIGHT
    {
        public const int SIGHT_RANGE = 8;
    }

    public class HOME_BASE
    {
        /// <summary>
        /// Ticks an undefended base lasts. At 3 seconds per tick, 5 ticks make the 15 seconds that
        /// HomeBaseScript's counterTimer starts from.
        /// </summary>
        public const int VICTORY_TIMER = 5;
    }

    public class MAP_GENERATION
    {
        /// <summary>
        /// The grid is 61 by 45 tiles, with SIZE as a float scale.
        /// </summary>
        public const int GRID_LENGTH = 61;
        public const int GRID_WIDTH = 45;
        public const float SIZE = 1.5f;
    }

    public class BIG_BUILDING
    {
        public const int BIG_BUILDING_CONST_FOOD = 1;
        public const int BIG_BUILDING_CONST_SCRAP = 1;

        /// <summary>
        /// Paired as bounds: food from 0 to 10 and scrap from 100 to 200.
        /// </summary>
        public const int BIG_BUILDING_MIN_FOOD = 0;
        public const int BIG_BUILDING_MAX_FOOD = 10;

        public const int BIG_BUILDING_MIN_SCRAP = 100;
        public const int BIG_BUILDING_MAX_SCRAP = 200;

        public const int BIG_BUILDING_REQUIRED_TIME = 10;
    }

    public class SMALL_BUILDING
    {
        /// <summary>
        /// Both flags start false.
        /// </summary>
        public const bool SMALL_BUILDING_SCAVENGED = false;
        public const bool SMALL_BUILDING_IS_SCAVENGING = false;
        public const int SMALL_BUILDING_MAX_FOOD = 3;
        public const int SMALL_BUILDING_MIN_FOOD = 0;
        public const int SMALL_BUILDING_MIN_SCRAP = 50;
        public const int SMALL_BUILDING_MAX_SCRAP = 200;
        public const int SMALL_BUILDING_REQUIRED_TIME = 3;
    }

    public class RESOURCES
    {
        /// <summary>
        /// Among the tool counts, only the wrench is non-zero, at 1.
        /// </summary>
        public const int RESOURCES_FOOD_COUNT = 100;
        public const int RESOURCES_SCRAP_COUNT = 5000;
        public const int RESOURCES_MACHETE_COUNT = 0;
        public const int RESOURCES_NAILGUN_COUNT = 0;
        public const int RESOURCES_BATTLEAXE_COUNT = 0;
        public const int RESOURCES_WRENCH_COUNT = 1;
        public const int RESOURCES_CROSSBOW_COUNT = 0;
        public const int POP_COUNT = 10;
    }

    public class CLASSES
    {
        /// <summary>
        /// The constructor is empty. The nested stat classes hold only constants, so no instance is
        /// needed to read them.
        /// </summary>
        public CLASSES()
        {
        }

        public class SCAVENGER
        {
            /// <summary>
            /// Food and scrap costs in pairs. The engineer is the dearest at 10 food and 2000
            /// scrap.
            /// </summary>
            public const int SCAVENGE_COST = 8;
            public const int ENGINEER_FOOD_COST = 10;
            public const int ENGINEER_SCRAP_COST = 2000;
            public const int LIGHT_MELEE_FOOD_COST = 5;
            public const int LIGHT_MELEE_SCRAP_COST = 500;
            public const int HEAVY_MELEE_FOOD_COST = 8;
            public const int HEAVY_MELEE_SCRAP_COST = 1200;
            public const int LIGHT_RANGED_FOOD_COST = 5;
            public const int LIGHT_RANGED_SCRAP_COST = 800;
            public const int HEAVY_RANGED_FOOD_COST = 8;
            public const int HEAVY_RANGED_SCRAP_COST = 1500;
            /// <summary>
            /// Unlike the other classes, STAMINA here equals STAMINA_TOTAL (8). The TOTAL fields
            /// are defined from the base ones, so changing STAMINA or HEALTH moves both values.
            /// </summary>
            public const int STAMINA = 8;
            public const int STAMINA_TOTAL = STAMINA;
            public const int HEALTH = 8;
            public const int HEALTH_TOTAL = HEALTH;
            public const int ATTACK = 2;
            /// <summary>
            /// The attack range runs from 0 to 1 here, while the ranged classes use 2 to 8 and 2 to
            /// 6.
            /// </summary>
            public const int ATTACK_RANGE_MIN = 0;
            public const int ATTACK_RANGE = 1;
            public const int ATTACK_COST = 5;
            public const int ATTACK_PERCENTAGE = 90;
            public const int SIGHT_RANGE = 12;
            public const int MOVEMENT_COST = 1;
            public const int REGEN_STAMINA = 1;
            /// <summary>
            /// A fixed grid position of (0, 30), which lies within the 61 by 45 map.
            /// </summary>
            public const int LOCATION_X = 0;
            public const int LOCATION_Y = 30;
            public const int ENGINEER_UPGRADE_TIME = 10;
            public const int LIGHT_MELEE_UPGRADE_TIME = 5;
            public const int HEAVY_MELEE_UPGRADE_TIME = 8;
            public const int LIGHT_RANGED_UPGRADE_TIME = 5;
            public const int HEAVY_RANGED_UPGRADE_TIME = 8;
        }

        public class ENGINEER
        {

            public enum BUILD_ITEMS
            {
                /// <summary>
                /// The values 1 to 5 are explicit, so each member converts to the same int whatever
                /// order the members are listed in.
                /// </summary>
                WRENCH = 1, MACHETE = 2, BATTLEAXE = 3, NAILGUN = 4, CROSSBOW = 5
            }
            /// <summary>
            /// Build costs and times per item. The wrench is both the dearest (2000) and the
            /// slowest (10).
            /// </summary>
            public const int REPAIR_LIGHT_COST = 3;
            public const int MACHETE_COST = 500;
            public const int BATTLE_AXE_COST = 1200;
            public const int NAILGUN_COST = 600;
            public const int CROSSBOW_COST = 1000;
            public const int WRENCH_COST = 2000;
            public const int MACHETE_BUILD_TIME = 3;
            public const int BATTLE_AXE_BUILD_TIME = 5;
            public const int NAILGUN_BUILD_TIME = 4;
            public const int CROSSBOW_BUILD_TIME = 7;
            public const int WRENCH_BUILD_TIME = 10;
            /// <summary>
            /// STAMINA is 0 against a total of 12. The same zero start holds for every class below.
            /// </summary>
            public const int STAMINA = 0;
            public const int STAMINA_TOTAL = 12;
            public const int HEALTH = 12;
            public const int HEALTH_TOTAL = HEALTH;
            public const int ATTACK = 3;
            public const int ATTACK_RANGE_MIN = 0;
            public const int ATTACK_RANGE = 1;
            public const int ATTACK_COST = 7;
            public const int ATTACK_PERCENTAGE = 90;
            public const int SIGHT_RANGE = 12;
            public const int MOVEMENT_COST = 3;
            public const int REGEN_STAMINA = 2;
           
        }

        public class HEAVY_MELEE
        {
            public const int STAMINA = 0;
            public const int STAMINA_TOTAL = 12;
            public const int HEALTH = 20;
            public const int HEALTH_TOTAL = HEALTH;
            public const int ATTACK = 6;
            public const int ATTACK_RANGE_MIN = 0;
            /// <summary>
            /// Heavy melee reaches 2, while the other melee classes reach 1.
            /// </summary>
            public const int ATTACK_RANGE = 2;
            public const int ATTACK_COST = 9;
            public const int ATTACK_PERCENTAGE = 90;
            public const int SIGHT_RANGE = 12;
            public const int MOVEMENT_COST = 4;
            public const int REGEN_STAMINA = 2;
        }

        public class HEAVY_RANGE
        {
            public const int STAMINA = 0;
            public const int STAMINA_TOTAL = 12;
            public const int HEALTH = 12;
            public const int HEALTH_TOTAL = HEALTH;
            public const int ATTACK = 5;
            public const int ATTACK_RANGE_MIN = 2;
            public const int ATTACK_RANGE = 8;
            public const int ATTACK_COST = 7;
            /// <summary>
            /// 80 percent, as for light range, against 90 for every other class.
            /// </summary>
            public const int ATTACK_PERCENTAGE = 80;
            public const int SIGHT_RANGE = 12;
            public const int MOVEMENT_COST = 3;
            public const int REGEN_STAMINA = 1;
        }

        public class LIGHT_RANGE
        {
            public const int STAMINA = 0;
            public const int STAMINA_TOTAL = 10;
            public const int HEALTH = 8;
            public const int HEALTH_TOTAL = HEALTH;
            public const int ATTACK = 2;
            public const int ATTACK_RANGE_MIN = 2;
            public const int ATTACK_RANGE = 6;
            /// <summary>
            /// ATTACK_PERCENTAGE comes before ATTACK_COST here, which makes no difference for
            /// constants.
            /// </summary>
            public const int ATTACK_PERCENTAGE = 80;
            public const int ATTACK_COST = 4;
            public const int SIGHT_RANGE = 12;
            public const int MOVEMENT_COST = 2;
            public const int REGEN_STAMINA = 1;
        }

        public class LIGHT_MELEE
        {
            public const int STAMINA = 0;
            public const int STAMINA_TOTAL = 10;
            public const int HEALTH = 12;
            public const int HEALTH_TOTAL = HEALTH;
            public const int ATTACK = 3;
            public const int ATTACK_RANGE_MIN = 0;
            public const int ATTACK_RANGE = 1;
            public const int ATTACK_COST = 4;
            public const int ATTACK_PERCENTAGE = 90;
            public const int SIGHT_RANGE = 12;
            public const int MOVEMENT_COST = 2;
            public const int REGEN_STAMINA = 2;
        }
    }
}
