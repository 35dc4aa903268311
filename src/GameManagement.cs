/*
 * Keeps the first GameManagement to wake as the static instance and shows the card-choosing panel
 * on request; the panel must be assigned before StartChooseCard is called.
 */
using UnityEngine;

public class GameManagement : MonoBehaviour
{
    public static GameManagement instance;
    public GameObject chooseCardPanel; // 选卡界面

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// 开始选卡
    /// </summary>
    public void StartChooseCard()
    {
        chooseCardPanel.SetActive(true);
    }
}
