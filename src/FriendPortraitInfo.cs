/*
 * Sits on a friend portrait on the road; BallController reads it when the ball passes.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendPortraitInfo : MonoBehaviour
{
    public bool isMultiple;
    public List<string> name_list;
    public string friend_name;
}
