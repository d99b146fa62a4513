/*
 * Holds game-wide settings and lookup tables as public static fields on two classes that have no
 * methods. AnimationName keeps animation clip name strings. GlobeData keeps bone paths, default
 * IDs, prices, time spans in DateTime ticks, season and reward tables, and tip text. No field is
 * const or readonly, so all of them are process-wide shared state: any code can reassign one, and
 * every later reader sees the new value. Some tables only make sense together because they share
 * lengths and line up by index: SeasonMonth with SeasonDay, the three dailyBonus arrays, and
 * tipsTitile with tipsStr. Utils reads the price, star-sprite and time fields directly.
 */
using UnityEngine;

/// <summary>
/// Each field is a plain mutable string rather than a const, so a clip name can be changed at run
/// time for every later reader.
/// </summary>
public class AnimationName
{
    public static string swingUp = "shang";
    public static string swingDown = "xia";
    public static string bunt = "chuji";
    public static string idleBatter = "daiji";
    public static string throwBall = "touqiu";
    public static string throwBallLeft = "zuoshoutouqiu";
    public static string run = "paobu";
    public static string idlePlayer = "daiji_bushou";
    public static string highCatch = "jieqiu";
    public static string medCatch = "jieqiu_2";
    public static string lowCatch = "jiedigunqiu";

    /// <summary>
    /// stretchCatch holds the same string as medCatch, so both resolve to one clip.
    /// </summary>
    public static string stretchCatch = "jieqiu_2";
    public static string tossThrow = "chuanqiu";
    public static string fieldingThrow = "chuanqiu_2";
    public static string picherHide = "chushenqiu";
    public static string slide = "qianglei";
    public static string dive = "pulei_xiugai";
    public static string idleThrow = "touqiudaiji";
    public static string idleThrowLeft = "zuoshoutouqiu_daiji";
    public static string idleCatcher = "bushoudaiji";
    public static string catchCatcher  = "bushou_jieqiu";
    public static string catchCatcherLeftUp = "zuoshangjieqiu";
    public static string catchCatcherRightUp = "youshangjieqiu"; 
    public static string catchCatcherLeftDown = "zuoxiajieqiu";
    public static string catchCatcherRightDown = "youxiajieqiu";
    public static string errorBall = "jieqiushibai";
    public static string hitByPitch = "chushenqiu_new";
    /// <summary>
    /// backAway holds the same string as picherHide, while hitByPitch uses a different one.
    /// </summary>
    public static string backAway = "chushenqiu";
    public static string celebrate = "qingzu";
}

