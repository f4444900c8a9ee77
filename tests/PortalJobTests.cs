using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PortalJobTests
{
    static readonly string[] enter = { "scene portal", "frames 1" };

    [Fact]
    public void launch_makes_the_cache_folders_and_tells_the_native_ui()
    {
        Game.fresh();
        Directory.Delete(CacheCenter.cache_root, true);

        string native = Game.output(() => Engine.launch(typeof(PortalManager).Assembly));
        Assert.True(Directory.Exists(CacheCenter.fb_portrait_folder));
        Assert.Equal("native: app_launch()\n", native.Replace("\r", ""));
    }

    [Fact]
    public void the_first_entry_colours_the_materials_and_feeds_the_native_ui()
    {
        Game.fresh();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt(UCC.PK_CONFIG_INITED, 1);
        PlayerPrefs.SetInt(UCC.PK_S_Money_Holding, 45);
        PlayerPrefs.SetString(Ball_Metadata.PK_BALL_UNLOCK_STATUS, "101,1,102,1,103,1");
        PlayerPrefs.SetInt(Ball_Metadata.PK_BALL_PATTERN_ID, 103);
        PlayerPrefs.SetInt(UCC.PK_ROAD_PATTERN, 2);
        Game.play("scene portal");
        GameObject.Find("sphere_ball_obj").GetComponent<MeshRenderer>().sharedMaterials[0].color = Color.white;

        string output = Game.play("frames 1");
        Assert.Contains("native: register_important_params(0.2509804, 0.76862746, 1)\nnative: refresh_params(100)\n"
            + "native: portal_ui_create()\nnative: round_end_ani(0, 0, 0, 0, 45, 45, 0)", output);
        Assert.Contains("native: ball_list_refresh(\"1,1,1,0,0,0\")", output);
        Assert.Contains("native: update_statistics(45, 0, 0, 0, 0, 0)\nnative: ball_update_selected(2)\n"
            + "native: road_update_selected(2)\nnative: config_sound_changed(0, 0)", output);
        Assert.Contains("material m_ball: colour RGBA(0.251, 0.769, 1.000, 1.000), texture ball_pattern_3",
            Game.play("show sphere_ball_obj"));
        Assert.Equal("road_pattern_3", Road_Metadata.m_road.mainTexture.name);
    }

    [Fact]
    public void a_v1_save_is_upgraded_on_entry()
    {
        Game.fresh();
        PlayerPrefs.SetString(UCC.PK_APP_VERSION, "1.0");
        PlayerPrefs.SetInt("ball_pattern", 1);
        PlayerPrefs.SetString("ball_config", "1,1,0,1");

        string output = Game.play(enter);
        Assert.Contains("native: ball_list_refresh(\"1,1,0,1,0,0\")", output);
        Assert.Contains("native: ball_update_selected(1)", output);

        Game.play("send portal change_ball_pattern 3");
        Assert.Contains("native: ball_update_selected(3)", Game.play(enter));
    }

    [Fact]
    public void a_finished_run_is_settled_on_the_return()
    {
        Game.fresh();
        Game.play(enter);
        Game.play("send portal portal_change_mode 2", "frames 2", "touch Gem", "touch Gem", "touch Barrier 19");
        string output = Game.play("frames 110", "frames 1");

        Assert.Contains("scene: portal", output);
        Assert.Contains("native: round_end_ani(0, 0, 0, 30, 0, 2, 1)\nnative: road_unlocked(3)\n", output);
        Assert.Contains("native: road_list_refresh(\"1,1,1,1,0,", output);
        Assert.Contains("native: update_statistics(2, 1, 20, 20, 1, 20)", output);
        Assert.Contains("native: road_update_selected(3)", output);
    }

    [Fact]
    public void the_native_ui_callbacks_change_the_saved_state()
    {
        Game.fresh();
        Game.play(enter);

        Game.play("send portal local_post_fbid 4242");
        Assert.Equal("4242", CommonVars.user_facebook_id);
        Game.play("send portal local_post_fbid");
        Assert.Null(CommonVars.user_facebook_id);

        Assert.Equal("native: money_add_ani(0, 30, 1)\n", Game.play("send portal add_germ_after_watch_video").Replace("\r", ""));
        Assert.Contains("native: config_sound_changed(1, 0)", Game.play("send portal config_wap_sound 0"));
        Assert.Contains("native: config_sound_changed(1, 1)", Game.play("send portal config_wap_sound 1"));

        Game.play("send portal global_test_foo 2026-01-02");
        Assert.Equal("2026-1-2", PlayerPrefs.GetString(UCC.PK_S_Today_Date));
    }

    [Fact]
    public void balls_and_roads_are_unlocked_and_chosen_unless_refused()
    {
        Game.fresh();
        Game.play(enter);

        Assert.Contains("native: ball_unlocked(-1)", Game.play("send portal unlock_ball_random"));
        for (int i = 0; i < 14; i++)
        {
            Game.play("send portal add_germ_after_watch_video");
        }
        string unlocked = Game.play("send portal unlock_ball_random");
        int index = Ball_Metadata.current_ball_index;
        Assert.InRange(index, 2, 5);
        Assert.Contains("native: ball_unlocked(" + index + ")", unlocked);
        Assert.Contains("native: round_end_ani(0, 0, 0, 0, 0, 320, 0)", unlocked);
        Assert.Contains("speaker: play ui_tool_click\nnative: ball_update_selected(" + index + ")", unlocked);

        Game.play("send portal unlock_ball_random", "send portal unlock_ball_random", "send portal unlock_ball_random");
        Assert.Contains("native: ball_unlocked(-2)", Game.play("send portal unlock_ball_random"));

        Assert.Equal("", Game.play("send portal change_road_pattern 3"));
        Assert.Contains("native: road_update_selected(1)", Game.play("send portal change_road_pattern 1"));
        Assert.Equal("", Game.play("send portal change_ball_pattern 6"));
        Assert.Contains("native: ball_update_selected(0)", Game.play("send portal change_ball_pattern 0"));
    }

    [Fact]
    public void a_view_mode_moves_the_camera_and_the_current_one_starts_a_run()
    {
        Game.fresh();
        Game.play(enter);

        Assert.Equal("speaker: play ui_tool_click\nnative: portal_change_view_mode(0)\n",
            Game.play("send portal portal_change_mode 0").Replace("\r", ""));
        string shown = Game.play("frames 41", "show camObj", "show main_ball");
        Assert.Contains("camObj: active True, position (-0.10, 0.38, 0.00), rotation (0.071, 0.000, 0.000, 0.997)", shown);
        Assert.Contains("main_ball: active False, position (0.00, 0.20, 1.80)", shown);

        Assert.DoesNotContain("scene: main", Game.play("send portal portal_change_mode 2"));
        Assert.Contains("scene: main\nnative: portal_ui_destroy()", Game.play("send portal portal_change_mode 2"));
    }
}
