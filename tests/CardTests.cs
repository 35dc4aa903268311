/*
 * Checks CardManager's pool of cards. It covers counting, listing, random picking and removal by
 * card type, with a null entry ignored throughout, and a discount that lowers only a Normal card
 * and stacks. Each test starts from a cleared scene, and Pool builds a manager whose cards each
 * cost 100, in the given order.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CardTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so the shared scene, time and input are reset
    /// before every test.
    /// </summary>
    public CardTests() => Engine.Clear();

    private static CardManager Pool(params Card.CardType[] cardTypes)
    {
        CardManager manager = new GameObject("CardManager").AddComponent<CardManager>();
        manager.cards = new List<Card>();
        foreach (Card.CardType cardType in cardTypes)
        {
            Card card = new GameObject("Card").AddComponent<Card>();
            card.cardType = cardType;
            card.cost = 100;
            manager.AddNormalCard(card);
        }
        return manager;
    }

    [Fact]
    public void PoolIsQueriedAndDrawnByTypeSkippingNull()
    {
        CardManager manager = Pool(Card.CardType.Normal, Card.CardType.Always, Card.CardType.Normal);
        // The added null entry must not change counts, lists or draws of either type.
        manager.AddNormalCard(null);
        Assert.Equal(2, manager.GetCardCountByType(Card.CardType.Normal));
        Assert.Equal(new[] { manager.cards[0], manager.cards[2] }, manager.GetCardsByType(Card.CardType.Normal));
        // Twenty repeated random picks make it unlikely that a filter that lets other types
        // through would pass by chance.
        for (int i = 0; i < 20; i++)
        {
            Assert.Equal(Card.CardType.Always, manager.FindRandomCardByType(Card.CardType.Always).cardType);
            Assert.Equal(Card.CardType.Normal, manager.FindRandomCardByTypeLinq(Card.CardType.Normal).cardType);
        }

        Card drawn = manager.RemoveRandomCardByType(Card.CardType.Always);
        Assert.Equal(Card.CardType.Always, drawn.cardType);
        Assert.DoesNotContain(drawn, manager.cards);
        // The only Always card has already been drawn and removed, so a second draw finds none and
        // returns null.
        Assert.Null(manager.RemoveRandomCardByType(Card.CardType.Always));

        manager.RemoveNormalCard(manager.cards[0]);
        // After the Always card was drawn the cards are [Normal, Normal, null], so removing the
        // first leaves one Normal.
        Assert.Equal(1, manager.GetCardCountByType(Card.CardType.Normal));

        CardManager empty = Pool();
        Assert.Null(empty.FindRandomCardByType(Card.CardType.Normal));
        Assert.Null(empty.FindRandomCardByTypeLinq(Card.CardType.Normal));
        Assert.Equal(0, empty.GetCardCountByType(Card.CardType.Normal));
        Assert.Empty(empty.GetCardsByType(Card.CardType.Normal));
    }

    [Fact]
    public void DiscountLowersOneNormalCardAndStacks()
    {
        CardManager manager = Pool(Card.CardType.Always, Card.CardType.Normal);
        manager.FindRandomNormalCardAndSetDiscount(0.5f);
        manager.FindRandomNormalCardAndSetDiscount(0.5f);
        // cards[0] is the Always card and keeps its cost, while the Normal card gets both
        // discounts: 100 × 0.5 × 0.5 = 25.
        Assert.Equal(100, manager.cards[0].cost);
        Assert.Equal(25, manager.cards[1].cost);

        CardManager alwaysOnly = Pool(Card.CardType.Always);
        // With no Normal card present, the call changes nothing.
        alwaysOnly.FindRandomNormalCardAndSetDiscount(0.5f);
        Assert.Equal(100, alwaysOnly.cards[0].cost);
    }
}
