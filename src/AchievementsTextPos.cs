/*
 * Each frame, pins the object to its parent's position plus a fixed slippage offset.
 */
using UnityEngine;
using TMPro;

public class AchievementsTextPos : MonoBehaviour
{
    public Vector3 slippage;
    Transform parentpos;
    void Start()
    {
        parentpos = this.transform.parent;
    }

    void Update()
    {
        transform.position = parentpos.position + slippage;
    }
}
