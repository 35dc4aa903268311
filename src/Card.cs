using UnityEngine;

public class Card : MonoBehaviour
{
    public enum CardType
    {
        Normal,
        Always
    }

    public CardType cardType;
    public float cost; // 카드 비용

    /// <summary>
    /// 할인율만큼 비용을 낮춤 (할인은 누적됨)
    /// </summary>
    /// <param name="discountRate">할인율 (0.0 ~ 1.0)</param>
    public void SetDiscount(float discountRate)
    {
        cost *= 1f - discountRate;
    }
}
