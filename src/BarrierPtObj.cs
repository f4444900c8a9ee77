/*
 * Tags a barrier with its index along the road, which BallController reads for scoring and
 * progress.
 */
using UnityEngine;

public class BarrierPtObj : MonoBehaviour
{
    public int barrier_index;

    void Start()
    {

    }
}
