/*
 * Starting the cooldown copies 冷却时间 into 剩余时间 and sets 冷却中. Each Update then subtracts the frame
 * time and clears 冷却中 once the remainder reaches zero or below.
 */
using UnityEngine;

/// <summary>
/// 道具冷却
/// </summary>
public class Countdown : MonoBehaviour
{
    public float 冷却时间 = 5f;
    public bool 冷却中 = false;
    private float 剩余时间;

    public void 开始冷却()
    {
        剩余时间 = 冷却时间;
        冷却中 = true;
    }

    void Update()
    {
        if (!冷却中) return;

        剩余时间 -= Time.deltaTime;
        if (剩余时间 <= 0)
        {
            冷却中 = false;
        }
    }
}
