/*
 * Drives the portal scene: it shows the selected ball model, moves the camera and ball between
 * five view positions, and answers string callbacks from the native layer by updating ball, road,
 * money, sound and view settings, then notifying that layer back. Start builds a scaled container
 * under player_ball_container and instantiates the current ball into it. change_ball_pattern
 * replaces that instance once Ball_Metadata accepts a new index. A view change stores start and
 * target values, and Update interpolates between them over cam_ani_max frames with a
 * quarter-circle ease-out.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PortalManager : MonoBehaviour
{

    /// <summary>
    /// Targets for view modes 0 to 4: the ball position, the camera position and the camera pitch.
    /// The cam_r values are degrees, applied as the x Euler angle.
    /// </summary>
    private Vector3 ball_pos0 = new Vector3(0f, 0.2f, 1.8f);
    private Vector3 ball_pos1 = new Vector3(0f, 0.1f, 1.8f);
    private Vector3 ball_pos2 = new Vector3(0f, 0f, 1.8f);
    private Vector3 ball_pos3 = new Vector3(0f, 0f, 1.8f);
    private Vector3 ball_pos4 = new Vector3(0f, 0f, 1.8f);
    private Vector3 cam_pos0 = new Vector3(-0.1f, 0.38f, 0f);
    private Vector3 cam_pos1 = new Vector3(-0.05f, 0.34f, 0f);
    private Vector3 cam_pos2 = new Vector3(0f, 0.3f, 0f);
    private Vector3 cam_pos3 = new Vector3(0.05f, 0.3f, 0f);
    private Vector3 cam_pos4 = new Vector3(0.1f, 0.3f, 0f);
    private float cam_r0=8.11F;
    private float cam_r1 = 4.914f;
    private float cam_r2= 2.862F;
    private float cam_r3 = 2.862f;
    private float cam_r4 = 2.862f;

    /// <summary>
    /// old is the start of a transition, cur the value last applied, and new the target. The mode
    /// methods copy cur into old, so an interrupted transition restarts from where it stopped.
    /// </summary>
    private Vector3 ball_old_pos;
    private Vector3 ball_cur_pos;
    private Vector3 ball_new_pos;

    private Vector3 cam_old_pos;
    private Vector3 cam_cur_pos;
    private Vector3 cam_new_pos;

    private float cam_old_r;
    private float cam_cur_r;
    private float cam_new_r;

    /// <summary>
    /// Starts at 2 to match the mode-2 values assigned in Start.
    /// </summary>
    private int cur_view_mode = 2;

    public Material m_original_light;
    public GameObject sphere_ball_obj;
    public GameObject main_ball;
    public GameObject camObj;
    public GameObject player_ball_container;
    public Camera main_camera;
    private GameObject player_ball_main;

    private PortalSoundManager sound_m;
    private GameObject ball_transform_container_pt;
    private GameObject ball_transform_container;

    public GameObject download_attacher;

    public Material m_road;
    public Material m_ball;
    public Material m_model_light;

    /// <summary>
    /// -1 means idle; otherwise it counts the frames of a running transition.
    /// </summary>
    private int cam_ani_time = -1;
    private const int cam_ani_max = 40;

    /// <summary>
    /// Runs once per app launch and creates the cache folders before the native launch notice is
    /// sent.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void OnRuntimeMethodLoad()
    {
        CacheCenter.cache_hierarchy_init();
        Native_Manager.N_app_launch();
    }


    void OnDestroy()
    {
        Native_Manager.N_portal_ui_destroy();
    }



    // Use this for initialization
    void Start()
    {
        SystemLanguage lang_client=Application.systemLanguage;
        Debug.Log("Unity Language " + lang_client.ToString());
        Application.targetFrameRate = 60;
        // download_attacher must carry a ReqSender component.
        ReqSender reqSender = download_attacher.GetComponent<ReqSender>();
        AppCenterModel.App_Enter_Portal(m_road, m_ball, m_model_light,
            sphere_ball_obj, m_original_light, reqSender);

        // The template gets a scale of 0.07 and a copy of it is placed under
        // player_ball_container, so the ball placed inside is shown at that scale.
        // Ball_Metadata.current_ball_model_obj must be non-null here.
        ball_transform_container_pt = new GameObject();
        ball_transform_container_pt.name = "ball_con";
        ball_transform_container_pt.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
        ball_transform_container = GameObject.Instantiate(ball_transform_container_pt, player_ball_container.transform, false);
        player_ball_main = GameObject.Instantiate(Ball_Metadata.current_ball_model_obj, ball_transform_container.transform, false);
        sound_m = main_camera.gameObject.GetComponent<PortalSoundManager>();

        cam_cur_pos = cam_pos2;
        cam_cur_r = cam_r2;
        ball_cur_pos = ball_pos2;


    }



    // Update is called once per frame
    void Update()
    {
        update_cam_animation();
    }

    //android callback
    public void local_post_fbid(String param)
    {
        // An empty id is stored as null, which is the value ReqSender checks before sending.
        if (string.IsNullOrEmpty(param))
        {
            CommonVars.user_facebook_id = null;
        }
        else
        {
            CommonVars.user_facebook_id = param;
        }
    }

    //android callback
    public void add_germ_after_watch_video(String param)
    {
        // Adds a fixed 30 whatever param holds, and reads the balance before and after so the
        // native side can animate between the two.
        int previous_money = UCC.Center().Money_holding;
        UCC.Center().addMoney(30);
        int after = UCC.Center().Money_holding;
        Native_Manager.N_money_add_ani(previous_money, after, 1);
    }


    //android callback {0:music 1:sound}
    public void config_wap_sound(String param)
    {
        // 0 toggles music and 1 toggles sound; int.Parse throws on non-numeric input, and any
        // other number only sends the change notice.
        int flag = int.Parse(param);

        if (flag == 0)
        {
            UCC.Center().swap_bgm();
        }
        else if (flag == 1)
        {
            UCC.Center().swap_sound();
        }
        Native_Manager.N_config_sound_changed();
    }

    //android callback
    public void unlock_ball_random(String param)
    {
        // A successful unlock also selects the new ball by passing its row as a string to
        // change_ball_pattern.
        int index = Ball_Metadata.unlock_ball_random();
        if (index < 0)
        {
            return;
        }
        change_ball_pattern(Convert.ToString(index));
    }


    private void start_play()
    {
        SceneManager.LoadScene("main");
    }


    //android callback
    public void portal_change_mode(String param)
    {
        // Choosing the current mode again plays sound 1 and, in mode 2, loads the main scene. A
        // different mode plays sound 0 and starts a transition. Values outside 0 to 4 are still
        // stored and reported but animate nothing.
        int flag = int.Parse(param);

        if (flag == cur_view_mode)
        {
            sound_m.play_sound(1);
            if (flag == 2)
            {
                start_play();
            }
            return;
        }
        sound_m.play_sound(0);

        cur_view_mode = flag;
        if (flag == 0)
        {
            mode_0();
        }
        else if (flag == 1)
        {
            mode_1();
        }
        else if (flag == 2)
        {
            mode_2();
        }
        else if (flag == 3)
        {
            mode_3();
        }
        else if (flag == 4)
        {
            mode_4();
        }
        //refresh Native-view mode
        Native_Manager.N_portal_change_view_mode(cur_view_mode);
    }


    //android callback
    public void change_road_pattern(String param)
    {
        int index = int.Parse(param);
        // Nothing happens when the road is out of range or locked.
        bool apply = Road_Metadata.change_road_index(index);
        if (!apply)
        {
            return;
        }

        sound_m.play_sound(1);
        Native_Manager.N_road_update_selected();
    }



    //android callback 
    public void change_ball_pattern(String param)
    {
        int index = int.Parse(param);
        bool apply = Ball_Metadata.change_ball_index(index);
        if (!apply)
        {
            return;
        }

        sound_m.play_sound(1);

        // Unity's overloaded bool test also treats a destroyed object as absent.
        if (player_ball_main)
        {
            Destroy(player_ball_main);
        }
        player_ball_main = GameObject.Instantiate(Ball_Metadata.current_ball_model_obj, ball_transform_container.transform, false);
        Native_Manager.N_ball_update_selected();
    }


    public void global_test_foo(String param)
    {
        // Overwrites Today_date with any string DateTime.Parse accepts; an unparseable string
        // throws.
        DateTime dt = DateTime.Parse(param);
        UCC.Center().Today_date = dt;
    }



    ////////////////////// animation ctr //////////////////////
    public void mode_0()
    {
        // Mode 0 hides main_ball, and modes 1 to 4 show it. Each mode sets cam_ani_time to 0, so a
        // later call restarts the count.
        ball_old_pos = ball_cur_pos;
        ball_new_pos = ball_pos0;

        cam_old_pos = cam_cur_pos;
        cam_new_pos = cam_pos0;

        cam_old_r = cam_cur_r;
        cam_new_r = cam_r0;

        cam_ani_time = 0;
        main_ball.SetActive(false);
    }


    public void mode_1()
    {
        ball_old_pos = ball_cur_pos;
        ball_new_pos = ball_pos1;

        cam_old_pos = cam_cur_pos;
        cam_new_pos = cam_pos1;

        cam_old_r = cam_cur_r;
        cam_new_r = cam_r1;

        cam_ani_time = 0;
        main_ball.SetActive(true);
    }


    public void mode_2()
    {
        ball_old_pos = ball_cur_pos;
        ball_new_pos = ball_pos2;

        cam_old_pos = cam_cur_pos;
        cam_new_pos = cam_pos2;

        cam_old_r = cam_cur_r;
        cam_new_r = cam_r2;

        cam_ani_time = 0;
        main_ball.SetActive(true);
    }


    public void mode_3()
    {
        ball_old_pos = ball_cur_pos;
        ball_new_pos = ball_pos3;

        cam_old_pos = cam_cur_pos;
        cam_new_pos = cam_pos3;

        cam_old_r = cam_cur_r;
        cam_new_r = cam_r3;

        cam_ani_time = 0;
        main_ball.SetActive(true);
    }


    public void mode_4()
    {
        ball_old_pos = ball_cur_pos;
        ball_new_pos = ball_pos4;

        cam_old_pos = cam_cur_pos;
        cam_new_pos = cam_pos4;

        cam_old_r = cam_cur_r;
        cam_new_r = cam_r4;

        cam_ani_time = 0;
        main_ball.SetActive(true);
    }



    private void update_cam_animation()
    {
        // Frames 1 to 40 interpolate with r = cam_ani_time / 40. Frame 41 snaps every value to its
        // target and goes idle. At the 60 fps target a transition takes about two thirds of a
        // second.
        if (cam_ani_time < 0)
        {
            return;
        }
        cam_ani_time++;
        if (cam_ani_time > cam_ani_max)
        {
            cam_ani_time = -1;

            cam_cur_pos = cam_new_pos;
            camObj.transform.position = cam_new_pos;

            cam_cur_r = cam_new_r;
            camObj.transform.rotation = Quaternion.Euler(new Vector3(cam_cur_r, 0, 0));

            ball_cur_pos = ball_new_pos;
            main_ball.transform.position = ball_new_pos;
            return;
        }

        // Example: frame 10 gives r = 0.25, which the ease maps to sqrt(1 - 0.75²) ≈ 0.661, so a
        // pitch change from 2.862 to 8.11 reaches about 6.33.
        float r = (cam_ani_time * 100f / cam_ani_max) / 100f;

        cam_cur_pos = new Vector3(tween_circle_easeOut(0, 1f, cam_old_pos.x, cam_new_pos.x, r),
            tween_circle_easeOut(0, 1f, cam_old_pos.y, cam_new_pos.y, r),
            tween_circle_easeOut(0, 1f, cam_old_pos.z, cam_new_pos.z, r)
            );

        camObj.transform.position = cam_cur_pos;

        cam_cur_r = tween_circle_easeOut(0, 1f, cam_old_r, cam_new_r, r);
        camObj.transform.rotation = Quaternion.Euler(new Vector3(cam_cur_r, 0, 0));

        ball_cur_pos = new Vector3(tween_circle_easeOut(0, 1f, ball_old_pos.x, ball_new_pos.x, r),
            tween_circle_easeOut(0, 1f, ball_old_pos.y, ball_new_pos.y, r),
            tween_circle_easeOut(0, 1f, ball_old_pos.z, ball_new_pos.z, r)
            );

        main_ball.transform.position = ball_cur_pos;
    }


    /**
     * 1/4 circle
     * r:[0,R]
     * x:[0~1]  f(x) = sqrt(r*r-(r-x)(r-x))
     */
    float tween_circle_easeOut(float x, float R)
    {
        // Quarter circle of radius R centred at (R, 0). x is clamped to [0, R], f(0) = 0 and f(R)
        // = R; the curve rises steeply at first and flattens near R.
        if (x <= 0f)
        {
            return 0;
        }
        else if (x >= R)
        {
            return R;
        }
        float rest = R - x;
        return Mathf.Sqrt(R * R - rest * rest);
    }


    /**
     * 1/4 circle [x1,x2] -> [y1,y2]
     */
    float tween_circle_easeOut(float x1, float x2, float y1, float y2, float x)
    {
        // Maps x from [x1, x2] to a fraction, eases that fraction on a unit circle, and scales the
        // result into [y1, y2]. The callers here pass [0, 1], so the fraction is x itself.
        float xw = x2 - x1;
        float yh = y2 - y1;

        float tt = (x - x1) / xw;
        float r = tween_circle_easeOut(tt, 1f);

        return y1 + r * yh;
    }

}
