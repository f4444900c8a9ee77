/*
 * Marks a scene object with its barrier index and its door category.
 */
using UnityEngine;

public class SDoorPt : MonoBehaviour
{

    public int barrier_index;
    public SDoorType doorType;

}

public enum SDoorType : int
{
    NOT_SET = -1,
    DOOR_NEGATIVE = 0,
    TOTAL_AVERAGE = 1,
    TOTAL_BEST = 2,
    TODAY_BEST = 3
}
