/*
 * Shows Dave's lines in his speech bubble, at normal size for talk and small size for smallTalk,
 * and marks him idle. leave hides the bubble and Dave, clears idle and opens card choosing through
 * GameManagement.instance.
 */
using UnityEngine;

public class CrazyDave : MonoBehaviour
{
    public SpeechBubble speechBubble;
    public bool isIdle = true; // 空闲时点击才会进入下一句

    public void talk(string text)
    {
        speechBubble.Show(text);
        isIdle = true;
    }

    /// <summary>
    /// 戴夫小语
    /// </summary>
    public void smallTalk(string text)
    {
        speechBubble.Show(text, true);
        isIdle = true;
    }

    /// <summary>
    /// 戴夫离开，开始选卡
    /// </summary>
    public void leave()
    {
        speechBubble.Hide();
        gameObject.SetActive(false);
        isIdle = false;
        GameManagement.instance.StartChooseCard();
    }
}
