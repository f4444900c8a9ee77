/*
 * Singleton holding the player's statistics and sound switches, each mirrored in a private field
 * and in PlayerPrefs. Center_INIT must run before other use: it writes defaults on the first
 * launch or loads saved values, resets the daily best on a new day, and derives the unlock cost.
 * Property setters write through to PlayerPrefs at once, while direct field assignments only fill
 * the cache. cal_round settles a finished round into score stats, level, money and the daily best.
 */
using System;
using UnityEngine;

public class UCC
{
    /// <summary>
    /// True only when the saved version marker read "1.0" at the last Center_INIT.
    /// </summary>
    public bool needs_upgrade_from_v1 = false;

    public const string PK_ROAD_PATTERN = "road_pattern";
    public const string PK_ROAD_CONFIG = "road_config";

    // 常量 S_ 代表 Statistic
    public const string PK_APP_VERSION = "PK_APP_VERSION";
    public const string PK_CONFIG_INITED = "PK_CONFIG_INITED";
    public const string PK_S_Money_Holding = "PK_S_Money_Holding";
    public const string PK_S_Money_Accu = "PK_S_Money_Accu";
    public const string PK_S_Player_Level = "PK_S_Player_Level";
    public const string PK_S_Round_Count = "PK_S_Round_Count";
    public const string PK_S_CUR_SCORE = "PK_S_CUR_SCORE";
    public const string PK_S_Accu_SCORE = "PK_S_Accu_SCORE";
    public const string PK_S_Max_Score = "PK_S_Max_Score";
    public const string PK_S_Avg_Score = "PK_S_Avg_Score";
    public const string PK_S_EXP_RATIO = "PK_S_EXP_RATIO";
    public const string PK_S_Today_Date = "PK_S_Today_Date";
    public const string PK_S_Today_Best = "PK_S_Today_Best";

    // 缓存变量
    private int cur_score;
    private int accu_score;
    private int money_holding;
    private int money_accu;
    private int player_level;
    private int round_count;
    private int max_score;
    private float avg_score;
    private float exp_ratio;
    private DateTime today_date;
    private int today_best;
    private int unlock_cost;

    // 常量 C_ 代表 Config
    public const string PK_C_BGM = "PK_C_BGM";
    public const string PK_C_SOUND = "PK_C_SOUND";

    // 缓存变量
    private int config_var_bgm_is_on;
    private int config_var_sound_is_on;

    /// <summary>
    /// Created on the first Center() call; the private constructor forces all access through it.
    /// </summary>
    private static UCC _instance = null;

    private UCC()
    {
    }

    public static UCC Center()
    {
        if (null == _instance)
        {
            _instance = new UCC();
        }
        return _instance;
    }

    #region Service Provider Functionality

    public int get_int(string key)
    {
        // PlayerPrefs returns the type's default for missing keys, so PK_CONFIG_INITED reads 0 on
        // the first launch.
        return PlayerPrefs.GetInt(key);
    }

    public void set_int(string key, int intValue)
    {
        PlayerPrefs.SetInt(key, intValue);
    }

