/*
 * Covers helper code: CommonUtil int array parsing and joining, RunMathUtil rotations from a road
 * frame and curve points, MaterialFactory's per-shader material cache, and reading the Facebook
 * friend cache file. The friends helper rewrites the cache file, or removes it when given null,
 * before each parse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class UtilTests
{
    [Fact]
    public void int_arrays_and_strings()
    {
        // A part that is not a number becomes 0, and an empty array joins to an empty string.
        Assert.Equal(new[] { 3, 0, 5 }, CommonUtil.tointarray("3,x,5", ','));
        Assert.Equal("3,0,5", CommonUtil.intarraytostring(new[] { 3, 0, 5 }, ','));
        Assert.Equal("", CommonUtil.intarraytostring(new int[0], ','));
    }

    [Fact]
    public void road_frame_rotations_and_curves()
    {
        Quaternion straight = RunMathUtil.rotation_from_NTB(new Vector3(0, 1, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 0));
        // q and -q are the same rotation, so signs are compared through w.
        Assert.Equal(1f, Math.Abs(straight.w), 4);

        // Forward along +x is a quarter turn about y.
        Quaternion right = RunMathUtil.rotation_from_NTB(new Vector3(0, 1, 0), new Vector3(1, 0, 0), new Vector3(0, 0, -1));
        Quaternion expected = Quaternion.Euler(new Vector3(0, 90, 0));
        Assert.Equal(expected.y * Math.Sign(expected.w), right.y * Math.Sign(right.w), 4);
        Assert.Equal(Math.Abs(expected.w), Math.Abs(right.w), 4);

        // curve_tt matches a quadratic Bézier: at t 0.5, 2·0.5·0.5·2 + 0.25·4 = 2. Unclamped, t 3
        // would give 12 and t -1 would give -2 in x, so the results 4 and 0 show t held to the
        // range 0 to 1.
        Assert.Equal(2f, RunMathUtil.curve_tt(0, 2, 4, 0.5f));
        Assert.Equal(4f, RunMathUtil.curve_tt(0, 2, 4, 3f));
        Assert.Equal(0f, RunMathUtil.v3_curve_tt(new Vector3(0, 0, 0), new Vector3(1, 1, 1), new Vector3(2, 2, 2), -1).x);
        Assert.Equal(1f, RunMathUtil.v3_middle(new Vector3(0, 0, 0), new Vector3(2, 2, 2)).z);
    }

    [Fact]
    public void materials_are_built_once_per_shader_until_disposed()
    {
        MaterialFactory factory = new MaterialFactory();
        Material texture = factory.Get("Unlit/Texture");
        Assert.Same(texture, factory.Get("Unlit/Texture"));
        Assert.Equal("PostFX - Texture", texture.name);
        Assert.Equal(HideFlags.DontSave, texture.hideFlags);
        Assert.Equal("PostFX - Standard", factory.Get("Standard").name);

        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Missing"));

        factory.Dispose();
        // Dispose destroys the cached material, which a Unity object then reports as false, and
        // the next Get builds a new one.
        Assert.False(texture);
        Assert.NotSame(texture, factory.Get("Unlit/Texture"));
    }

    static List<FriendGameVo> friends(string file_content)
    {
        File.Delete(CacheCenter.fb_friend_list);
        if (file_content != null)
            File.WriteAllText(CacheCenter.fb_friend_list, file_content);
        return FBBusinessHandler.friend_list_from_cache();
    }

    [Fact]
    public void friends_from_the_cache_skip_no_score_and_the_player()
    {
        Game.fresh();
        CommonVars.user_facebook_id = "me";

        // A missing, empty or [] cache gives null, while a list whose entries are all skipped, the
        // player's own id or a score of 0, gives an empty list.
        Assert.Null(friends(null));
        Assert.Null(friends(""));
        Assert.Null(friends("[]"));
        Assert.Empty(friends("[{\"facebookId\":\"me\",\"maxScore\":\"9\"},{\"facebookId\":\"x\",\"maxScore\":\"0\"}]"));

        List<FriendGameVo> list = friends(
            "[{\"facebookId\":\"42\",\"userName\":\"Ann\",\"maxScore\":\"17\"},{\"facebookId\":\"7\",\"userName\":\"Bo\"}]");
        // The entry without maxScore is skipped too; the score string 17 is read as an int, and
        // the portrait path is built from the id.
        FriendGameVo ann = Assert.Single(list);
        Assert.Equal("42", ann.id_str);
        Assert.Equal("Ann", ann.user_name);
        Assert.Equal(17, ann.score);
        Assert.Equal(CacheCenter.fb_portrait_folder + "/42.jpg", ann.texture_path);
    }
}