public class GlobeData
{
    public static int UniformHomeID;
    public static int UniformVisitingID;
    public static int nextScene;
    public static int nextMenu;
    public static bool isFirst = true;
    public static string UserName = "Universe";
    public static int UniformDefault1 = 9;
    public static int UniformDefault2 = 10;
    public static int BatDefault = 2;
    /// <summary>
    /// Multiply degrees by this value (π/180) to get radians. For example, 90 × 0.01745329 ≈
    /// 1.5708.
    /// </summary>
    public static float AngleToRadian = 0.01745329f;
    /// <summary>
    /// Bone paths are slash-separated child names, the form Transform.Find takes. Renaming any bone
    /// along a chain in the model stops the lookup from finding it.
    /// </summary>
    public static string HatBone = "man/Root_M/BackA_M/BackB_M/Chest_M/Neck_M";
    public static string LeftHandBone = "man/Root_M/BackA_M/BackB_M/Chest_M/Scapula_L/Shoulder_L/Elbow_L/Wrist_L";
    public static string RightHandBone = "man/Root_M/BackA_M/BackB_M/Chest_M/Scapula_R/Shoulder_R/Elbow_R/Wrist_R";
    public static string BatBone = "man/Root_M/qiubang2";
    /// <summary>
    /// These three paths begin with the instantiated model object itself, which Unity names with a
    /// "(Clone)" suffix. They must therefore be searched from that object's parent, unlike the
    /// paths that start at "man".
    /// </summary>
    public static string LeftKneeBone = "PlayerModelInfo(Clone)/man/Root_M/Hip_L/Knee_L";
    public static string RightKneeBone = "PlayerModelInfo(Clone)/man/Root_M/Hip_R/Knee_R";
    public static string ChestBone = "PlayerModelInfo(Clone)/man/Root_M/BackA_M/BackB_M/Chest_M";
    public static string SmallNum = "man/Root_M/BackA_M";
    public static string BigNum = "man/Root_M/BackA_M/BackB_M";
    public static float fThrowX = 35;
    public static float fThrowY = 50;
    public static float fHitX = 40;
    public static float fHitY = 57;
    /// <summary>
    /// Utils.SetStar reads these names. The first OverallRating/2 slots get the hollow name, an odd
    /// rating puts the mid name in the next slot, and the remaining slots get the solid name.
    /// </summary>
    public static string spriteNameSolidStar = "qiudui_xingxing_hei";
    public static string spriteNameMidStar = "qiudui_xingxing_banke";
    public static string spriteNameHollowStar = "qiudui_xingxing_bai";
    public static int ClothNum = 11;
    public static int BatNum = 11;
    public static int UpgradeLevel = 20;
    public static string[] spriteNameUpgradeLogo = new string[]
    {
        "daji",
        "sudu",
        "liliang",
        "toushou",
        "toushouzhishi",
        "bushou",
        "neiyexunlian",
        "waiyexunlian",
        "waiyeshou"
    };
    public static string[] spriteNameBoosts = new string[]{
        "bisaijuan",
        "bingdai",
        "kele"
    };
    /// <summary>
    /// Time spans are in DateTime ticks of 100 ns. One day is 86,400 s × 10,000,000 =
    /// 864,000,000,000 ticks. Utils.GetNextFreeTime does modulo arithmetic with these against
    /// DateTime.Ticks, so they must stay in tick units.
    /// </summary>
    public static long dayTime = 864000000000l; /*86400 000 0000*/
    /// <summary>
    /// Six hours in ticks (216,000,000,000 / 36,000,000,000 = 6). GetNextFreeTime adds this to a
    /// local midnight to get the next free time.
    /// </summary>
    public static long freeTime = 216000000000l;
    public static long hourTime = 36000000000l;//3600 0000 0000
    public static long weekTime = 6048000000000l;//86400 000 0000 * 7;
    /// <summary>
    /// Thirty days in ticks: 25,920,000,000,000 / 864,000,000,000 = 30.
    /// </summary>
    public static long monthTime = 25920000000000l;

