/*
 * Runs each time the portal is entered. On the first entry only, it applies the first theme colour
 * to the shared materials and loads saved stats through UCC. It then builds the native UI and
 * either settles the round stored by remember_round or replays the end animation with current
 * values. Round data sits in static fields written on death and consumed once here, so each round
 * is settled at most once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class AppCenterModel
{
    static bool appHasInited = false;
    
    public static void App_Enter_Portal(Material m_road, Material m_ball,
		Material m_model_light, GameObject sphereObj, Material model_light, ReqSender req_sender)
    {
        reqS = req_sender;
        
        // appHasInited is static and outlives scene loads, so the colours and UCC init run once
        // per process.
        if (!appHasInited)
        {
            // 应用全局颜色
            CommonVars.theme_clr_r = GCS.theme_colors[0, 0] / 255f;
            CommonVars.theme_clr_g = GCS.theme_colors[0, 1] / 255f;
            CommonVars.theme_clr_b = GCS.theme_colors[0, 2] / 255f;
            Color theme_color = new Color(GCS.theme_colors[0, 0] / 255f,
                GCS.theme_colors[0, 1] / 255f, GCS.theme_colors[0, 2] / 255f);
            m_ball.color = theme_color;
            m_road.color = theme_color;
            m_model_light.color = theme_color;
            // 应用 UCC 级初始化
            UCC.Center().Center_INIT();
            appHasInited = true;
        }

        Native_Manager.N_register_important_params();
        Native_Manager.N_refresh_params();

        Native_Manager.N_portal_ui_create();

        // The flag is cleared before settling, so the round is not settled again even if cal_round
        // rejects it.
        if (previous_round_needs_cal)
        {
            previous_round_needs_cal = false;

            cal_previous_round(
                previous_round_score
                );

            previous_round_score = 0;
        }
        else
        {
            // 否则刷新参数
            float exp_ratio = UCC.Center().Exp_ratio;
            int ExpTotal = 0;
            int newExpNum = 0;
            int money = UCC.Center().Money_holding;
            // With no round to settle, the animation starts and ends at the current ratio and
            // money, and the last argument is 0.
            Native_Manager.N_round_end_ani(
                exp_ratio, exp_ratio, newExpNum, ExpTotal, money, money, 0);
        }

        Road_Metadata.m_road = m_road;
        Ball_Metadata.original_sphere_model = sphereObj;
        Ball_Metadata.original_model_light_model = model_light;

        Road_Metadata.INIT();
        Ball_Metadata.INIT();

        Native_Manager.N_update_statistics();
        Native_Manager.N_ball_update_selected();
        Native_Manager.N_road_update_selected();
        Native_Manager.N_config_sound_changed();
    }

    static void cal_previous_round(int preScore)
    {
        bool levelUpFlag = false;
        int unlock_road_index = -1;

        // Values before settling are captured so the animation can run from old to new.
        float original_ratio = UCC.Center().Exp_ratio;
        int previousMoney = UCC.Center().Money_holding;
        int newExpNum = 0;
        int ExpTotal = 0;

        int max_score = UCC.Center().Max_score;

        // Sends the larger of the saved best and this round's score, read before cal_round updates
        // Max_score. Best 40 and a round of 55 sends 55.
        int highest_score = max_score > preScore ? max_score : preScore;
        reqS.sendRequest(highest_score);

        bool success = UCC.Center().cal_round(
            preScore, previous_round_gem, ref levelUpFlag, ref unlock_road_index, ref newExpNum, ref ExpTotal);

        if (!success)
            return;

        // 如果发生升级, 则进度条初值由0开始
        if (levelUpFlag)
            original_ratio = 0f;

        // After a level-up the bar animates from 0 to the new level's ratio.
        float exp_ratio = UCC.Center().Exp_ratio;
        int money = UCC.Center().Money_holding; // 当前金钱数

        Native_Manager.N_round_end_ani(
            original_ratio, exp_ratio, newExpNum, ExpTotal, previousMoney, money, 1);

        if (levelUpFlag)
        {
            // unlock_road_index is only meaningful when levelUpFlag is set, because cal_round
            // writes it only on a level-up.
            Native_Manager.N_road_unlocked(unlock_road_index);
            Road_Metadata.update_road_config(unlock_road_index);
        }
    }

    public static int previous_round_score;
    static int previous_round_gem;
    
    static ReqSender reqS;
    
    static bool previous_round_needs_cal = false;
    
    /// <summary>
    /// Called when the ball dies; the values wait here until the next App_Enter_Portal.
    /// </summary>
    public static void remember_round(int score, int gem)
    {
		previous_round_gem = gem;
		previous_round_score = score;
		previous_round_needs_cal = true;
	}
}
