/*
 * init sets the icon's sprite and resets its timer to displayTime. Update counts the timer down
 * and deactivates the object when it reaches zero, which frees it for the pool. Without init the
 * timer starts at zero, so the first Update hides the icon.
 */
using UnityEngine;

/// <summary>
/// 植物头顶短暂显示的好感度事件图标，隐藏后回到对象池
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class PlantBehaviorDisplay : MonoBehaviour
{
    public float displayTime = 1.5f;
    private float timer;

    public void init(Sprite sprite)
    {
        GetComponent<SpriteRenderer>().sprite = sprite;
        timer = displayTime;
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
