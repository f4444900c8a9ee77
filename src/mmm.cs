/*
 * The main scene's game manager. The road runs straight along +z (N up, T forward, B to the
 * right): each frame the distance grows, the ball stands on its lane at that distance, and the
 * camera follows behind and above. BallController asks it to change lanes and to pause.
 */
using UnityEngine;

public class mmm : MonoBehaviour
{
    public GameObject camObj;
    public GameObject ball;

    public Vector3 current_camera_T;
    public float current_distance;

    public Vector3 current_player_N = new Vector3(0, 1, 0);
    public Vector3 current_player_T = new Vector3(0, 0, 1);
    public Vector3 current_player_B = new Vector3(1, 0, 0);

    const float run_speed = 8f;
    const float cam_back = 3f;
    const float cam_up = 1.5f;

    void Start()
    {
        // A new run: the flags of the last one would otherwise leave it dead or paused.
        CommonVars.isDead = false;
        CommonVars.game_is_paused = false;
        CommonVars.reborn_chance_used = false;
        current_distance = 0;
    }

    void Update()
    {
        if (CommonVars.isDead || CommonVars.game_is_paused)
        {
            return;
        }
        current_distance += run_speed * Time.deltaTime;

        Vector3 road_pos = current_player_T * current_distance;
        ball.transform.position = road_pos
            + current_player_B * ((CommonVars.player_pos_flag - 1) * CommonVars.player_h_offset_step);

        camObj.transform.position = ball.transform.position - current_player_T * cam_back + current_player_N * cam_up;
        current_camera_T = current_player_T;
    }

    // 0 left, 1 middle, 2 right: the left and the middle go right, the right goes left.
    public void swap_player_position()
    {
        if (CommonVars.player_pos_flag == 2)
        {
            CommonVars.player_pos_flag = 0;
        }
        else
        {
            CommonVars.player_pos_flag = 2;
        }
    }

    public void pause_game()
    {
        CommonVars.game_is_paused = true;
    }
}
