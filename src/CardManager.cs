using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class CardManager : MonoBehaviour
{
    public static CardManager instance;
    public List<Card> cards;

    private void Awake()
    {
        // Only the first CardManager to wake becomes the shared instance; later ones never replace
        // it.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void AddNormalCard(Card card)
    {
        cards.Add(card);
    }

    public void RemoveNormalCard(Card card)
    {
        cards.Remove(card);
    }

    /// <summary>
    /// 통합 카드 풀에서 Normal 타입 카드 중 랜덤으로 하나를 선택해 할인율 설정
    /// </summary>
    /// <param name="discountRate">할인율 (0.0 ~ 1.0)</param>
    public void FindRandomNormalCardAndSetDiscount(float discountRate)
    {
        // Nothing happens when no Normal card exists.
        Card card = FindRandomCardByType(Card.CardType.Normal);
        if (card != null)
        {
            card.SetDiscount(discountRate);
        }
    }
    public Card FindRandomCardByType(Card.CardType targetType)
    {
        if (this.cards == null || this.cards.Count == 0)
        {
            return null;
        }
        List<Card> filteredCards = new List<Card>();
        foreach (Card card in this.cards)
        {
            // Null entries are skipped, so the result never contains null.
            if (card != null && card.cardType == targetType)
            {
                filteredCards.Add(card);
            }
        }
        if (filteredCards.Count == 0)
        {
            return null;
        }
        // Random.Range with int arguments excludes the upper bound, so with 3 matches the index is
        // 0, 1 or 2. A card listed twice is twice as likely to be picked.
        int randomIndex = UnityEngine.Random.Range(0, filteredCards.Count);
        return filteredCards[randomIndex];
    }

    /// <summary>
    /// CardType으로 통합 카드 풀에서 랜덤하게 카드 하나를 찾기 (LINQ 사용)
    /// </summary>
    /// <param name="targetType">찾을 카드 타입</param>
    /// <returns>찾은 카드 (없으면 null)</returns>
    public Card FindRandomCardByTypeLinq(Card.CardType targetType)
    {
        if (this.cards == null || this.cards.Count == 0)
        {
            return null;
        }
        // LINQ를 사용해서 필터링
        List<Card> filteredCards = this.cards
            .Where(card => card != null && card.cardType == targetType)
            .ToList();
        if (filteredCards.Count == 0)
        {
            return null;
        }
        int randomIndex = UnityEngine.Random.Range(0, filteredCards.Count);
        return filteredCards[randomIndex];
    }
    /// <summary>
    /// CardType으로 통합 카드 풀에서 카드들 가져오기 (제거하지 않음)
    /// </summary>
    /// <param name="targetType">찾을 카드 타입</param>
    /// <returns>찾은 카드들의 리스트</returns>
    public List<Card> GetCardsByType(Card.CardType targetType)
    {
        // A new list is returned even when empty, so callers never get null and can change it
        // without touching the pool.
        List<Card> filteredCards = new List<Card>();
        if (this.cards == null || this.cards.Count == 0)
        {
            return filteredCards;
        }

        foreach (Card card in this.cards)
        {
            if (card != null && card.cardType == targetType)
            {
                filteredCards.Add(card);
            }
        }
        return filteredCards;
    }
    /// <summary>
    /// CardType별 카드 개수 확인
    /// </summary>
    /// <param name="targetType">확인할 카드 타입</param>
    /// <returns>해당 타입의 카드 개수</returns>
    public int GetCardCountByType(Card.CardType targetType)
    {
        if (this.cards == null || this.cards.Count == 0)
        {
            return 0;
        }

        int count = 0;
        foreach (Card card in this.cards)
        {
            if (card != null && card.cardType == targetType)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// CardType으로 카드를 찾고 제거하는 헬퍼 메서드 (여러 Always 카드가 있을 수 있으므로)
    /// </summary>
    /// <param name="targetType">찾을 카드 타입</param>
    /// <returns>찾은 카드 (없으면 null)</returns>
    public Card RemoveRandomCardByType(Card.CardType targetType)
    {
        Card foundCard = FindRandomCardByType(targetType);
        if (foundCard != null)
        {
            // A found card implies the list is non-null. Remove drops only the first equal entry,
            // so a duplicated card stays in the pool once more.
            this.cards.Remove(foundCard);
        }
        return foundCard;
    }
}
