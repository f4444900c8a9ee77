/*
 * Serializable shapes that JsonUtility fills from the cached friend list; maxScore arrives as a
 * string.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class FBFriend
{
    public int id;
    public string facebookId;
    public string userName;
    public string gameType;
    public string headUrl;
    public string maxScore;
    public int createdDate;
}

[Serializable]
public class FBFriendList
{
    public List<FBFriend> listObj;
};
