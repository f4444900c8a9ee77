/*
 * Drives the player ball during a run. A left click or tap asks the game manager to switch lanes,
 * and trigger contacts are routed by tag. A barrier ends the run: camera and distance are saved
 * into CommonVars, score and gems go to AppCenterModel.remember_round, and after 1.8 s the portal
 * reloads or the single revival starts. Gems update the counter and spawn a particle burst. Score
 * doors and friend portraits flash a tip that hides itself after 1.5 s.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BallController : MonoBehaviour
{
    public ParticleSystem dead_explosion;
    public ParticleSystem ps_money;

    ParticleSystem newDeadExplo;
    ParticleSystem newMoneyExplo;

	public CameraTracking sound_m;
	public mmm game_manager;
    public Text num_tip;

    /// <summary>
    /// Gems picked up in this scene instance, starting at 0; passed as the round's gems on death.
    /// </summary>
    int gem_count;

    public Text door_tip_text;

    void Start()
    {
        newMoneyExplo = null;
        newDeadExplo = null;

        // Init Door Tip Text Label
        float sw = Screen.width;
        float sh = Screen.height;

        door_tip_text.rectTransform.sizeDelta = new Vector2(sw, sh);
        // Parks the tip far off screen until startTextAni moves it into view.
        door_tip_text.rectTransform.anchoredPosition = new Vector3(0, 10000, 0);

        string strTimeTip = "Average";
        door_tip_text.text = strTimeTip;

        CommonVars.player_pos_flag = 1; // 中间
    }

    void Update()
    {
        update_mouse_event();
    }

    private void update_mouse_event()
    {
        if ( Input.GetMouseButtonDown(0) )
        {
			game_manager.swap_player_position();
        }

        // Right and middle buttons are read but do nothing.
        if (Input.GetMouseButtonDown(1))
        {
        }

        if (Input.GetMouseButtonDown(2))
        {
        }
    }

    void OnTriggerEnter(Collider other)
    {
        string check_tag = other.tag;
        if (check_tag.CompareTo("Barrier") == 0)
        {
            collide_barrier(other);
        }
        else if (check_tag.CompareTo("Gem") == 0)
        {
            collide_gem(other);
        }
        else if (check_tag.CompareTo("SDoor") == 0)
        {
            collide_sdoor(other);
        }
        else if( check_tag.CompareTo("friend_portrait") == 0 )
        {
            collide_friend_portrait(other);
            return;
        }
        else if( check_tag.CompareTo("barrier_index") == 0 )
        {
            collide_barrier_index(other);
        }
    }

    private void collide_barrier_index(Collider other)
    {
        // The index component sits on the trigger's parent, so barrier trigger colliders must be
        // children of the BarrierPtObj object.
        BarrierPtObj bpo = other.gameObject.transform.parent.gameObject.GetComponent<BarrierPtObj>();
        int barrier_index = bpo.barrier_index;
        CommonVars.current_barrier_pass_index = barrier_index;
    }
    
    void collide_friend_portrait(Collider other)
    {
    	FriendPortraitInfo info = other.gameObject.GetComponent<FriendPortraitInfo>();
    	
    	string tip_str = null;
    	if( info.isMultiple == true )
    	{
    		string name_list = string.Empty;
    		int num = info.name_list.Count;
    		// Names are joined with commas, so ["A","B"] shows "Surpass A,B"; with an empty list
    		// tip_str stays null.
    		for( int i = 0; i < num; i ++ )
    		{
    			string name = info.name_list[i];
    			if( i == 0 )
    			{
    				name_list += name;
    			}
    			else
    			{
    				name_list = name_list + "," + name;
    			}
    			
    			tip_str = "Surpass " + name_list;
    		}
    	}
    	else
    	{
    		tip_str = "Surpass " + info.friend_name;
    	}
    	
        door_tip_text.text = tip_str;
        
        startTextAni ();
        return;
    }

    void collide_barrier(Collider other)
    {
        GameObject cam_obj = game_manager.camObj;
        CommonVars.cam_shake_amplitude = 0.05f;
        CommonVars.cam_pos_when_dead = cam_obj.transform.position;
        CommonVars.cam_T_when_dead = game_manager.current_camera_T;

        // Marks death for other scripts; CameraTracking pauses the music on it.
        CommonVars.isDead = true;
        // 通知播放音效
        sound_m.play_sound(0);

        // 死亡
        this.gameObject.SetActive(false);

        // Score is the barrier index plus one, so dying at barrier 7 records 8.
        BarrierPtObj bpo = other.gameObject.transform.parent.gameObject.GetComponent<BarrierPtObj>();
        int barrier_index = bpo.barrier_index;

        // 记录死亡时障碍 + 在缓存中记录上一次的数据
        AppCenterModel.remember_round(barrier_index + 1, gem_count);

        CommonVars.distance_when_dead = game_manager.current_distance;
        CommonVars.barrier_index_when_dead = barrier_index;

        // 判断是否进入Reborn
        int previous_best = UCC.Center().Today_best;
        // The revival window runs from 70% of today's best up to the best, compared against the
        // raw barrier index. With a best of 40 the floor is 28, so deaths at indices 28 to 40
        // qualify.
        int range_check = (int)Mathf.Floor(previous_best * 0.7f);

        if (CommonVars.reborn_chance_used)
        {
            // The 1.8 s delay lets the explosion and death sound play before leaving.
            Invoke("exit_game_scene", 1.8f);
        }
        else
        {
            // A daily best under 10 never offers a revival.
            if (previous_best < 10)
            {
                // 直接退出游戏
                Invoke("exit_game_scene", 1.8f);
            }
            else
            {
                if (barrier_index <= previous_best && barrier_index >= range_check)
                {
                    // The flag is set now, so only one revival is granted per run.
                    CommonVars.reborn_chance_used = true;
                    // 允许重生 + 记录数据
                    Invoke("reborn_session_start", 1.8f);
                }
                else
                {
                    Invoke("exit_game_scene", 1.8f);
                }
            }
        }

        if (dead_explosion)
        {
            ParticleSystem ps = GameObject.Instantiate(dead_explosion);
            ps.gameObject.SetActive(true);
            newDeadExplo = ps;
            Vector3 ballPos = this.transform.position;
            // The burst is lifted 0.2 along the ball's normal and oriented from its normal,
            // tangent and binormal frame.
            ballPos = ballPos + game_manager.current_player_N * 0.2f;
            ps.gameObject.transform.position = ballPos;

            Quaternion quatPS = RunMathUtil.rotation_from_NTB(
                game_manager.current_player_N, game_manager.current_player_T, game_manager.current_player_B);
            ps.gameObject.transform.rotation = quatPS;
        }
    }

    void collide_gem(Collider other)
    {
        // 通知获得钱
        sound_m.play_sound(2);

        gem_count += 1;

        num_tip.text = "" + gem_count;

        GameObject gem = other.gameObject;
        gem.SetActive(false);

        if (ps_money)
        {
            // Only one money burst is kept alive; the previous one is destroyed before the next
            // spawns.
            if (newMoneyExplo)
            {
                Destroy(newMoneyExplo.gameObject);
                Destroy(newMoneyExplo);
                newMoneyExplo = null;
            }

            ParticleSystem ps_money_copy = GameObject.Instantiate(ps_money);
            ps_money_copy.gameObject.SetActive(true);
            newMoneyExplo = ps_money_copy;

            Vector3 ballPos = this.transform.position;
            ballPos = ballPos + game_manager.current_player_N * 0.2f;
            newMoneyExplo.gameObject.transform.position = ballPos;

            Quaternion quatPS = RunMathUtil.rotation_from_NTB(
                game_manager.current_player_N, game_manager.current_player_T, game_manager.current_player_B);
            newMoneyExplo.gameObject.transform.rotation = quatPS;
        }
    }

    void collide_sdoor(Collider other)
    {
        SDoorPt sdt = other.gameObject.GetComponent<SDoorPt>();
        // Doors with no type are ignored: no sound, no tip, and they stay active.
        if (sdt.doorType == SDoorType.NOT_SET)
        {
            return;
        }

        // 通知门音效
        sound_m.play_sound(1);

        if (sdt.doorType == SDoorType.TODAY_BEST)
        {
            door_tip_text.text = "Today's Best!";
        }
        else if (sdt.doorType == SDoorType.TOTAL_AVERAGE)
        {
            door_tip_text.text = "Above Average!";
        }
        else if (sdt.doorType == SDoorType.TOTAL_BEST)
        {
            door_tip_text.text = "New Highscore!";
        }

        // Hiding the door stops it triggering again.
        other.gameObject.SetActive(false);

        startTextAni();
    }

    void startTextAni()
    {
        // The tip sits at 20% of the screen height from its anchor.
        float yStart = Screen.height * 0.2f;
        door_tip_text.rectTransform.anchoredPosition = new Vector3(0, yStart, 0);

        door_tip_text.gameObject.SetActive(true);

        this.Invoke("hideText", 1.5f);
    }

    void hideText()
    {
        door_tip_text.gameObject.SetActive(false);
    }

    void exit_game_scene()
    {
        if (newDeadExplo)
        {
            Destroy(newDeadExplo);
        }

        // The remembered round is settled on the next App_Enter_Portal call.
        SceneManager.LoadScene("portal");
    }

    void reborn_session_start()
    {
        if (newDeadExplo)
        {
            Destroy(newDeadExplo);
            newDeadExplo = null;
        }

        // 弹出确认框
        int start_barrier_index = CommonVars.barrier_index_when_dead + 1;

        // The game pauses first, then the native side gets the barrier after the fatal one: a
        // death at index 7 resumes from 8.
        game_manager.pause_game();

        Native_Manager.N_reborn_session_start(start_barrier_index);
    }
}
