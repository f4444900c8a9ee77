/*
 * Loads the ball catalogue from a text resource into config_list, restores the selected ball and
 * each ball's unlock flag from stored values, and points current_ball_model_obj at the model to
 * show. INIT must run first: it parses the catalogue, then either migrates the older slot-based
 * keys or reads the id-based keys, and finishes by applying the selected ball's model and asking
 * the native side to refresh its list. Afterwards change_ball_index and unlock_ball_random edit
 * the same static state and write it back through UCC.Center(). Unlock flags are stored as one
 * comma-separated id,status string built by cal_unlock_status_str.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ball_Metadata
{
    /// <summary>
    /// Ids unlocked on a first run; the first one is also the fallback selection when the stored
    /// choice has no catalogue entry.
    /// </summary>
    private static int[] initial_unlock_arr = { 101, 102 };

    public static Material original_model_light_model;
    /// <summary>
    /// Must be assigned before INIT runs, because both model-change paths read the first shared
    /// material of its MeshRenderer.
    /// </summary>
    public static GameObject original_sphere_model;
    /// <summary>
    /// The object the portal scene instantiates for the player ball; it is null after a model
    /// change whose main_type is not 0 or 1 or whose name field is empty.
    /// </summary>
    public static GameObject current_ball_model_obj;

    public const String PK_BALL_PATTERN_ID = "PK_BALL_PATTERN_ID";
    public const String PK_BALL_UNLOCK_STATUS = "PK_BALL_UNLOCK_STATUS";

    /// <summary>
    /// One entry per catalogue line, in file order; an entry's mdc_index equals its position in
    /// this list.
    /// </summary>
    public static List<BallMDC> config_list;

    public static int current_ball_id;
    public static BallMDC current_ball_md;
    /// <summary>
    /// Row position of current_ball_md in config_list, not its id.
    /// </summary>
    public static int current_ball_index;
    /// <summary>
    /// Set from config_list.Count by cal_metadata; while it is 0, change_ball_index rejects every
    /// index and cal_random_unlock_index returns -1.
    /// </summary>
    public static int ball_pattern_count = 0;


    public static void INIT()
    {
        if(UCC.Center().needs_upgrade_from_v1){
            upgrade_from_v1(); //2.3.1 old user upgrade
            UCC.Center().needs_upgrade_from_v1 = false; // later entries read the v2 keys written here
        }else {
            read_config_v2();
        }
    }



    //2.3.1 old user upgrade
    private static void upgrade_from_v1()
    {
        //load mdc from config file
        TextAsset metadataFile = Resources.Load("config/BBB") as TextAsset;
        // Migrates the older keys: the selection was stored as a zero-based slot and the unlock
        // flags as a list by slot, and both are tied to catalogue rows through texture names of
        // the form ball_pattern_N.
        string configStr = metadataFile.text;
        cal_metadata(configStr);

        //find real current_ball_index
        int ball_select_index = UCC.Center().get_int("ball_pattern");
        int ball_pattern_id = 0;
        // Slot to texture name: a stored slot of 2 becomes ball_pattern_3, and the row with that
        // texture supplies the id.
        String ballPatternStr = "ball_pattern_" + (ball_select_index + 1);
        int arrayIndex = find_data_index_by_texture_name(ballPatternStr);
        if (arrayIndex < 0)
        {
            ball_pattern_id = initial_unlock_arr[0];
        }
        else
        {
            ball_pattern_id = config_list[arrayIndex].idint;
        }
        current_ball_id = ball_pattern_id;
        current_ball_md = find_ball_by_id(current_ball_id);
        // A migrated id with no catalogue row falls back to the first initial id.
        if (current_ball_md == null)
        {//can not find !
            current_ball_id = initial_unlock_arr[0];
            current_ball_md = find_ball_by_id(current_ball_id);
        }
        current_ball_index = current_ball_md.mdc_index; //calculate ball index
        UCC.Center().set_int(PK_BALL_PATTERN_ID, current_ball_id);

        Debug.Log("upgrade_from_v1 : " + current_ball_id);

        //find real unlock status
        String ball_config_str = UCC.Center().get_string("ball_config");
        int[] config_status_arr = CommonUtil.tointarray(ball_config_str, ',');
        int config_status_count = config_status_arr.Length;

        // With no older flags stored, only the initial ids are unlocked; otherwise flag i is
        // copied to the row whose texture is ball_pattern_{i+1}, and slots with no such row are
        // skipped.
        if (string.IsNullOrEmpty(ball_config_str))
        {//old user first upgrade
            for (int i = 0; i < initial_unlock_arr.Length; i++)
            {
                int initial_unlock_ball_id = initial_unlock_arr[i];
                BallMDC initial_md = find_ball_by_id(initial_unlock_ball_id);
                if (initial_md != null)
                {
                    initial_md.unlock_status = 1;
                }
            }
            //check if there is other unlocked balls
            String cfg_str_v2 = cal_unlock_status_str();
            UCC.Center().set_string(PK_BALL_UNLOCK_STATUS, cfg_str_v2);
        }
        else
        {
            for (int i = 0; i < config_status_count; i++)
            {
                String ball_pattern_i = "ball_pattern_" + (i + 1);
                int unlock_status_i = config_status_arr[i];
                int array_index = find_data_index_by_texture_name(ball_pattern_i);
                if (array_index >= 0)
                {
                    config_list[array_index].unlock_status = unlock_status_i;
                }
            }
        }
        // Stores the migrated flags under the id-based key, so the next INIT can take the
        // read_config_v2 path.
        String cfg_str = cal_unlock_status_str();
        UCC.Center().set_string(PK_BALL_UNLOCK_STATUS, cfg_str);

        Debug.Log("upgrade END : \n" + cfg_str);

        //change ball model
        change_model_by_mdc(current_ball_md);
        Native_Manager.N_ball_list_refresh();
    }

    //start ver2
    private static void read_config_v2()
    {
        //load mdc from config file
        TextAsset metadataFile = Resources.Load("config/BBB") as TextAsset;
        // Normal start-up path: parse the catalogue, restore the selected id, then restore the
        // unlock flags from the stored id,status string.
        String configStr = metadataFile.text;
        cal_metadata(configStr);
        //check ball pt user select id
        int ball_selected = UCC.Center().get_int(PK_BALL_PATTERN_ID);
        // Any stored id below 100, including 0, is replaced with the first initial id before the
        // lookup.
        if (ball_selected < 100)
        {//03.06 upgrade : first if -- ball000 clear!
            ball_selected = initial_unlock_arr[0];
        }
        current_ball_id = ball_selected;
        current_ball_md = find_ball_by_id(current_ball_id);
        // An id that has no catalogue row also falls back to the first initial id.
        if (current_ball_md == null)
        {//can not find or unlocked index->0
            current_ball_id = initial_unlock_arr[0];
            current_ball_md = find_ball_by_id(current_ball_id);
        }
        current_ball_index = current_ball_md.mdc_index; //calculate ball index

        //check the unlock status
        String unlock_status = UCC.Center().get_string(PK_BALL_UNLOCK_STATUS);
        // With no stored flags, the initial ids are unlocked and the result is stored; every other
        // ball keeps the 0 set by cal_metadata.
        if (string.IsNullOrEmpty(unlock_status))
        {//first time run this version
         //check 101 102 default unlocked
            for (int i = 0; i < initial_unlock_arr.Length; i++)
            {
                int initial_unlock_ball_id = initial_unlock_arr[i];
                BallMDC initial_md = find_ball_by_id(initial_unlock_ball_id);
                if (initial_md != null)
                {
                    initial_md.unlock_status = 1;
                }
            }
            //check if there is other unlocked balls
            String cfg_str = cal_unlock_status_str();
            UCC.Center().set_string(PK_BALL_UNLOCK_STATUS, cfg_str);
        }
        else
        {
            // The stored flags overwrite the zeros from cal_metadata for each id they mention.
            syn_unlock_status_by_str(unlock_status);
        }

        //change ball model 
        change_model_by_mdc(current_ball_md);
        Native_Manager.N_ball_list_refresh();
    }

    //////////////////// adjust ball list ////////////////////
    public static bool change_ball_index(int index)
    {
        // Takes a row position, not an id. An out-of-range or locked row returns false and leaves
        // the selection untouched. On success the new id is stored and the model is swapped, and
        // the caller must instantiate current_ball_model_obj again to show it.
        if (index > ball_pattern_count - 1 || index < 0)
        {
            return false;
        }
        int status = config_list[index].unlock_status;
        if (status == 0)
        {
            return false; //locked
        }
        // ok change model and config!
        current_ball_index = index;
        current_ball_md = config_list[index];
        current_ball_id = current_ball_md.idint;

        // update var
        UCC.Center().set_int(PK_BALL_PATTERN_ID, current_ball_id);

        //change ball model
        change_model_by_mdc(current_ball_md);
        return true;
    }


    //-1: already full or cost insufficient  0<=random_index
    public static int unlock_ball_random()
    {

        // The checks run in order: if no ball is locked, the native side is notified with -2; if
        // money is short, it is notified with -1. Both cases return -1 without spending anything.
        // A negative Unlock_cost is treated as 100.
        int index = cal_random_unlock_index();
        if (index < 0)
        {
            Native_Manager.N_ball_unlocked(-2);
            return -1;
        }

        int unlock_cost = UCC.Center().Unlock_cost;
        if (unlock_cost < 0)
        {
            unlock_cost = 100;
        }

        if (UCC.Center().Money_holding < unlock_cost)
        {
            Native_Manager.N_ball_unlocked(-1);
            return -1;
        }

        // Example: holding 250 with a cost of 100 leaves 150. The chosen row is unlocked but not
        // selected here.
        UCC.Center().Money_holding = UCC.Center().Money_holding - unlock_cost;
        // ok change model and config!
        config_list[index].unlock_status = 1;
        String cfg_str = cal_unlock_status_str();
        UCC.Center().set_string(PK_BALL_UNLOCK_STATUS, cfg_str);

        Native_Manager.N_update_statistics();
        Native_Manager.N_ball_list_refresh();
        Native_Manager.N_ball_unlocked(index);
        Native_Manager.N_round_end_ani(0, UCC.Center().Exp_ratio, 0, 0, 0, UCC.Center().Money_holding, 0);
        return index;
    }

    //-1: already full  0<=random_index
    public static int cal_random_unlock_index()
    {
        // Collects the row positions of locked balls and picks one at random; Random.Range with
        // int bounds excludes the upper bound. Example: flags [1,0,1,0] give locked rows [1,3],
        // Range(0,2) returns 0 or 1, so row 1 or row 3 is picked.
        int[] locked_balls = new int[ball_pattern_count];
        int locked_balls_count = 0;
        for (int i = 0; i < ball_pattern_count; i++)
        {
            if (config_list[i].unlock_status == 0)
            {
                locked_balls[locked_balls_count] = i;
                locked_balls_count++;
            }
        }
        if (locked_balls_count == 0)
        { //already full!
            return -1;
        }
        int r = UnityEngine.Random.Range(0, locked_balls_count);
        return locked_balls[r];
    }



    /// <summary>
    /// Returns the unlock flags in row order, or null when the catalogue is empty.
    /// </summary>
    public static int[] ball_status_array()
    {
        int count = config_list.Count;
        if (count <= 0)
        {
            return null;
        }
        int[] status_arr = new int[count];
        for (int i = 0; i < count; i++)
        {
            status_arr[i] = config_list[i].unlock_status;
        }
        return status_arr;
    }




    /////////////////////// tool method /////////////
    private static void cal_metadata(String config_str)
    {
        // Empty input returns before config_list is replaced, so any previous list stays. Each
        // line must read id,main_type,model_name,texture_name,ui_name,rare_type. The first empty
        // line ends parsing, and int.Parse throws on a non-numeric id or type. Every parsed ball
        // starts locked.
        if (string.IsNullOrEmpty(config_str))
        {
            return;
        }
        config_list = new List<BallMDC>();
        System.IO.StringReader stringReader = new System.IO.StringReader(config_str);
        int line_index = 0;
        while (true)
        {
            string line = stringReader.ReadLine();
            if (string.IsNullOrEmpty(line))
            {
                break;
            }
            string[] items = line.Split(',');
            BallMDC mdc = new BallMDC();
            mdc.mdc_index = line_index;
            mdc.idint = int.Parse(items[0]);
            mdc.main_type = int.Parse(items[1]);
            mdc.model_name = items[2];
            mdc.texture_name = items[3];
            mdc.ui_name = items[4];
            mdc.rare_type = items[5];
            mdc.unlock_status = 0;
            config_list.Add(mdc);
            line_index++;
        }
        ball_pattern_count = config_list.Count;
    }


    /// <summary>
    /// Linear search that returns the first entry with this id, or null if there is none.
    /// </summary>
    private static BallMDC find_ball_by_id(int idint)
    {
        int total = config_list.Count;
        for (int i = 0; i < total; i++)
        {
            if (config_list[i].idint == idint)
            {
                return config_list[i];
            }
        }
        return null;
    }


    /// <summary>
    /// Builds id,status pairs with no trailing comma. For ball 101 unlocked and ball 102 locked it
    /// returns 101,1,102,0; an empty list gives an empty string.
    /// </summary>
    private static String cal_unlock_status_str()
    {
        String returnStr = String.Empty;
        int count = config_list.Count;
        for (int i = 0; i < count; i++)
        {
            BallMDC mdc = config_list[i];
            if (i == (count - 1))
            {
                returnStr = returnStr + mdc.idint + ",";
                returnStr = returnStr + mdc.unlock_status;
            }
            else
            {
                returnStr = returnStr + mdc.idint + ",";
                returnStr = returnStr + mdc.unlock_status + ",";
            }
        }
        return returnStr;
    }


    /// <summary>
    /// Reads the format written by cal_unlock_status_str two items at a time; ids with no catalogue
    /// entry are ignored.
    /// </summary>
    private static void syn_unlock_status_by_str(String status_str)
    {
        string[] items = status_str.Split(',');
        int count = items.Length;
        for (int i = 0; i < count; i += 2)
        {
            int ball_id = int.Parse(items[i]);
            int ball_status = int.Parse(items[i + 1]);
            BallMDC target_md = find_ball_by_id(ball_id);
            if (target_md != null)
            {
                target_md.unlock_status = ball_status;
            }
        }
    }

    /// <summary>
    /// Returns the row position of the first entry whose texture name compares equal, or -1 if
    /// there is none.
    /// </summary>
    private static int find_data_index_by_texture_name(String txtName)
    {
        int count = config_list.Count;
        for (int i = 0; i < count; i++)
        {
            string trueTxtName = config_list[i].texture_name;
            if (trueTxtName.CompareTo(txtName) == 0)
            {
                return i;
            }
        }
        return -1;
    }


    ///////////////////// start change ball model ///////////////

    /**
     * change ball model,update sphere
     * type : 0
     */
    private static void change_model_by_mdc(BallMDC mdc)
    {
        // Because the object is cleared first, an unknown main_type leaves current_ball_model_obj
        // null. Unloading unused assets releases whatever the previous load left unreferenced.
        current_ball_model_obj = null;
        Resources.UnloadUnusedAssets();

        int type = mdc.main_type;
        if (type == 0)
        {//type ball
            change_model_type0(mdc);
        } else if (type == 1)
        {
            change_model_type1(mdc);
        }
    }


    /**
     * change sphere texture
     */
    private static void change_model_type0(BallMDC mdc)
    {
        // Type 0 reuses the sphere object and swaps the texture on its shared material, so every
        // renderer using that material changes too.
        String txtName = mdc.texture_name;
        if (string.IsNullOrEmpty(txtName))
        {
            return;
        }

        current_ball_model_obj = original_sphere_model;
        Material sphereMaterial = original_sphere_model.GetComponent<MeshRenderer>().sharedMaterials[0];
        String path = "ball_patterns/" + txtName;
        UnityEngine.Object instance = Resources.Load(path);
        Texture newTexture = instance as Texture;
        sphereMaterial.mainTexture = newTexture;
    }



    private static void change_model_type1(BallMDC mdc)
    {
        String modelName = mdc.model_name;
        if (string.IsNullOrEmpty(modelName))
        {
            return;
        }

        // Type 1 uses a prefab from ball_pts and copies the sphere material's color onto
        // original_model_light_model.
        String path = "ball_pts/" + modelName;
        UnityEngine.Object instance = Resources.Load(path);

        current_ball_model_obj = instance as GameObject;

        Material original_material = original_sphere_model.GetComponent<MeshRenderer>().sharedMaterials[0];
        original_model_light_model.color = original_material.color;
    }
}
