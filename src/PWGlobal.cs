/*
 * Holds the game's static lookup tables and enums: string keys for buildings, jobs, moods, topics,
 * names and other labels, plus per-job salaries, promotion hours and course hours, and per-index
 * ticket and book prices. Many tables are parallel arrays that share one index, so an
 * OccupationType value picks the same job's row in Occupation, PositionType, Salary,
 * HoursTillPromotion, HoursCourse and BuildingsWithWork. Reordering or inserting an entry in one
 * of them without the others breaks that link.
 */
using System.Collections.Generic;
using UnityEngine;

public class PWGlobal : MonoBehaviour
{
  /// <summary>
  /// Rows follow OccupationType order and the three columns are the job's position levels, the same
  /// two indices that Salary and HoursTillPromotion use.
  /// </summary>
  public static string[,] PositionType = new string[12, 3] { { "BUILDING_JOB_TRADER_POSITION1", "BUILDING_JOB_TRADER_POSITION2", "BUILDING_JOB_TRADER_POSITION3" }, { "BUILDING_JOB_HAIRDRESSER_POSITION1", "BUILDING_JOB_HAIRDRESSER_POSITION2", "BUILDING_JOB_HAIRDRESSER_POSITION3" }, { "BUILDING_JOB_WAITER_POSITION1", "BUILDING_JOB_WAITER_POSITION2", "BUILDING_JOB_WAITER_POSITION3" }, { "BUILDING_JOB_CHEF_POSITION1", "BUILDING_JOB_CHEF_POSITION2", "BUILDING_JOB_CHEF_POSITION3" }, { "BUILDING_JOB_TEACHER_POSITION1", "BUILDING_JOB_TEACHER_POSITION2", "BUILDING_JOB_TEACHER_POSITION3" }, { "BUILDING_JOB_TAMER_POSITION1", "BUILDING_JOB_TAMER_POSITION2", "BUILDING_JOB_TAMER_POSITION3" }, { "BUILDING_JOB_TRAINER_POSITION1", "BUILDING_JOB_TRAINER_POSITION2", "BUILDING_JOB_TRAINER_POSITION3" }, { "BUILDING_JOB_FIREMAN_POSITION1", "BUILDING_JOB_FIREMAN_POSITION2", "BUILDING_JOB_FIREMAN_POSITION3" }, { "BUILDING_JOB_POLICEMAN_POSITION1", "BUILDING_JOB_POLICEMAN_POSITION2", "BUILDING_JOB_POLICEMAN_POSITION3" }, { "BUILDING_JOB_CUSTODIAN_POSITION1", "BUILDING_JOB_CUSTODIAN_POSITION2", "BUILDING_JOB_CUSTODIAN_POSITION3" }, { "BUILDING_JOB_DOCTOR_POSITION1", "BUILDING_JOB_DOCTOR_POSITION2", "BUILDING_JOB_DOCTOR_POSITION3" }, { "BUILDING_JOB_ACTOR_POSITION1", "BUILDING_JOB_ACTOR_POSITION2", "BUILDING_JOB_ACTOR_POSITION3" } };
  /// <summary>
  /// Keys are short building names and values are the matching BuildingsWithWork keys in the same
  /// order, plus an extra "None" entry that maps to itself.
  /// </summary>
  public static Dictionary<string, string> Buildings = new Dictionary<string, string>
  {
    {
      "None",
      "None"
    },
    {
      "Shop",
      "CITY_BUILDING_SHOP"
    },
    {
      "BeautySalon",
      "CITY_BUILDING_BEAUTYSALON"
    },
    {
      "Cafe",
      "CITY_BUILDING_CAFE"
    },
    {
      "Restaurant",
      "CITY_BUILDING_RESTAURANT"
    },
    {
      "School",
      "CITY_BUILDING_SCHOOL"
    },
    {
      "Circus",
      "PARK_BUILDING_CIRCUS"
    },
    {
      "SkatePark",
      "PARK_BUILDING_SKATEPARK"
    },
    {
      "FireBrigade",
      "CITY_BUILDING_FIREBRIGADE"
    },
    {
      "Police",
      "CITY_BUILDING_POLICE"
    },
    {
      "Museum",
      "CITY_BUILDING_MUSEUM"
    },
    {
      "Hospital",
      "CITY_BUILDING_HOSPITAL"
    },
    {
      "Theater",
      "CITY_BUILDING_THEATER"
    }
  };
  /// <summary>
  /// Each key maps to an identical value.
  /// </summary>
  public static Dictionary<string, string> FriendshipStatus = new Dictionary<string, string>
  {
    {
      "COLLEAGUE",
      "COLLEAGUE"
    },
    {
      "PAL",
      "PAL"
    },
    {
      "FRIEND",
      "FRIEND"
    },
    {
      "BELOVED",
      "BELOVED"
    }
  };
  /// <summary>
  /// Values are the full strings including their parenthesised number prefix; only the keys are the
  /// short names.
  /// </summary>
  public static Dictionary<string, string> Location = new Dictionary<string, string>
  {
    {
      "FARM",
      "(10)Farm"
    },
    {
      "CITY",
      "(11)City"
    },
    {
      "PARK",
      "(12)Park"
    },
    {
      "EC",
      "(13)Entertainment Center"
    },
    {
      "PONDS",
      "(14)Ponds"
    },
    {
      "FOREST",
      "(15)Forest"
    }
  };
  /// <summary>
  /// Values are the capitalised key, except JEWELS, which maps to "JewelsFinal".
  /// </summary>
  public static Dictionary<string, string> Minigame = new Dictionary<string, string>
  {
    {
      "MEMORY",
      "Memory"
    },
    {
      "PUZZLE",
      "Puzzle"
    },
    {
      "MAZE",
      "Maze"
    },
    {
      "RUNNER",
      "Runner"
    },
    {
      "JEWELS",
      "JewelsFinal"
    }
  };
  /// <summary>
  /// Same order and count as the Location keys: FARM, CITY, PARK, EC, PONDS, FOREST.
  /// </summary>
  public static string[] LocationType = new string[6] { "LOCATION_FARM", "LOCATION_CITY", "LOCATION_PARK", "LOCATION_ENT_CENTER", "LOCATION_PONDS", "LOCATION_FOREST" };
  public static string[] Aspirations = new string[6] { "ASPIRATION_KNOWLEDGE", "ASPIRATION_RELATIONS", "ASPIRATION_FAMILY", "ASPIRATION_MONEY", "ASPIRATION_SPORTSCHAMPION", "ASPIRATION_FREEDOM" };
  /// <summary>
  /// Same order as TopicType, so (int)TopicType.WORK, which is 6, selects "TOPIC_WORK".
  /// </summary>
  public static string[] Topics = new string[11]
  {
    "TOPIC_MONEY",
    "TOPIC_CHILDREN",
    "TOPIC_HOUSE",
    "TOPIC_FAMILY",
    "TOPIC_PONIES",
    "TOPIC_WEATHER",
    "TOPIC_WORK",
    "TOPIC_ENTERTAINMENT",
    "TOPIC_LOOKS",
    "TOPIC_LATEST_TRENDS",
    "TOPIC_HOBBIES"
  };
  /// <summary>
  /// Indexed by MoodType.
  /// </summary>
  public static string[] Mood = new string[8]
  {
    "MOOD_HAPPY",
    "MOOD_UNHAPPY",
    "MOOD_IN_LOVE",
    "MOOD_DIRTY",
    "MOOD_HUNGRY",
    "MOOD_TIRED",
    "MOOD_ILL",
    "MOOD_LONELY"
  };
  /// <summary>
  /// Parallel to Mood: ILL uses "mood_sick" and LONELY reuses "mood_unhappy", so two moods share
  /// one icon name.
  /// </summary>
  public static string[] MoodIconName = new string[8]
  {
    "mood_happy",
    "mood_unhappy",
    "mood_inlove",
    "mood_dirty",
    "mood_hungry",
    "mood_tired",
    "mood_sick",
    "mood_unhappy"
  };
  /// <summary>
  /// Same order as OccupationType; index 10 is DOCTOR.
  /// </summary>
  public static string[] Occupation = new string[12]
  {
    "TRADER",
    "HAIRDRESSER",
    "WAITER",
    "CHEF",
    "TEACHER",
    "TAMER",
    "TRAINER",
    "FIREMAN",
    "POLICEMAN",
    "CUSTODIAN",
    "DOCTOR",
    "ACTOR"
  };
  public static string[] MaritalStatus = new string[2]
  {
    "MS_SINGLE",
    "MS_MARRIED"
  };
  public static string[] HealthStatus = new string[2]
  {
    "HEALTH_HEALTHLY",
    "HEALTH_ILL"
  };
  /// <summary>
  /// Same order as BuildingType, and entry i sits beside Occupation entry i; for example, index 3
  /// pairs CITY_BUILDING_RESTAURANT with CHEF.
  /// </summary>
  public static string[] BuildingsWithWork = new string[12]
  {
    "CITY_BUILDING_SHOP",
    "CITY_BUILDING_BEAUTYSALON",
    "CITY_BUILDING_CAFE",
    "CITY_BUILDING_RESTAURANT",
    "CITY_BUILDING_SCHOOL",
    "PARK_BUILDING_CIRCUS",
    "PARK_BUILDING_SKATEPARK",
    "CITY_BUILDING_FIREBRIGADE",
    "CITY_BUILDING_POLICE",
    "CITY_BUILDING_MUSEUM",
    "CITY_BUILDING_HOSPITAL",
    "CITY_BUILDING_THEATER"
  };
  /// <summary>
  /// Thirty entries made of one six-price cycle repeated five times, so index i costs the same as i
  /// mod 6; index 7 gives 100.
  /// </summary>
  public static int[] CinemaTicketPrice = new int[30]
  {
    90,
    100,
    95,
    115,
    60,
    120,
    90,
    100,
    95,
    115,
    60,
    120,
    90,
    100,
    95,
    115,
    60,
    120,
    90,
    100,
    95,
    115,
    60,
    120,
    90,
    100,
    95,
    115,
    60,
    120
  };
  /// <summary>
  /// Same six-step repetition with its own prices; index 13 gives 90.
  /// </summary>
  public static int[] TheaterTicketPrice = new int[30]
  {
    45,
    90,
    80,
    70,
    50,
    60,
    45,
    90,
    80,
    70,
    50,
    60,
    45,
    90,
    80,
    70,
    50,
    60,
    45,
    90,
    80,
    70,
    50,
    60,
    45,
    90,
    80,
    70,
    50,
    60
  };
  /// <summary>
  /// Every one of the thirty entries is 60.
  /// </summary>
  public static int[] LibraryBookPrice = new int[30]
  {
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60,
    60
  };
  /// <summary>
  /// Row is the OccupationType and column the position level from 0 to 2; Salary[10, 2], DOCTOR at
  /// the top level, is 130, and in every row each step up adds 20.
  /// </summary>
  public static int[,] Salary = new int[12, 3] { { 40, 60, 80 }, { 40, 60, 80 }, { 40, 60, 80 }, { 50, 70, 90 }, { 50, 70, 90 }, { 60, 80, 100 }, { 60, 80, 100 }, { 70, 90, 110 }, { 70, 90, 110 }, { 80, 100, 120 }, { 90, 110, 130 }, { 100, 120, 140 } };
  /// <summary>
  /// Same indexing as Salary, and the first column is always 0: rows 0 to 2 need 100 and 200, rows
  /// 3 to 6 need 150 and 200, and rows 7 to 11 need 200 and 300.
  /// </summary>
  public static int[,] HoursTillPromotion = new int[12, 3] { { 0, 100, 200 }, { 0, 100, 200 }, { 0, 100, 200 }, { 0, 150, 200 }, { 0, 150, 200 }, { 0, 150, 200 }, { 0, 150, 200 }, { 0, 200, 300 }, { 0, 200, 300 }, { 0, 200, 300 }, { 0, 200, 300 }, { 0, 200, 300 } };
  /// <summary>
  /// One value per OccupationType, ranging from 30 up to 120 for ACTOR.
  /// </summary>
  public static int[] HoursCourse = new int[12] { 30, 30, 30, 40, 30, 40, 40, 60, 60, 70, 90, 120 };
  /// <summary>
  /// Entry i is the key "NAME_MAN_" followed by i, for i from 0 to 29; FemaleNames follows the same
  /// pattern.
  /// </summary>
  public static string[] MaleNames = new string[30]
  {
    "NAME_MAN_0",
    "NAME_MAN_1",
    "NAME_MAN_2",
    "NAME_MAN_3",
    "NAME_MAN_4",
    "NAME_MAN_5",
    "NAME_MAN_6",
    "NAME_MAN_7",
    "NAME_MAN_8",
    "NAME_MAN_9",
    "NAME_MAN_10",
    "NAME_MAN_11",
    "NAME_MAN_12",
    "NAME_MAN_13",
    "NAME_MAN_14",
    "NAME_MAN_15",
    "NAME_MAN_16",
    "NAME_MAN_17",
    "NAME_MAN_18",
    "NAME_MAN_19",
    "NAME_MAN_20",
    "NAME_MAN_21",
    "NAME_MAN_22",
    "NAME_MAN_23",
    "NAME_MAN_24",
    "NAME_MAN_25",
    "NAME_MAN_26",
    "NAME_MAN_27",
    "NAME_MAN_28",
    "NAME_MAN_29"
  };
  public static string[] FemaleNames = new string[30]
  {
    "NAME_WOMAN_0",
    "NAME_WOMAN_1",
    "NAME_WOMAN_2",
    "NAME_WOMAN_3",
    "NAME_WOMAN_4",
    "NAME_WOMAN_5",
    "NAME_WOMAN_6",
    "NAME_WOMAN_7",
    "NAME_WOMAN_8",
    "NAME_WOMAN_9",
    "NAME_WOMAN_10",
    "NAME_WOMAN_11",
    "NAME_WOMAN_12",
    "NAME_WOMAN_13",
    "NAME_WOMAN_14",
    "NAME_WOMAN_15",
    "NAME_WOMAN_16",
    "NAME_WOMAN_17",
    "NAME_WOMAN_18",
    "NAME_WOMAN_19",
    "NAME_WOMAN_20",
    "NAME_WOMAN_21",
    "NAME_WOMAN_22",
    "NAME_WOMAN_23",
    "NAME_WOMAN_24",
    "NAME_WOMAN_25",
    "NAME_WOMAN_26",
    "NAME_WOMAN_27",
    "NAME_WOMAN_28",
    "NAME_WOMAN_29"
  };