    public string get_string(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    public void set_string(string key, string strValue)
    {
        PlayerPrefs.SetString(key, strValue);
    }

    public float get_float(string key)
    {
        return PlayerPrefs.GetFloat(key);
    }

    public void set_float(string key, float floatValue)
    {
        PlayerPrefs.SetFloat(key, floatValue);
    }

    #endregion

    public void Center_INIT()
    {
        needs_upgrade_from_v1 = false;

        string pkAppVer = get_string(PK_APP_VERSION);
        if (pkAppVer.CompareTo("1.0") == 0)
        {
            needs_upgrade_from_v1 = true;
        }
        // The marker is rewritten as "2.0" on every init, so the upgrade flag can be true only on
        // the first init after a "1.0" marker.
        set_string(PK_APP_VERSION, "2.0");

        int isInit = get_int(PK_CONFIG_INITED);
        // First launch: defaults go through the property setters so they are persisted, not just
        // cached.
        if (isInit <= 0)
        {
            // 1. First Enter Init Config from nothing
            set_int(PK_CONFIG_INITED, 1);

            // Cache
            Cur_score = 0;
            Accu_score = 0;
            Money_accu = 0;
            Money_holding = 0;
            Player_level = 0;
            Round_count = 0;
            Max_score = 0;
            Avg_score = 0;
            Exp_ratio = 0;

            // Config
            Config_var_bgm_is_on = 0;
            Config_var_sound_is_on = 0;

            // Today Date
            Today_date = DateTime.Now;
            Today_best = 0;

            Debug.Log(" INIT CONFIG ");
        }
        else
        {
            // From Cache
            cur_score = get_int(PK_S_CUR_SCORE);
            accu_score = get_int(PK_S_Accu_SCORE);
            money_accu = get_int(PK_S_Money_Accu);
            money_holding = get_int(PK_S_Money_Holding);
            player_level = get_int(PK_S_Player_Level);
            round_count = get_int(PK_S_Round_Count);
            max_score = get_int(PK_S_Max_Score);
            avg_score = get_float(PK_S_Avg_Score);
            exp_ratio = get_float(PK_S_EXP_RATIO);
            
            config_var_bgm_is_on = get_int(PK_C_BGM);
            config_var_sound_is_on = get_int(PK_C_SOUND);
            
            string strTodayDate = get_string(PK_S_Today_Date);
            if (string.IsNullOrEmpty(strTodayDate))
            {
                today_date = DateTime.Now;
            }
            else
            {
                today_date = DateTime.Parse(strTodayDate);
            }

            // Judge Today
            DateTime curDateTime = DateTime.Now;
            // Only the calendar day is compared; time of day is ignored.
            if (curDateTime.Year == today_date.Year &&
                curDateTime.Month == today_date.Month &&
                curDateTime.Day == today_date.Day)
            {
                today_best = get_int(PK_S_Today_Best);
                string strDateOfToday = "" + today_date.Year + "-" + today_date.Month + " - " + today_date.Day;
                Debug.Log("Same DAY : " + strDateOfToday);
            }
            else
            {
                // On a new day the stored date moves to now and the daily best resets to 0, both
                // persisted.
                Today_date = curDateTime;
                Today_best = 0;

                Debug.Log("NOT SAME : ");
            }
        }
        // Unlock cost is derived from the level after both branches and is never stored.
        cal_unlock_cost();
    }

    /// <summary>
    /// Same day: the best rises only if the score beats it. New day: the date moves and this score
    /// becomes the best.
    /// </summary>
    private void cal_today_best(int score)
    {
        DateTime curTime = DateTime.Now;
        if (curTime.Year == today_date.Year &&
            curTime.Month == today_date.Month &&
            curTime.Day == today_date.Day)
        {
            if (score > today_best)
                Today_best = score;
        }
        else
        {
            Today_date = curTime;
            Today_best = score;
        }
    }

    #region Statistic Getter & Setter
    public int Cur_score
    {
        get { return cur_score; }
        set
        {
            set_int(PK_S_CUR_SCORE, value);
            cur_score = value;
        }
    }

    // 累计得分
    public int Accu_score
    {
        get { return accu_score; }
        set
        {
            set_int(PK_S_Accu_SCORE, value);
            accu_score = value;
        }
    }

    // 持有现金
    public int Money_holding
    {
        get { return money_holding; }
        set
        {
            set_int(PK_S_Money_Holding, value);
            money_holding = value;
        }
    }

    // 累计获得现金数
    public int Money_accu
    {
        get { return money_accu; }
        set
        {
            set_int(PK_S_Money_Accu, value);
            money_accu = value;
        }
    }

    // 当前角色等级
    public int Player_level
    {
        get { return player_level; }
        set
        {
            set_int(PK_S_Player_Level, value);
            player_level = value;
        }
    }

    // 总计玩的次数
    public int Round_count
    {
        get { return round_count; }
        set
        {
            set_int(PK_S_Round_Count, value);
            round_count = value;
        }
    }

    // 游戏最高分
    public int Max_score
    {
        get { return max_score; }
        set
        {
            set_int(PK_S_Max_Score, value);
            max_score = value;
        }
    }

    // 平均得分
    public float Avg_score
    {
        get { return avg_score; }
        set
        {
            set_float(PK_S_Avg_Score, value);
            avg_score = value;
        }
    }

    // 当前经验值的充值比例 [0-1]
    public float Exp_ratio
    {
        get { return exp_ratio; }
        set
        {
            set_float(PK_S_EXP_RATIO, value);
            exp_ratio = value;
        }
    }
    
    // The date of today
    public DateTime Today_date
    {
        get { return today_date; }
        set
        {
            // Only year, month and day are stored, without zero padding; the time is dropped.
            string strDate = value.ToString( "yyyy-M-d" );
            set_string(PK_S_Today_Date, strDate);
            today_date = value;
        }
    }

    // The best score of today
    public int Today_best
    {
        get { return today_best; }
        set
        {
            set_int( PK_S_Today_Best, value );
            today_best = value;
        }
    }

    // 当前的解锁价格, 由等级决定, 随时可能调整
    public int Unlock_cost
    {
        get { return unlock_cost; }
        set
        {
            unlock_cost = value;
        }
    }
    #endregion

    private void cal_unlock_cost()
    {
        // Level 3 gives 100 + 3 * 20 = 160.
        this.Unlock_cost = 100 + this.Player_level * 20;
    }

    /// <summary>
    /// 每一局游戏结束后清算一次, 记录得分, 记录金钱, 并记录角色经验值
    /// </summary>
    /// <param name="score">Score.</param>
    /// <param name="previousGem">Previous gem.</param>
    /// <param name="levelUpFlag">Level up flag.</param>
    /// <param name="unlock_road_index"></param>
    public bool cal_round(int score, int previousGem, ref bool levelUpFlag,
        ref int unlock_road_index, ref int newExpNum, ref int ExpTotal)
    {
        // A non-positive score changes nothing, leaves the ref outputs as passed, and returns
        // false.
        if (score <= 0)
            return false;

        // 记录得分
        this.Cur_score = score;
        if (this.Max_score < this.Cur_score)
            this.Max_score = this.Cur_score;

        this.Accu_score += score;
        this.Round_count += 1;

        // Accumulated 300 over 4 rounds gives 75.
        this.Avg_score = (float)this.Accu_score / this.Round_count;

        // 计算角色经验
        float newExpRatio = 0;
        int calculated_level = this.cal_player_level_by_total_score(
            this.Accu_score, ref newExpRatio, ref newExpNum, ref ExpTotal);

        this.Exp_ratio = newExpRatio;

        // The stored level is the calculated level minus 2, floored at 0. The level-up test reads
        // the old field before the setter overwrites it. Old level 2 and calculated 5 give a new
        // level of 3, a level-up, and an unlock index of 5, the calculated level rather than the
        // stored one.
        int player_level_temp = calculated_level - 2;
        if (player_level_temp < 0)
            player_level_temp = 0;

        bool levelUp = false;
        if (this.player_level < player_level_temp)
        {
            // 升级
            levelUp = true;
            unlock_road_index = calculated_level;
        }
        this.Player_level = player_level_temp;

        // 更新现金
        if (previousGem > 0)
        {
            // Gems are added to both accumulated and held money; zero or negative gem counts are
            // ignored.
            this.Money_accu += previousGem;
            this.Money_holding += previousGem;
        }

        // unlock_road_index keeps the caller's value when there is no level-up.
        levelUpFlag = levelUp;

        this.cal_today_best(score);
        this.cal_unlock_cost();

        return true;
    }

    /// <summary>
    /// Builds cumulative thresholds from the first 30 config entries and finds j with arrLevel[j]
    /// &lt;= total_score &lt; arrLevel[j+1], giving progress within that span. With entries 10, 20,
    /// 30, the thresholds are 10, 30, 60, and total_score = 40 gives j = 1, ExpTotal 30, newExpNum 10
    /// and a ratio of about 0.333. The config must hold at least 30 entries.
    /// </summary>
    private int cal_player_level_by_total_score(int total_score, ref float expRatio, ref int newExpNum, ref int ExpTotal)
    {
        int[] exp = GameMetadata.player_exp_config;
        int[] arrLevel = new int[30];
        int sum = 0;
        
        for (int i = 0; i < 30; i++)
        {
            sum += exp[i];
            arrLevel[i] = sum;
        }

        int total = arrLevel[29];
        // At or beyond the final threshold, the level is capped at 29 with zero progress.
        if (total_score >= total)
        {
            ExpTotal = total;
            newExpNum = 0;
            expRatio = 0;
            return 29;
        }
        // At or below the first threshold, including an exact match, the result is level 0 with
        // zero progress.
        if (total_score <= arrLevel[0])
        {
            ExpTotal = 0;
            newExpNum = 0;
            expRatio = 0;
            return 0;
        }
        for (int j = 0; j < 29; j++)
        {
            int level_start = arrLevel[j];
            int level_end = arrLevel[j + 1];
            float span = (level_end - level_start) * 1.0f;

            if (level_start <= total_score && total_score < level_end)
            {
                // The 10000 factors cancel, so the ratio is (total_score - level_start) / span and
                // lies in [0, 1).
                expRatio = ((total_score - level_start) * 10000f) / span / 10000f;
                ExpTotal = level_end - level_start;
                newExpNum = total_score - level_start;
                return j;
            }
        }
        // Fallback when no span matched; newExpNum and ExpTotal keep their incoming values.
        expRatio = 0;
        return 0;
    }

    #region Config Getter & Setter

    // BGM 开关
    public int Config_var_bgm_is_on
    {
        get
        {
            return this.config_var_bgm_is_on;
        }
        set
        {
            this.set_int(PK_C_BGM, value);
            this.config_var_bgm_is_on = value;
        }
    }

    // 音效开关
    public int Config_var_sound_is_on
    {
        get
        {
            return this.config_var_sound_is_on;
        }
        set
        {
            this.set_int(PK_C_SOUND, value);
            this.config_var_sound_is_on = value;
        }
    }
    #endregion

    #region Config API
    public void swap_bgm()
    {
        // Any positive value turns off to 0, and 0 or less becomes 1; the property setter persists
        // it.
        if (this.config_var_bgm_is_on > 0) {
            this.Config_var_bgm_is_on = 0;
        } else {
            this.Config_var_bgm_is_on = 1;
        }
    }

    public void swap_sound()
    {
        if (this.config_var_sound_is_on > 0) {
            this.Config_var_sound_is_on = 0;
        } else {
            this.Config_var_sound_is_on = 1;
        }
    }
    #endregion

    #region Money API
    public bool addMoney(int count)
    {
        // Non-positive amounts are rejected with false; otherwise held and accumulated money both
        // grow.
        if (count <= 0)
            return false;

        this.Money_accu += count;
        this.Money_holding += count;

        return true;
    }
    #endregion
}
