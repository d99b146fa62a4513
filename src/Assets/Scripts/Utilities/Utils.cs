/*
 * Static, stateless helpers. They build display strings for cup rounds, events, innings, ordinals,
 * positions and clock times, and read prices from GlobeData's tables. They also compute the next
 * daily free-time tick, set star and frame sprites for a rating, evaluate piecewise-linear curves
 * for throw and hit offsets, and parse text into vectors, digit runs, numbers and comma-separated
 * arrays. Apart from isBatter, which queries AppManager's storage, and the sprite setters, which
 * change the widgets passed in, the methods only read their arguments, GlobeData and the clock.
 */
using System;
using UnityEngine;
public class Utils
{
    /// <summary>
    /// Values 0 to 3 map to round names. Any other value, including a negative one, also yields
    /// "Finals".
    /// </summary>
    public static string GetCupRound(int num)
    {
        switch (num)
        {
            case 0:
                return "First Round";
            case 1:
                return "Second Round";
            case 2:
                return "Semi-Finals";
            case 3:
                return "Finals";
        }
        return "Finals";
    }
    /// <summary>
    /// Values 1 to 3 get their own suffixes, and any other number gets "th". For example, 4 gives
    /// "the 4th event" and 0 gives "the 0th event".
    /// </summary>
    public static string GetGameNum(int num)
    {
        switch (num)
        {
            case 1:
                return "the 1st event";
            case 2:
                return "the 2nd event";
            case 3:
                return "the 3rd event";
        }
        return "the " + num.ToString() + "th event";
    }
    /// <summary>
    /// Reads index 10 - level, so only levels 2 to 10 fall inside the nine-entry table. For
    /// example, level 7 reads index 3, which is 200 gems.
    /// </summary>
    public static string  GetFreePlayerGem(int level)
    {
        return GlobeData.FreePlayerGemPrice[10 - level].ToString();
    }
    /// <summary>
    /// Uses the same 10 - level indexing as the gem price, so level 7 gives 40000.
    /// </summary>
    public static string GetFreePlayerMoney(int level)
    {
        return GlobeData.FreePlayerMoneyPrice[10 - level].ToString();
    }
    /// <summary>
    /// Returns the tick of the next local 06:00 (freeTime after midnight). DateTime ticks count
    /// from a midnight, so now % dayTime is the time since today's midnight. At 04:00 that is under
    /// six hours, so the result is today at 06:00. At 14:00, or exactly at 06:00, it is not under
    /// six hours, so the result is the next day's midnight plus six hours.
    /// </summary>
    public static long GetNextFreeTime()
    {
        long now = System.DateTime.Now.Ticks;
        if (now % GlobeData.dayTime < GlobeData.freeTime)
        {
            return now / GlobeData.dayTime * GlobeData.dayTime + GlobeData.freeTime;
        }
        else
        {
            return System.DateTime.Now.AddDays(1).Ticks / GlobeData.dayTime * GlobeData.dayTime + GlobeData.freeTime;
        }
    }
    /// <summary>
    /// Returns true when the storage's batter list returns an entry for this ID, and false when it
    /// returns null.
    /// </summary>
    public static bool isBatter(int ID)
    {
        if (AppManager.instance.StorageManager.BatterDataList.getByID(ID) != null)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Needs at least five sprites. The first OverallRating / 2 slots get the hollow name. An odd
    /// rating marks one more slot, the one where i*2+1 equals the rating, with the mid name. All
    /// remaining slots get the solid name. For example, rating 7 gives slots 0-2 hollow, slot 3 mid
    /// and slot 4 solid, all tinted orange because 7 ≥ 6. Rating 4 gives two hollow and three solid
    /// slots, all white.
    /// </summary>
    public static void SetStar(UISprite[] obj, int OverallRating)
    {
        for (int i = 0; i < 5; i++)
        {
            if(OverallRating >= 6)
            {
                obj[i].color = new Color(0.91f, 0.58f, 0.14f);
            }
            else
            {
                obj[i].color = Color.white;
            }
            if ((i + 1) <= OverallRating / 2)
            {
                obj[i].spriteName = GlobeData.spriteNameHollowStar;
                continue;
            }
            if (OverallRating % 2 == 1 && (i  * 2 + 1) == OverallRating)
            {
                obj[i].spriteName = GlobeData.spriteNameMidStar;
                continue;
            }
            obj[i].spriteName = GlobeData.spriteNameSolidStar;
        }
    }
    /// <summary>
    /// Needs two sprites, a frame and its background. Ratings up to 6 get set 3, ratings 7 and 8
    /// get set 2, and ratings 9 and above get set 1.
    /// </summary>
    public static void SetPlayerBg(UISprite[] obj,int OverallRating)
    {
        
        if(OverallRating <= 6)
        {
            obj[0].spriteName = "kuang_3";
            obj[1].spriteName = "kuang_3_bg";
            return;
        }
        if (OverallRating <= 8)
        {
            obj[0].spriteName = "kuang_2";
            obj[1].spriteName = "kuang_2_bg";
            return;
        }
        obj[0].spriteName = "kuang_1";
        obj[1].spriteName = "kuang_1_bg";
    }
    /// <summary>
    /// For example, (2, Bottom) gives "End of 2nd bottom". Numbers other than 1-3 take "th", so 11
    /// gives "11th". Any half other than Top counts as bottom.
    /// </summary>
    public static string GetInning(int inning, EInningHalf half)
    {
        string inningStr = "End of ";

        if (inning == 1)
        {
            inningStr += "1st";
        }
        else if (inning == 2)
        {
            inningStr += "2nd";
        }
        else if (inning == 3)
        {
            inningStr += "3rd";
        }
        else
        {
            inningStr += inning.ToString() + "th";
        }
        if (half == EInningHalf.Top)
        {
            inningStr += " top";
        }
        else
        {
            inningStr += " bottom";
        }
        return inningStr;
    }
    /// <summary>
    /// All three bench slots share "SUB". A value not listed returns an empty string rather than
    /// throwing.
    /// </summary>
    public static string Abbr(ERosterPositionType pos)
    {
        switch (pos)
        {
            case ERosterPositionType.Catcher: return "C";
            case ERosterPositionType.FirstBase: return "1B";
            case ERosterPositionType.SecondBase: return "2B";
            case ERosterPositionType.ThirdBase: return "3B";
            case ERosterPositionType.Shortstop: return "SS";
            case ERosterPositionType.LeftField: return "LF";
            case ERosterPositionType.CenterField: return "CF";
            case ERosterPositionType.RightField: return "RF";
            case ERosterPositionType.DesignatedHitter: return "DH";
            case ERosterPositionType.Sub1: return "SUB";
            case ERosterPositionType.Sub2: return "SUB";
            case ERosterPositionType.Sub3: return "SUB";
            case ERosterPositionType.SP1: return "SP1";
            case ERosterPositionType.SP2: return "SP2";
            case ERosterPositionType.SP3: return "SP3";
            case ERosterPositionType.SP4: return "SP4";
            case ERosterPositionType.SP5: return "SP5";
            case ERosterPositionType.LongRelief: return "LONG";
            case ERosterPositionType.RP1: return "RP1";
            case ERosterPositionType.RP2: return "RP2";
            case ERosterPositionType.SetupMan: return "SM";
            case ERosterPositionType.Closer: return "CL";
            case ERosterPositionType.Inactive: return "INA";
        }
        return string.Empty;
    }
    /// <summary>
    /// Outfield is the only entry without a counterpart in the roster overload. Unlisted values
    /// return an empty string.
    /// </summary>
    public static string Abbr(EPlayerPosition pos)
    {
        switch (pos)
        {
            case EPlayerPosition.Catcher: return "C";
            case EPlayerPosition.FirstBase: return "1B";
            case EPlayerPosition.SecondBase: return "2B";
            case EPlayerPosition.ThirdBase: return "3B";
            case EPlayerPosition.Shortstop: return "SS";
            case EPlayerPosition.LeftField: return "LF";
            case EPlayerPosition.CenterField: return "CF";
            case EPlayerPosition.RightField: return "RF";
            case EPlayerPosition.Outfield : return "OF";
            case EPlayerPosition.DesignatedHitter: return "DH";
            case EPlayerPosition.Starter: return "SP";
            case EPlayerPosition.LongRelief: return "LONG";
            case EPlayerPosition.MiddleRelief: return "MR";
            case EPlayerPosition.ShortRelief: return "SR";
        }
        return string.Empty;
    }

    /// <summary>
    /// Uses the same suffix rule as GetInning: 1-3 are special and every other number gets "th".
    /// For example, 12 gives "12th" and 0 gives "0th".
    /// </summary>
    public static string Ordinalize(int number)
    {
        if (number == 1) return "1st";
        if (number == 2) return "2nd";
        if (number == 3) return "3rd";
        return number.ToString() + "th";
    }

    /// <summary>
    /// Piecewise curve: it rises linearly from 0 at 0 to 0.95 at 0.48, holds at 1 above 0.48 up to
    /// 0.6, then falls from 0.95 just past 0.6 to 0 at 1. For example, 0.24 and 0.8 both give
    /// 0.475. Inputs outside 0..1 extend the lines, so 1.2 gives -0.475.
    /// </summary>
    public static float GetThrowOffset(float offset)
    {
        if (offset <= 0.48f)
            return LinearMap(offset, 0, 0.48f, 0, 0.95f);
        if (offset <= 0.6f)
            return 1;
        return LinearMap(offset, 0.6f, 1, 0.95f, 0);
    }
    /// <summary>
    /// Maps temp from the range [x1, y1] onto [x2, y2], so the parameter order is input start,
    /// input end, output start, output end. For example, LinearMap(0.24, 0, 0.48, 0, 0.95) = 0.24 ×
    /// 0.95 / 0.48 = 0.475. Results are not clamped, and x1 equal to y1 divides by zero, giving
    /// infinity or NaN.
    /// </summary>
    public static float LinearMap(float temp, float x1, float y1, float x2, float y2)
    {
        return x2 + (temp - x1) * (y2 - x2) / (y1 - x1);
    }

    /// <summary>
    /// Opposite shape to GetThrowOffset: it falls from 0.2 at 0 to -0.1 at 0.48, holds at -0.2 up
    /// to 0.6, then rises from -0.1 to 0.2 at 1. For example, 0.24 gives 0.2 + 0.24 × (-0.3) / 0.48
    /// = 0.05.
    /// </summary>
    public static float GetHitBallOffset(float offset)
    {
        if (offset <= 0.48f)
            return LinearMap(offset, 0, 0.48f, 0.2f, -0.1f);
        if (offset <= 0.6f)
            return -0.2f;
        return LinearMap(offset, 0.6f , 1, -0.1f, 0.2f);
    }

    /// <summary>
    /// Formats seconds as MM:SS with zero padding. Minutes are not capped at 59, so 3725 gives
    /// "62:05" and 75 gives "01:15". Expects non-negative input.
    /// </summary>
    public static string getFillTime(int time)
    {
        int min, sec;
        int temp = time;
        min = temp / 60;
        sec = temp % 60;

        string desc;
        if (min < 10)
            desc = "0" + min + ":";
        else
            desc = min + ":";
        if (sec < 10)
            desc += "0" + sec;
        else
            desc += sec;
        return desc;
    }



    /// <summary>
    /// Formats seconds as HH:MM:SS with zero padding. Hours are not capped, so 3725 gives
    /// "01:02:05" and 90000 gives "25:00:00".
    /// </summary>
    public static string getSpeTime(int time)
    {
        int min, sec, hour;
        int temp = time;
        hour = temp / 60 / 60;
        min = temp / 60 % 60;
        sec = temp % 60;

        string desc;
        if (hour < 10)
            desc = "0" + hour + ":";
        else
            desc = hour + ":";
        if (min < 10)
            desc += "0" + min + ":";
        else
            desc +=  min + ":";
        if (sec < 10)
            desc += "0" + sec;
        else
            desc += sec;


        return desc;
    }

    /// <summary>
    /// Parses text of the form "(x, y, z)". Splitting on '(' ')' ',' leaves an empty first token,
    /// so the three numbers sit at indexes 1-3. Text without the opening parenthesis shifts them,
    /// and fewer than three numbers throws.
    /// </summary>
    public static Vector3 getVector(string str)
    {
        string[] temp = str.Split(new char[] { '(', ')', ',' });
        float x = float.Parse(temp[1]);
        float y = float.Parse(temp[2]);
        float z = float.Parse(temp[3]);
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Reads consecutive ASCII digits ('0' is 48, '9' is 57) starting at st and stops at the first
    /// other character. For example, getnum(4, "slot12b") returns 12. No digit at st, or st past
    /// the end, gives 0.
    /// </summary>
    public static int getnum(int st, string name)
    {
        int temp = 0;
        for (int i = st; i < name.Length; i++)
        {
            if (name[i] >= 48 && name[i] <= 57)
            {
                temp = temp * 10 + name[i] - 48;
            }
            else
            {
                break;
            }
        }
        return temp;
    }
    /// <summary>
    /// The out parameter's type selects the mySplit overload, so a caller parses a field just by
    /// passing a variable of the wanted type. This string form returns the text unchanged.
    /// </summary>
    public static void mySplit(string str, out string num)
    {
        num = str;
    }
    public static void mySplit(string str, out int num)
    {
        // int.Parse throws FormatException on empty or non-numeric text, and OverflowException
        // beyond the int range.
        num = int.Parse(str);
    }
    public static void mySplit(string str, out float num)
    {
        num = float.Parse(str);
    }
    /// <summary>
    /// Parses a comma-separated list, so "3,10,7" gives {3, 10, 7}. An empty string splits into one
    /// empty token, which int.Parse rejects, so it throws instead of returning an empty array.
    /// </summary>
    public static void mySplit(string str, out int[] numArry)
    {
        string[] strArry = str.Split(new char[] { ',' });
        numArry = new int[strArry.Length];
        for (int i = 0; i < strArry.Length; i++)
        {
            numArry[i] = int.Parse(strArry[i]);
        }
    }
    public static void mySplit(string str, out float[] numArry)
    {
        string[] strArry = str.Split(new char[] { ',' });
        numArry = new float[strArry.Length];
        for (int i = 0; i < strArry.Length; i++)
        {
            numArry[i] = float.Parse(strArry[i]);
        }
    }

    /// <summary>
    /// Like mySplit, these overloads are chosen by the out parameter's type.
    /// </summary>
    public static void myNewArray(int len, out int[] numArray)
    {
        numArray = new int[len];
    }
    public static void myNewArray(int len, out float[] numArray)
    {
        numArray = new float[len];
    }
    /// <summary>
    /// Only the outer array is allocated, and each row stays null until the caller assigns it.
    /// </summary>
    public static void myNewArray(int len, out int[][] numArray)
    {
        numArray = new int[len][];
    }
    public static void myNewArray(int len, out float[][] numArray)
    {
        numArray = new float[len][];
    }
    public static void myNewArray(int len, out string[] numArray)
    {
        numArray = new string[len];
    }
    public static void myNewArray(int len, out string[][] numArray)
    {
        numArray = new string[len][];
    }
}
