/*
 * A friend's entry for the run, as FBBusinessHandler fills it from the cached friend list.
 */
public class FriendGameVo
{
    public string id_str;
    public string user_name;
    public int score;
    public string texture_path;
}
