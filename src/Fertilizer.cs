/*
 * Lets the player pick up fertilizer as an item that follows the mouse. Clicking the button hides
 * the panel and cursor, raises the use event that starts the cooldown, and shows this object at
 * the mouse. While it is held, Update tracks the mouse, and any click drops it through 取消.
 * GetStolen and RestoreFertilizer block use and hide or show the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Fertilizer : MonoBehaviour
{
    [Header("UI组件")]
    public GameObject fertilizerUI;//整个界面组件
    public GameObject fertilizer;//肥料
    public Countdown fertilizerCountDown;
    
    [Header("被抢走状态")]
    public bool isStolen = false;//肥料是否被抢走
    private Vector3 mouseWorldPos;

    void Start()
    {
        // Subscribing before deactivating keeps the cooldown handler attached while this object is
        // hidden.
        EventHandler.UseFertilizer += fertilizerCountDown.开始冷却; // 使用肥料后开始冷却
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (isStolen) return;//肥料是否被抢走
        
        mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // ScreenToWorldPoint keeps the camera's depth, so z is set to 0 to keep the item on the 2D
        // plane.
        mouseWorldPos.z = 0;
        transform.position = mouseWorldPos;
        if (Input.GetKeyDown(KeyCode.Mouse0)||Input.GetKeyDown(KeyCode.Mouse1))
        {
           取消();
        }
    }
    /// <summary>
    /// 被抢走
    /// </summary>
    public void GetStolen()
    {
        if (isStolen) return;//肥料是否被抢走
        
        isStolen = true;
        Cursor.visible = true;
        // Hiding this object also stops Update, so the item stops following the mouse.
        gameObject.SetActive(false); // 隐藏手上的肥料
        if (fertilizerUI != null)
        {
            fertilizerUI.SetActive(false); // 隐藏UI
        }
        Debug.Log("肥料被抢走了！");
    }
    
    /// <summary>
    /// 恢复
    /// </summary>
    public void RestoreFertilizer()
    {
        if (!isStolen) return;
        
        isStolen = false;
        if (fertilizerUI != null)
        {
            fertilizerUI.SetActive(true); // 恢复UI显示
        }
        Debug.Log("肥料已恢复可用！");
    }
    
    
    public void clickFertilizer()
    {
        // 被抢走时不能使用
        if (isStolen)
        {
            Debug.Log("肥料被抢走了，暂时无法使用！");
            return;
        }

        // While the cooldown runs, clicks neither pick up nor drop the item.
        if (fertilizerCountDown.冷却中) return;
        
        
        if (!gameObject.activeSelf)
        {
            // Another active Fertilizer is dropped first, so only one item follows the cursor.
            if (fertilizer.activeSelf) 
            {
                
                fertilizer.GetComponent<Fertilizer>().取消();
            }
            // Raising the event starts the cooldown through the handler added in Start.
            EventHandler.CallUseFertilizer();
            fertilizerUI.SetActive(false);
            Cursor.visible = false;
            mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mouseWorldPos.z = 0;
            // The item is placed at the mouse before activation, so it does not show at its old
            // position.
            transform.position = mouseWorldPos;
            gameObject.SetActive(true);
            AudioManager.Instance.PlaySoundEffect(66);
        }
        else
        {
            取消();
        }
    }
    /// <summary>
    /// 取消
    /// </summary>
    public void 取消()
    {
        Cursor.visible = true;
        
        // 只有没被抢走时才显示UI
        if (!isStolen && fertilizerUI != null)
        {
            fertilizerUI.SetActive(true);
        }
        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// 检查是否可以使用肥料
    /// </summary>
    public bool IsFertilizerAvailable()
    {
        return !isStolen && !fertilizerCountDown.冷却中;
    }
}
