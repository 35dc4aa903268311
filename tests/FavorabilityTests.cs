/*
 * Checks that FavorabilityManager shows one pooled icon at the plant's position, with its sprite
 * named after the plant. It then checks that the icon hides after its display time and that the
 * hidden object is reused for the next event. It also checks that plant 2's event shows nothing.
 */
using UnityEngine;
using Xunit;

public class FavorabilityTests
{
    public FavorabilityTests() => Engine.Clear();

    [Fact]
    public void IconShowsAtThePlantHidesAndIsReused()
    {
        Level.Build(1);
        // This frame runs every Start before the event is shown.
        Engine.Frame(0.02f);
        GameObject plant = new GameObject("Plant");
        plant.transform.position = new Vector3(1, 2, 0);

        FavorabilityManager.instance.DisplayTheSpecifiedFavorabilityEvent(plant, 0, PlantFavorabilityState.Low);
        PlantBehaviorDisplay display = Assert.Single(Object.FindObjectsOfType<PlantBehaviorDisplay>());
        // The sprite is named after plant 0's name in PlantStructManager.
        Assert.Equal("豌豆射手", display.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, display.transform.position.x);
        Assert.Equal(2, display.transform.position.y);

        // A hundred frames of 0.02 s make 2 s, which is past the 1.5 s displayTime, so the icon
        // deactivates.
        for (int i = 0; i < 100; i++) Engine.Frame(0.02f);
        Assert.Empty(Object.FindObjectsOfType<PlantBehaviorDisplay>());

        FavorabilityManager.instance.DisplayTheSpecifiedFavorabilityEvent(plant, 1, PlantFavorabilityState.High);
        // Assert.Same proves the pool handed back the hidden object instead of instantiating a new
        // one.
        Assert.Same(display, Assert.Single(Object.FindObjectsOfType<PlantBehaviorDisplay>()));
        Assert.Equal("向日葵", display.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void NothingShowsWithoutAnIcon()
    {
        Level.Build(1);
        FavorabilityManager.instance.DisplayTheSpecifiedFavorabilityEvent(new GameObject("Plant"), 2, PlantFavorabilityState.High);
        Assert.Empty(Object.FindObjectsOfType<PlantBehaviorDisplay>());
    }
}