  public enum ScenarioType
  {
    TUTORIAL,
    SINGLE,
    COUPLE,
    SPORTSCHAMPION,
    MILLIONAIRE,
    FREEPLAY
  }

  /// <summary>
  /// Same order as the farm toggles "0".."2"; the value is stored as GeneralInfo.farmType.
  /// </summary>
  public enum FarmType
  {
    FOREST,
    LAKE,
    RIVER
  }

  /// <summary>
  /// Values are Pony.sex: 0 female, 1 male.
  /// </summary>
  public enum PonySex
  {
    FEMALE,
    MALE
  }

  /// <summary>
  /// The jobs a new pony can start with. Each value equals the OccupationType of the same job,
  /// because Pony.occupation goes into occupationsArray and indexes Occupation.
  /// </summary>
  public enum PonyOccupationFarm
  {
    /// <summary>
    /// Gives the values 0, 1 and 3, so this enum is not contiguous and casting 2 to it yields no
    /// named member.
    /// </summary>
    SALESMAN = (int) OccupationType.TRADER,
    BARBER = (int) OccupationType.HAIRDRESSER,
    COOK = (int) OccupationType.CHEF
  }

  public enum CursorType
  {
    NORMAL,
    NORMAL_CLICK,
    BUILD,
    CANT_BUILD,
    CANT_BUILD_NO_MONEY,
    DESTROY,
    CAMERA_ROTATE,
    CAMERA_EDGE_MOVE
  }

