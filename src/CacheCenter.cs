/*
 * Builds the cache paths under Application.persistentDataPath and creates the root and portrait
 * folders. The paths stay null until this runs. Creating the portrait folder also creates the fb
 * folder that holds friend_list.txt.
 */
using System;
using System.IO;
using UnityEngine;

public static class CacheCenter
{
    public static String cache_root;
    public static String fb_friend_list;
    public static String fb_portrait_folder;

    public static void cache_hierarchy_init()
    {
        cache_root = Application.persistentDataPath + "/iRushJX";
        fb_friend_list = cache_root + "/fb/friend_list.txt";
        fb_portrait_folder = cache_root + "/fb/friend_portraits";
        if (!Directory.Exists(cache_root))
        {
            Directory.CreateDirectory(cache_root);
        }

        if (!Directory.Exists(fb_portrait_folder))
        {
            Directory.CreateDirectory(fb_portrait_folder);
        }
    }
}
