/*
 * Drives the runner through text commands: Game.play runs each command in turn and returns what
 * the game printed, and the tests match that text or read static state such as AppCenterModel and
 * CommonVars afterwards. start_run opens the portal scene and switches it to mode 2, which starts
 * a run that has already advanced one frame when it returns.
 */
using UnityEngine;
using Xunit;

public class RunJobTests
{
    /// <summary>
    /// Returns only the output of the mode change and its frame, so callers that scan it for
    /// speaker lines also see the sounds played as the run begins.
    /// </summary>
    static string start_run()
    {
        Game.play("scene portal", "frames 1");
        return Game.play("send portal portal_change_mode 2", "frames 1");
    }

    [Fact]
    public void the_ball_runs_on_and_a_click_changes_lanes()
    {
        Game.fresh();
        start_run();

        // The ball moves about 0.133 along z per frame: the frame from start_run plus 30 more give
        // 31 × 0.133 ≈ 4.13, and each later frame adds one step (4.27, 4.40, 4.53). A click moves
        // it to the other lane within that frame, from x 0 to 0.70 and then to -0.70.
        Assert.Contains("ball: active True, position (0.00, 0.00, 4.13)", Game.play("frames 30", "show ball"));
        Assert.Contains("ball: active True, position (0.70, 0.00, 4.27)", Game.play("click", "frames 1", "show ball"));
        // The camera takes the ball's x and stays 1.50 above and 3.00 behind it: 4.27 - 3.00 =
        // 1.27.
        Assert.Contains("camObj: active True, position (0.70, 1.50, 1.27)", Game.play("show camObj"));
        Assert.Contains("ball: active True, position (-0.70, 0.00, 4.40)", Game.play("click", "frames 1", "show ball"));
        Assert.Contains("position (-0.70, 0.00, 4.53)", Game.play("frames 1", "show ball"));
    }

    [Fact]
    public void a_barrier_ends_the_run_and_returns_to_the_portal()
    {
        Game.fresh();
        start_run();

        string death = Game.play("frames 1", "touch Barrier 7", "show ball", "show dead_explosion(Clone)", "frames 1");
        Assert.Contains("speaker: play explosion", death);
        Assert.Contains("ball: active False", death);
        // After two running frames the ball was at z 0.27, and the explosion appears there, 0.20
        // above the road.
        Assert.Contains("dead_explosion(Clone): active True, position (0.00, 0.20, 0.27)", death);
        Assert.Contains("speaker: pause GameMusic_0", death);
        // The recorded score is one more than the barrier index: barrier 7 gives 8.
        Assert.Equal(8, AppCenterModel.previous_round_score);

        // The portal comes back between 101 and 110 frames after the death.
        Assert.DoesNotContain("scene: portal", Game.play("frames 100"));
        Assert.Contains("scene: portal", Game.play("frames 10"));
    }

    [Fact]
    public void a_death_near_the_daily_best_pauses_for_a_revival()
    {
        Game.fresh();
        UCC.Center().Today_best = 20;
        start_run();

        // With a daily best of 20, barrier 14 gives a score of 15, which is offered for revival;
        // after the same 110 frames that end a normal run, the game waits paused instead.
        string output = Game.play("touch Barrier 14", "frames 110");
        Assert.Contains("native: reborn_session_start(15)", output);
        Assert.DoesNotContain("scene: portal", output);
        Assert.True(CommonVars.game_is_paused);
        Assert.True(CommonVars.reborn_chance_used);

        // Below 70% of the daily best there is no revival.
        Assert.Contains("scene: portal", Game.play("scene main", "frames 1", "touch Barrier 13", "frames 110"));
    }

    [Fact]
    public void gems_doors_portraits_and_markers_along_the_road()
    {
        Game.fresh();
        start_run();

        string gem = Game.play("touch Gem", "show num_tip", "show ps_money(Clone)");
        Assert.Contains("speaker: play se_mondy_eat", gem);
        Assert.Contains("text \"1\"", gem);
        Assert.Contains("ps_money(Clone): active True", gem);

        Assert.Contains("text \"Above Average!\" at (0.00, 384.00)", Game.play("touch SDoor 1", "show door_tip_text"));
        Assert.Contains("text \"New Highscore!\"", Game.play("touch SDoor 2", "show door_tip_text"));
        Assert.Contains("door_tip_text: active False", Game.play("frames 91", "show door_tip_text"));
        Assert.Contains("door_tip_text: active False", Game.play("touch SDoor -1", "show door_tip_text"));

        Assert.Contains("text \"Surpass Ann,Bo\"", Game.play("touch friend_portrait Ann,Bo", "show door_tip_text"));
        Assert.Contains("text \"Surpass Cy\"", Game.play("touch friend_portrait Cy", "show door_tip_text"));

        Assert.Contains("barrier passed 5", Game.play("touch barrier_index 5", "show game_manager"));
    }

    [Fact]
    public void the_switches_silence_the_music_and_the_effects()
    {
        Game.fresh();
        // config_wap_sound 0 silences only the music; with 1, no speaker line appears at all, not
        // even for a gem or a barrier.
        Game.play("scene portal", "frames 1", "send portal config_wap_sound 0");
        string run = start_run() + Game.play("touch Gem");
        Assert.DoesNotContain("GameMusic", run);
        Assert.Contains("speaker: play se_mondy_eat", run);

        Game.play("scene portal", "frames 1", "send portal config_wap_sound 1");
        Assert.DoesNotContain("speaker", start_run() + Game.play("touch Gem", "touch Barrier 1"));
    }

    [Fact]
    public void the_arrow_keys_spin_the_wheel()
    {
        Game.play("scene wheel", "frames 1");
        // The trailing newline makes each match exact, so 0.1 cannot match 0.15. Twenty frames of
        // up give 0.1, forty more stop at 0.25 instead of 0.3, and twenty frames of down lower it
        // by only 0.05.
        Assert.Contains("_MotionAmount 0.1\n", Game.play("key up 20", "frames 20", "show motionVectorRenderer"));
        Assert.Contains("_MotionAmount 0.25\n", Game.play("key up 40", "frames 40", "show motionVectorRenderer"));
        Assert.Contains("_MotionAmount 0.2\n", Game.play("key down 20", "frames 20", "show motionVectorRenderer"));
    }
}
