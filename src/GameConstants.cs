/*
 * Holds game-wide static state and settings that other scripts read and write directly. These
 * include the current level, mode and character, counters such as enemyDeadCount, per-level lookup
 * tables, fixed name strings, ad identifiers and store link strings. Static fields keep their
 * values across scene loads for the whole app session. Any counter a level depends on therefore
 * stays at its previous value until code assigns it again.
 */
using UnityEngine;

public static class GameConstants
{

    /// <summary>
    /// Starts at 1; DestinationPoint and DialogScript choose their objective text from this value.
    /// </summary>
    public static int activeLevel = 1;
    public static int activeMode = 1;
    public static int activeStage = 1;

    public static int parkingCount = 0;

    public static int bombCount = 0;

    public static int rateUsCount = 0;

    public static int toggleAdCheck = 1;

    /// <summary>
    /// Indexed by activeLevel, so entry 0 is unused for levels starting at 1; 22 entries cover
    /// levels up to 20, and 21, which activeLevel becomes once level 20 is complete.
    /// </summary>
    public static int[] killTargets = { 1, 2, 3, 4, 15, 6, 7, 8, 35,10
    ,11,12,40,14,45,50,16,17,18,19,20,21};
    /// <summary>
    /// Fifteen entries, so the valid indices are 0 to 14.
    /// </summary>
    public static int[] riderCount2 = { 5, 6, 7, 7, 8, 9, 3, 2, 3, 2, 3, 1,4,5,5 };

    public static int hitCount = 0;

    public static int privacyCount = 0;

    public static int grenadeCount = 0;

    public static int smgBulletCount = 0;

    public static int rifleBulletCount = 0;

    public static int shotGunBulletCount = 0;

    public static int magnumBulletCount = 0;

    /// <summary>
    /// The string fields from here on hold fixed text values that other code can use as names or
    /// keys.
    /// </summary>
    public static string unlockedLevels = "unlockedLevels";
    public static string unlockedLevels2 = "unlockedLevels2";

    public static string firstTimeCheck = "firstTimeCheck";

    public static string privacy = "privacy";

    public static bool grenadeCheck = false;

    public static string secondLevelCompleted = "secondLevelCompleted";

    public static string thirdLevelCompleted = "thirdLevelCompleted";
    public static string forthLevelCompleted = "forthLevelCompleted";

    public static string fifthLevelCompleted = "fifthLevelCompleted";

    public static string sixthLevelCompleted = "sixthLevelCompleted";
    public static string seventhLevelCompleted = "seventhLevelCompleted";
    public static string eighthLevelCompleted = "eigthLevelCompleted";
    public static string ninthLevelCompleted = "ninthLevelCompleted";
    public static string tenthLevelCompleted = "tenthLevelCompleted";

    public static string rateUs = "rateUs";

    public static string car1 = "car1";
    public static string car2 = "car2";
    public static string car3 = "car3";
    public static string car4 = "car4";

    public static string currency = "currency";
    public static string startCheck = "startCheck";
    public static string removeAds = "removeAds";
    public static string tutorial = "tutorial";

    /// <summary>
    /// Ad identifiers, one per platform for each ad service.
    /// </summary>
    public static string AdmobRewardedVideoID = "YOUR_ADMOB_ANDROID_REWARDED_ID";
    public static string AdmobIOSRewardedVideoID = "YOUR_ADMOB_IOS_REWARDED_ID";
    public static string UnityAndroidAdID = "YOUR_UNITY_ANDROID_GAME_ID";
    public static string UnityIOSAdID = "YOUR_UNITY_IOS_GAME_ID";

    public static string packageName = "com.example.city.cop.zombie.survival";
    public static string marketingPackageName = "com.example.driving.academy.parking.simulator";

    public static string moreAppsLink = "https://play.google.com/store/apps/developer?id=Example+Developer";

    /// <summary>
    /// Static initializers run in declaration order, so packageName must stay declared above this
    /// line. If it were moved below, it would still be null here and this string would lack the
    /// package name.
    /// </summary>
    public static string rateUsLink = "https://play.google.com/store/apps/details?id=" + packageName;

    public static string marketingLink = "https://play.google.com/store/apps/details?id=" + marketingPackageName;

    public static int activeCharacter = 1;
    public static int activeGun = 1;

    public static bool isLevelComplete = false;
    public static bool isLevelFail = false;

    /// <summary>
    /// Raised by EnemyAI.die and subtracted from killTargets in DestinationPoint to give the
    /// zombies-left count.
    /// </summary>
    public static int enemyDeadCount = 0;

    public static int bulletCount = 0;

    public static bool isFacingRight = false;
    public static bool isHeliActive = false;

    public static bool firstObjectiveCleared = false;
    public static bool secondObjectiveCleared = false;
    public static bool thirdObjectiveCleared = false;
    public static bool pauseCheck = false;

    public static bool lastEnemyCheck = false;
    public static bool isReloading = false;
    public static float throttle = 0;
    public static bool drillerCheck = false;

    public static bool isShooting;

    public static bool basketCheck;
}
