/*
 * Reads the cached friend-list file and turns its entries into FriendGameVo items. Each entry gets
 * its score and cached portrait path. Friends with a score of 0 and the current user are skipped.
 * Returns null if the file is missing or empty or has no entries. If every entry is skipped, the
 * list is empty but not null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class FBBusinessHandler {
    public static List<FriendGameVo> friend_list_from_cache()
    {
        string friend_file = CacheCenter.fb_friend_list;
        if (!File.Exists(friend_file))
            return null;

        string file_content = File.ReadAllText(friend_file);
        if (string.IsNullOrEmpty(file_content))
            return null;
		
		// JsonUtility cannot parse a top-level array, so the file's array is wrapped as the
		// listObj field of FBFriendList.
		string header = "{\"listObj\":";

        string new_fileContent = header + file_content + "}";

        FBFriendList friendObj = JsonUtility.FromJson<FBFriendList>(new_fileContent);
		
		int count = friendObj.listObj.Count;
		if( count == 0 )
			return null;
		
		List <FriendGameVo> fvos = new List<FriendGameVo>();

		string portrait_folder = CacheCenter.fb_portrait_folder;

		for (int i= 0; i < count; i++) 
		{
			
			var fb_friend = friendObj.listObj[i];
			
			// Convert.ToInt32 turns a null score into 0, which is then skipped; non-numeric text
			// throws.
			int maxScore = System.Convert.ToInt32(fb_friend.maxScore);
			if( maxScore == 0 )
				continue;
			
			if( !string.IsNullOrEmpty(CommonVars.user_facebook_id) )
			{
				if( fb_friend.facebookId.CompareTo(CommonVars.user_facebook_id) == 0 )
					continue;
			}
			
			FriendGameVo fvo = new FriendGameVo();
			fvos.Add (fvo);
			fvo.id_str = fb_friend.facebookId;
			fvo.user_name = fb_friend.userName;
			fvo.score = maxScore;				
			
			// The path is built as the portrait folder plus the Facebook id plus ".jpg"; whether
			// the file exists is not checked.
			string portrait_file = portrait_folder + "/" + fb_friend.facebookId + ".jpg";
			fvo.texture_path = portrait_file;
		}
		return fvos;
    }
}
