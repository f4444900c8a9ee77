/*
 * Asks the app's native Android UI to do what each N_ call says: the activity's method of the same
 * name without "N_" is called with the call's arguments, or with the game state it names, read at
 * the call.
 */
using UnityEngine;

/// <summary>
/// Forwards game events to the native Android activity: every N_ method calls call_activity with a
/// Java method name. It passes either its own arguments or values read at that moment from
/// UCC.Center(), CommonVars, Ball_Metadata or Road_Metadata. Calls that carry no values send an
/// empty argument list.
/// </summary>
public static class Native_Manager
{
    static void call_activity(string method, params object[] args)
    {
        // Nothing is cached: every call looks up UnityPlayer's currentActivity anew.
        AndroidJavaClass unity_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unity_player.GetStatic<AndroidJavaObject>("currentActivity");
        // args is passed on as the params array itself, so each of its elements becomes one
        // argument of the Java method and not one array argument.
        activity.Call(method, args);
    }

    public static void N_app_launch()
    {
        call_activity("app_launch");
    }

    public static void N_portal_ui_create()
    {
        call_activity("portal_ui_create");
    }

    public static void N_portal_ui_destroy()
    {
        call_activity("portal_ui_destroy");
    }

    public static void N_register_important_params()
    {
        // The theme colour goes as three separate values, read from CommonVars at this call.
        call_activity("register_important_params",
            CommonVars.theme_clr_r, CommonVars.theme_clr_g, CommonVars.theme_clr_b);
    }

    public static void N_refresh_params()
    {
        call_activity("refresh_params", UCC.Center().Unlock_cost);
    }

    public static void N_update_statistics()
    {
        UCC ucc = UCC.Center();
        // Six statistics from the one UCC instance, sent in this order.
        call_activity("update_statistics", ucc.Money_holding, ucc.Player_level, ucc.Max_score,
            ucc.Avg_score, ucc.Round_count, ucc.Today_best);
    }

    public static void N_config_sound_changed()
    {
        call_activity("config_sound_changed",
            UCC.Center().Config_var_bgm_is_on, UCC.Center().Config_var_sound_is_on);
    }

    public static void N_ball_list_refresh()
    {
        // The ball statuses go as one string, which CommonUtil.intarraytostring builds from the
        // array with ','.
        call_activity("ball_list_refresh", CommonUtil.intarraytostring(Ball_Metadata.ball_status_array(), ','));
    }

    public static void N_road_list_refresh()
    {
        call_activity("road_list_refresh", CommonUtil.intarraytostring(Road_Metadata.road_config_list, ','));
    }

    public static void N_ball_update_selected()
    {
        // Sends the selected index itself, not its status.
        call_activity("ball_update_selected", Ball_Metadata.current_ball_index);
    }

    public static void N_road_update_selected()
    {
        call_activity("road_update_selected", Road_Metadata.road_current_index);
    }

    public static void N_round_end_ani(float original_ratio, float exp_ratio, int new_exp_num,
        int exp_total, int previous_money, int money, int is_round_end)
    {
        // The seven arguments pass through unchanged and in the order received.
        call_activity("round_end_ani", original_ratio, exp_ratio, new_exp_num, exp_total,
            previous_money, money, is_round_end);
    }

    public static void N_ball_unlocked(int index)
    {
        call_activity("ball_unlocked", index);
    }

    public static void N_road_unlocked(int index)
    {
        call_activity("road_unlocked", index);
    }

    public static void N_money_add_ani(int previous_money, int money, int flag)
    {
        call_activity("money_add_ani", previous_money, money, flag);
    }

    public static void N_portal_change_view_mode(int mode)
    {
        call_activity("portal_change_view_mode", mode);
    }

    public static void N_maxscore_updated(int max_score, int updated)
    {
        call_activity("maxscore_updated", max_score, updated);
    }

    public static void N_reborn_session_start(int start_barrier_index)
    {
        call_activity("reborn_session_start", start_barrier_index);
    }
}
