/*
 * Keeps 30 road patterns with a 0/1 unlock flag for each and restores the selection and flags in
 * INIT. A selection is applied by loading road_patterns/road_pattern_{index+1} onto the shared
 * m_road material, which must be set before INIT.
 */
using System;
using UnityEngine;

public static class Road_Metadata
{
    public const int road_pattern_count = 30;

    public static int road_current_index = 0;

    public static Material m_road;

    public static int[] road_config_list;


    public static void INIT()
    {


        // Assigned directly, so a stored index that change_road_index rejects stays here
        // unchanged.
        road_current_index = UCC.Center().get_int(UCC.PK_ROAD_PATTERN);
        String road_conf_str = UCC.Center().get_string(UCC.PK_ROAD_CONFIG);
        if (road_conf_str == null || string.Empty.Equals(road_conf_str))
        {//first device -- 1st time run this version -- upgrade
            // On the first run a road starts unlocked only when its player_exp_config entry is 0;
            // for example [0, 0, 120, ...] gives [1, 1, 0, ...]. The flags are stored as a
            // comma-separated string.
            road_config_list = new int[road_pattern_count];
            for(int i = 0; i < road_pattern_count; ++i)
            {
                int exp_i = GameMetadata.player_exp_config[i];
                if (exp_i == 0)
                {
                    road_config_list[i] = 1;
                } else
                {
                    road_config_list[i] = 0;
                }
               
            }
            UCC.Center().set_string(UCC.PK_ROAD_CONFIG, CommonUtil.intarraytostring(road_config_list, ','));
        } else
        {
            road_config_list = CommonUtil.tointarray(road_conf_str, ',');
        }
      

        change_road_index(road_current_index);

        Native_Manager.N_road_list_refresh();
    }

    public static bool change_road_index(int index)
    {
        // A locked or out-of-range index returns false and changes nothing.
        if (index > (road_pattern_count - 1) || index < 0)
        {
            return false;
        }
        int status = road_config_list[index];

        if (status == 0)
        {
            return false; //locked
        }

        road_current_index = index;
        //update preference
        UCC.Center().set_int(UCC.PK_ROAD_PATTERN, road_current_index);
        //change UI
        String txtName = "road_patterns/road_pattern_" + (index + 1);
        UnityEngine.Object instance = Resources.Load(txtName);
        Texture newTexture = instance as Texture;
        m_road.mainTexture = newTexture;

        return true;
    }



    public static void update_road_config(int newIndex)
    {
        // Unlocks roads 0 to newIndex and locks the rest, so newIndex 4 unlocks the first five. It
        // then selects newIndex; a value of 30 or more leaves the selection unchanged.
        for (int i = 0; i < road_pattern_count; ++i)
        {
            if (i <= newIndex)
            {
                road_config_list[i] = 1;
            } else
            {
                road_config_list[i] = 0;
            }
        }
        UCC.Center().set_string(UCC.PK_ROAD_CONFIG, CommonUtil.intarraytostring(road_config_list, ','));
        change_road_index(newIndex);
    }
}
