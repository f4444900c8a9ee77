/*
 * Global mutable state shared across scripts and scenes: the death snapshot, the current lane,
 * theme colour, the pause flag and the revival flag.
 */
using UnityEngine;

public static class CommonVars
{    
    public const float player_horizontal_offset_step_default = 0.2f;
    public static float player_h_offset_step = 0.7f;

    public static Vector3 cam_pos_when_dead;
    public static Vector3 cam_T_when_dead;

    public static float distance_when_dead;
    public static int barrier_index_when_dead;

    public static float cam_shake_amplitude;

    public static int current_barrier_pass_index;

    public static Vector3 player_z_axis;

    public static Vector3 player_center_pos;

    /// <summary>
    /// BallController sets 1 for the middle lane at the start of a run.
    /// </summary>
    public static int player_pos_flag;

    /// <summary>
    /// BallController sets this when the ball hits a barrier, and CameraTracking pauses the music
    /// while it is true.
    /// </summary>
    public static bool isDead;

    public static int theme_color_time;
    public static int theme_color_cursor;

    public static float theme_clr_r;
    public static float theme_clr_g;
    public static float theme_clr_b;

    public static bool game_is_paused = false;

    public static string user_facebook_id;

    /// <summary>
    /// BallController sets this when it grants a revival, and any later death exits instead of
    /// offering another.
    /// </summary>
    public static bool reborn_chance_used = false;
}