  /// <summary>
  /// NONE takes 0, so the first real stat, HUNGER, is 1.
  /// </summary>
  public enum StatType
  {
    NONE,
    HUNGER,
    ENERGY,
    LOOK,
    BEAUTY,
    CONDITION,
    KNOWLEDGE,
    SOCIABILITY,
    FUN
  }

  /// <summary>
  /// Same order as BuildingsWithWork and the non-None Buildings keys, and BuildingType i pairs with
  /// OccupationType i.
  /// </summary>
  public enum BuildingType
  {
    SHOP,
    BEAUTY_SALON,
    CAFE,
    RESTAURANT,
    SCHOOL,
    CIRCUS,
    SKATEPARK,
    FIRE_BRIGADE,
    POLICE,
    MUSEUM,
    HOSPITAL,
    THEATER
  }

  /// <summary>
  /// Inserting a member here shifts the row that every parallel job table uses and changes the
  /// PonyOccupationFarm values as well.
  /// </summary>
  public enum OccupationType
  {
    TRADER,
    HAIRDRESSER,
    WAITER,
    CHEF,
    TEACHER,
    TAMER,
    TRAINER,
    FIREMAN,
    POLICEMAN,
    CUSTODIAN,
    DOCTOR,
    ACTOR
  }

  /// <summary>
  /// Same order as Mood and MoodIconName.
  /// </summary>
  public enum MoodType
  {
    HAPPY,
    UNHAPPY,
    IN_LOVE,
    DIRTY,
    HUNGRY,
    TIRED,
    ILL,
    LONELY
  }