    public static int[] RosterPositionNum = 
    { 
        1, 
        2, 
        4,
        8,
        16, 
        288, 
        320, 
        384, 
        1023, 
        1023,
        1023, 
        1023, 
        1024,
        1024, 
        1024, 
        1024, 
        1024, 
        14336, 
        14336, 
        14336, 
        14336, 
        14336 
    };
    /// <summary>
    /// Utils indexes both price tables by 10 - level. Level 10 reads index 0 (2000 gems, 400000
    /// money) and level 2 reads index 8 (2, 400), so only levels 2 to 10 land inside these nine
    /// entries.
    /// </summary>
    public static int[] FreePlayerGemPrice = new int[]{2000,1000,500,200,100,25,12,5,2};
    public static int[] FreePlayerMoneyPrice = new int[] { 400000,200000,100000, 40000, 20000, 5000, 2400, 1000, 400 };
    public static int[] SeasonSchedule = new int[]
    {
       0,0,0,1,2,1,0,1,0,0,//1		 
       1,2,1,2,1,2,1,2,1,0,//2
       1,0,1,0,1,2,0,1,0,0 //3
    };
    /// <summary>
    /// SeasonMonth and SeasonDay both have 39 entries and pair by index. Index 0 is month 4 day 10,
    /// index 4 is month 5 day 1, and index 9 is month 6 day 2. Months never decrease, running from
    /// 4 to 10.
    /// </summary>
    public static int[] SeasonMonth = new int[]     
    {
        4,4,4,4,5,5,5,5,5,6,//0
        6,6,6,6,7,7,7,7,7,8,//1
        8,8,8,8,9,9,9,9,9,10,//2
        10,10,10,10,10,10,10,10,10//3
    };
    public static int[] SeasonDay = new int[]    
    {
       10,17,20,24,1,8,15,22,29,2,//0
       5,12,19,26,3,10,17,24,31,3,//1
       7,14,21,28,4,11,15,18,25,2,//2
       4,6,8,10,12,14,17,20,23		//3
    };
    public static int[] FinalGameNum = { 0, 2, 2, 2 };
    /// <summary>
    /// short season data
    /// </summary>
    public static int[] SeasonShortSchedule = 
    {
       0,1,0,2,1,0,2,0
    };
    public static int[] FinalShortGameNum = { 0, 1, 1, 1 };
    public static int[] ShortDateNum = { 1, 6, 13, 17, 20, 22, 25, 29, 31, 32, 33 };
    public static int[] resetGem = { 2, 5, 10 };
    public static int[] fieldGem = {0, 40, 100, 160, 240, 360, 520, 1060, 1860, 2560 };
    public static int[] fieldGet = {0, 2, 5, 8, 12, 18, 26, 53, 93, 128, 160};
    /// <summary>
    /// Nine entries with 0 at index 0, leaving indexes 1 to 8 with values rising by 2 from 10 to
    /// 24.
    /// </summary>
    public static int[] GameDiffcultRewradNum = { 0, 10, 12, 14, 16, 18, 20, 22, 24 };
    /// <summary>
    /// Forty probabilities laid out as eight rows of five. Each row sums to 1.0 (for example 0.01 +
    /// 0.1 + 0.3 + 0.29 + 0.3), so a row reads as one distribution over five outcomes. Down the
    /// rows, the first two columns grow while the last three shrink.
    /// </summary>
    public static float[] PlayoffsRewardProb =
    {0.01f,0.1f,0.3f,0.29f,0.3f,
    0.015f,0.12f,0.29f,0.283f,0.292f,
    0.02f,0.14f,0.28f,0.276f,0.284f,
    0.025f,0.16f,0.27f,0.269f,0.276f,
    0.03f,0.18f,0.26f,0.262f,0.268f,
    0.035f,0.20f,0.25f, 0.255f,0.26f,
    0.04f,0.22f,0.24f,0.248f,0.252f,
    0.045f,0.24f,0.23f,0.241f,0.244f};
    public static int[] InactivePlayerStarNum = { 100, 50, 30, 10 };
    /// <summary>
    /// Twenty-one entries, one for each upgrade level 0 to 20 (UpgradeLevel is 20). Values never
    /// decrease and end at 50, equal to MaxLevel.
    /// </summary>
    public static int[] UnlockUpgradeLevel =
    {
        0, 0, 0,        //0-2
        9, 12, 15,      //3-5
        17, 19, 21,     //6-8
        24, 26, 29,     //9-11
        31, 34, 36,     //12-14
        39, 41, 44,     //15-17
        46, 48, 50      //18-20
    };
    public static int[] PitchVitality = { 0,1,2,4,9,15 };
    public static int SkipGem = 5;
    public static int[] saleNum1 = { 100, 200, 400, 500 };
    public static int[] saleNum2 = { 10000, 20000, 35000, 65000 };
    public static int[] saleNum3 = { 1, 2, 5,7};
    /// <summary>
    /// dailyBonusType, dailyBonusID and dailyBonusNum share one shape of 4 rows by 7 columns, so
    /// one [row][column] pair picks a matching type, id and amount from all three. The rows differ
    /// only at column 3 of Type and ID and at column 6 of ID.
    /// </summary>
    public static int[][] dailyBonusType = new int[][]
    {
        new int[]{3,1,3,0,3,2,1},
        new int[]{3,1,3,0,3,2,1},
        new int[]{3,1,3,0,3,2,1},
        new int[]{3,1,3,1,3,2,1}
    };
    public static int[][] dailyBonusID = new int[][]
    {
        new int[]{0,4,0,1,0,0,3},
        new int[]{0,4,0,3,0,0,3},
        new int[]{0,4,0,2,0,0,3},
        new int[]{0,4,0,3,0,0,2}
    };
    public static int[][] dailyBonusNum = new int[][]
    {
        new int[]{500,1,1000,1,2000,15,1},
        new int[]{500,1,1000,1,2000,15,1},
        new int[]{500,1,1000,1,2000,15,1},
        new int[]{500,1,1000,1,2000,15,1}
    };
    public static int MaxLevel = 50;
    /// <summary>
    /// tipsTitile and tipsStr both hold 31 entries and pair by index, so title i heads text i. Add
    /// or remove entries in both arrays together to keep them aligned.
    /// </summary>
    public static string[] tipsTitile = {
        "CANNOT USE ACE?",
        "WANNA SKIP A GAME?",
        "LOW ON PITCHER'S STAMINA?",
        "STRENGTH TEAM",
        "HIT - FOR BATTER",
        "POWER - FOR BATTER",
        "SPEED - FOR BATTER",
        "STUFF - FOR PITCHER",       
        "ARM - FOR PITCHER",
        "CONTROL - FOR PITCHER",
        "ACE PITCHER",
        "GAME DIFFICULTY",
        "HOW TO GET CUP REWARDS?",
        "FIELD",
        "FUNCTION LOCKED?",
        "HOW TO LEVEL UP",
        "HITTING COACH",
        "BASE COACH",
        "TRAINNER",
        "PITCHING COACH",
        "PITCH CALLING",
        "CATCHER ARMS",
        "INFIELD HANDS",
        "OUTFIELD HANDS",
        "OUTFIELD ARMS",
        "NEW BATS",
        "BAT HINT",
        "PITCH HINT",
        "PITCH TYPE",
        "WILD PITCH",
        "HIT BY PITCH"
    };
    public static string[] tipsStr = {
        "A heat wrap lets your ACE pitcher joining the game right now!",
        "An inning ticket lets you play a season/cup game automatically with 200% coin.",
        "A functional drink recovers a fading pitcher's abilities.",
        "You can strength your team through drafting and upgrading coach levels.",
        "This is their ability to make contact to have a chance at getting on base.",
        "This is their ability to get extra base hits.",
        "This is their ability to get to the next base quickly.",
        "This is how hard it is to make contact.",
        "This is how hard they throw the ball.",
        "This is how accurate their pitches are.",
        "Your first position start pitcher, he always is the best SP.",
        "There are 8 difficulties in game, and system will adjust the difficulty automatically.",
        "After winning the championship of a cup, you can get the rewards.",
        "Purchase a field let you receive golds every day. Trust me, it's worth it.",
        "Some function will be unlock in specific level, like SEASON was unlock in level 2.",
        "Meet all the targets of current level. These targets are on the upper right corner L.",
        "Upgrade to help your batters get on base more often.",
        "Upgrade to help your team get more steal and take extra bases.",
        "Upgrade to increase your offensive power so you get more extra base hits.",
        "Upgrade to help your pitches get outs more easily.",
        "Upgrade which increases your strikeouts.",
        "Upgrade to your ability to pick off runners trying to steal bases.",
        "Upgrade to reduce infield errors and botched grounders.",
        "Upgrade to reduce outfield errors and misplayed fly balls.",
        "Upgrade to your outfielders' arm strength so they can catch more runners.",
        "Bat can increase the POWER and HIT abillities of all your batters. Get a new one!",
        "Pitchers will be tired after throwing many balls, catch the chance to beat them!",
        "Don't always try to throw ball on the same point, or batters will give you a lesson.",
        "Some pitch types are cool, but will cost more stamina. Like Knuckleball and Spitball.",
        "Sometimes pitchers may throw a wild pitch, maybe they feel angry?",
        "As a pitcher, if you aim at batter, you may send him to the base directly."
    };
}
