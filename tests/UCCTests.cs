/*
 * Exercises the UCC player record reached through UCC.Center(): Center_INIT loads it from
 * PlayerPrefs, writing defaults on first launch, resetting the daily best on a new day and
 * flagging a v1 upgrade, and cal_round folds one finished round into scores, experience, level and
 * money. Tests seed PlayerPrefs after Game.fresh and call Center_INIT again so the record reloads
 * those values. settle presets the out values and forwards them by ref, so a round without a level
 * up leaves road at -1.
 */
using System;
using UnityEngine;
using Xunit;

public class UCCTests
{
    [Fact]
    public void first_launch_writes_defaults()
    {
        Game.fresh();
        UCC ucc = UCC.Center();

        Assert.Equal(1, PlayerPrefs.GetInt(UCC.PK_CONFIG_INITED));
        Assert.Equal("2.0", PlayerPrefs.GetString(UCC.PK_APP_VERSION));
        // Dates are stored as yyyy-M-d, without zero padding.
        Assert.Equal(DateTime.Now.ToString("yyyy-M-d"), PlayerPrefs.GetString(UCC.PK_S_Today_Date));
        Assert.Equal(0, ucc.Money_holding);
        Assert.Equal(0, ucc.Config_var_bgm_is_on);
        Assert.Equal(100, ucc.Unlock_cost);
        Assert.False(ucc.needs_upgrade_from_v1);
    }

    [Fact]
    public void saved_values_are_loaded_and_the_daily_best_kept_on_the_same_day()
    {
        Game.fresh();
        PlayerPrefs.SetInt(UCC.PK_S_Money_Holding, 70);
        PlayerPrefs.SetInt(UCC.PK_S_Player_Level, 3);
        PlayerPrefs.SetFloat(UCC.PK_S_Avg_Score, 12.5f);
        PlayerPrefs.SetInt(UCC.PK_C_SOUND, 1);
        PlayerPrefs.SetInt(UCC.PK_S_Today_Best, 30);
        UCC.Center().Center_INIT();

        Assert.Equal(70, UCC.Center().Money_holding);
        Assert.Equal(12.5f, UCC.Center().Avg_score);
        Assert.Equal(1, UCC.Center().Config_var_sound_is_on);
        Assert.Equal(30, UCC.Center().Today_best);
        // The unlock cost grows by 20 per player level: 100 at level 0, 120 at level 1, and 100 +
        // 3 × 20 = 160 at level 3.
        Assert.Equal(160, UCC.Center().Unlock_cost);
    }

    [Fact]
    public void a_new_day_resets_the_daily_best()
    {
        Game.fresh();
        PlayerPrefs.SetInt(UCC.PK_S_Today_Best, 30);
        PlayerPrefs.SetString(UCC.PK_S_Today_Date, DateTime.Now.AddDays(-1).ToString("yyyy-M-d"));
        UCC.Center().Center_INIT();

        // Yesterday's date clears the daily best both in memory and in PlayerPrefs, and today's
        // date is stored.
        Assert.Equal(0, UCC.Center().Today_best);
        Assert.Equal(0, PlayerPrefs.GetInt(UCC.PK_S_Today_Best));
        Assert.Equal(DateTime.Now.ToString("yyyy-M-d"), PlayerPrefs.GetString(UCC.PK_S_Today_Date));
    }

    [Fact]
    public void a_v1_marker_asks_for_the_upgrade_once()
    {
        Game.fresh();
        PlayerPrefs.SetString(UCC.PK_APP_VERSION, "1.0");
        UCC.Center().Center_INIT();
        Assert.True(UCC.Center().needs_upgrade_from_v1);

        // A second Center_INIT no longer reports the upgrade, so it is asked for once.
        UCC.Center().Center_INIT();
        Assert.False(UCC.Center().needs_upgrade_from_v1);
    }

    static bool settle(int score, int gems, out bool level_up, out int road, out int exp_num, out int exp_total)
    {
        level_up = false;
        road = -1;
        exp_num = 0;
        exp_total = 0;
        return UCC.Center().cal_round(score, gems, ref level_up, ref road, ref exp_num, ref exp_total);
    }

    [Fact]
    public void a_round_without_score_changes_nothing()
    {
        Game.fresh();
        bool level_up;
        int road, exp_num, exp_total;

        // A score of 0 returns false and drops the gems as well: neither a round nor money is
        // counted.
        Assert.False(settle(0, 5, out level_up, out road, out exp_num, out exp_total));
        Assert.Equal(0, UCC.Center().Round_count);
        Assert.Equal(0, UCC.Center().Money_holding);
    }

    [Fact]
    public void rounds_keep_score_stats_experience_and_money()
    {
        Game.fresh();
        bool level_up;
        int road, exp_num, exp_total;

        // 8 points lie in the span of calculated level 2, player level 0: 8 of 20.
        Assert.True(settle(8, 3, out level_up, out road, out exp_num, out exp_total));
        Assert.False(level_up);
        Assert.Equal(-1, road);
        Assert.Equal(8, exp_num);
        Assert.Equal(20, exp_total);
        // 8 of 20 is a ratio of 0.4.
        Assert.Equal(0.4f, UCC.Center().Exp_ratio, 4);
        Assert.Equal(0, UCC.Center().Player_level);

        // The second round, 4 points and no gems, lowers neither best: totals of 8 + 4 = 12 over 2
        // rounds give an average of 6, and money still holds the 3 gems of the first round.
        Assert.True(settle(4, 0, out level_up, out road, out exp_num, out exp_total));
        Assert.Equal(8, UCC.Center().Max_score);
        Assert.Equal(4, UCC.Center().Cur_score);
        Assert.Equal(12, UCC.Center().Accu_score);
        Assert.Equal(2, UCC.Center().Round_count);
        Assert.Equal(6f, UCC.Center().Avg_score);
        Assert.Equal(3, UCC.Center().Money_holding);
        Assert.Equal(3, UCC.Center().Money_accu);
        Assert.Equal(8, UCC.Center().Today_best);
    }

    [Fact]
    public void a_level_up_opens_the_calculated_level_as_road_and_raises_the_cost()
    {
        Game.fresh();
        bool level_up;
        int road, exp_num, exp_total;

        // 25 passes the threshold 20: calculated level 3, player level 1, 5 of the next 30.
        settle(25, 0, out level_up, out road, out exp_num, out exp_total);
        Assert.True(level_up);
        Assert.Equal(3, road);
        Assert.Equal(1, UCC.Center().Player_level);
        Assert.Equal(5, exp_num);
        Assert.Equal(30, exp_total);
        // Level 1 costs 100 + 20 = 120.
        Assert.Equal(120, UCC.Center().Unlock_cost);

        // Past the last threshold the level stops at 29, stored as 27, with no progress.
        settle(100000, 0, out level_up, out road, out exp_num, out exp_total);
        Assert.Equal(29, road);
        Assert.Equal(27, UCC.Center().Player_level);
        Assert.Equal(0f, UCC.Center().Exp_ratio);
    }

    [Fact]
    public void the_daily_best_of_an_old_day_gives_way_to_the_next_round()
    {
        Game.fresh();
        // A daily best dated two days back gives way to the next round's score even though that
        // score, 5, is lower than 50.
        UCC.Center().Today_best = 50;
        UCC.Center().Today_date = DateTime.Now.AddDays(-2);
        bool level_up;
        int road, exp_num, exp_total;

        settle(5, 0, out level_up, out road, out exp_num, out exp_total);
        Assert.Equal(5, UCC.Center().Today_best);
    }
}