  public enum WindowType
  {
    NONE,
    ACHIEVEMENTS,
    STATISTICS,
    QUICK_TRAVEL,
    BACKPACK,
    NEWSPAPER,
    PAUSE,
    SCENARIO,
    MAP,
    ZERO_SPEED
  }

  public enum TopicType
  {
    MONEY,
    CHILDREN,
    HOUSE,
    FAMILY,
    PONIES,
    WEATHER,
    WORK,
    ENTERTAINMENT,
    LOOKS,
    LATEST_TRENDS,
    HOBBIES
  }

  /// <summary>
  /// NONE is 0, the default for an unset field of this type.
  /// </summary>
  public enum IllnessType
  {
    NONE,
    STOMACH_ACHE,
    HEADACHE,
    TOOTH_ACHE,
    CUT,
    HAIR_LOSS,
    ALLERGY
  }

  public enum ItemCategory
  {
    FOOD,
    TOYS,
    GIFTS,
    HYGIENE
  }

  public enum ActionType
  {
    NONE,
    SLEEP,
    PLANT,
    SHOWER,
    TOY
  }

  /// <summary>
  /// Numbers are set explicitly, are not contiguous and do not follow declaration order, so a value
  /// cannot serve as a position in an array sized by member count.
  /// </summary>
  public enum PlantType
  {
    NONE = 0,
    PUMPKIN = 6,
    CARROT = 5,
    CABBAGE = 0x52,
    TOMATO = 0x53,
    PEA = 0x51,
    APPLE = 2,
    PEAR = 3,
    PEACH = 0x50,
    MUSHROOM = 0x54,
    KAISER = 10
  }
}
