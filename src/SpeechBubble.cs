/*
 * Show puts the text on the required TextMeshPro, sets either the normal or the small font size,
 * and activates the bubble. Hide only deactivates it, so the last text stays in place.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// 对话气泡
/// </summary>
[RequireComponent(typeof(TextMeshPro))]
public class SpeechBubble : MonoBehaviour
{
    public float fontSize = 6f;
    public float smallFontSize = 4f; // 小语的字号

    public void Show(string text, bool small = false)
    {
        TextMeshPro textMeshPro = GetComponent<TextMeshPro>();
        textMeshPro.text = text; // 富文本颜色标签原样保留
        textMeshPro.fontSize = small ? smallFontSize : fontSize;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
