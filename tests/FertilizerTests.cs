/*
 * Tests drive the fertilizer pickup of a freshly built level through simulated frames, mouse moves
 * and clicks, then check the fertilizer object, its UI, the cursor and the audio source. The cases
 * are: pickup and following the mouse, refusal during the cooldown after a put-down, and refusal
 * after a theft until a restore.
 */
using UnityEngine;
using Xunit;

public class FertilizerTests
{
    private readonly Level level;

    public FertilizerTests()
    {
        // xUnit builds a new instance for each test, so clearing the engine here keeps one test's
        // scene from leaking into the next.
        Engine.Clear();
        level = Level.Build(1);
        Engine.Frame(0.02f);
    }

    private void WaitForCooldown()
    {
        // 300 frames of 0.02 s advance 6 s of simulated time, which these tests rely on to outlast
        // the cooldown.
        for (int i = 0; i < 300; i++) Engine.Frame(0.02f);
    }

    [Fact]
    public void PickedUpFollowsTheMouseAndIsPutDownByAClick()
    {
        int used = 0;
        // Subscribing the counter only around the click shows that the click raises UseFertilizer
        // exactly once; removing it afterwards keeps the static event from calling into later
        // tests.
        System.Action count = () => used++;
        EventHandler.UseFertilizer += count;
        Engine.MoveMouse(1200, 700);
        level.fertilizerButton.onClick.Invoke();
        EventHandler.UseFertilizer -= count;

        Assert.Equal(1, used);
        Assert.True(level.fertilizer.gameObject.activeSelf);
        Assert.False(level.fertilizerUI.activeSelf);
        Assert.False(Cursor.visible);
        Assert.Equal("66", level.audioSource.clip.name);
        Assert.True(level.audioSource.isPlaying);
        // The expected spot is the camera's conversion of the same mouse point, with z pinned to
        // 0.
        Vector3 world = Camera.main.ScreenToWorldPoint(new Vector3(1200, 700, 0));
        Assert.Equal((world.x, world.y, 0f), (level.fertilizer.transform.position.x, level.fertilizer.transform.position.y, level.fertilizer.transform.position.z));

        Engine.MoveMouse(300, 200);
        // A frame has to pass before the held fertilizer catches up with the new mouse position.
        Engine.Frame(0.02f);
        world = Camera.main.ScreenToWorldPoint(new Vector3(300, 200, 0));
        Assert.Equal((world.x, world.y), (level.fertilizer.transform.position.x, level.fertilizer.transform.position.y));

        Engine.PressMouseButton(1);
        Engine.Frame(0.02f);
        Assert.False(level.fertilizer.gameObject.activeSelf);
        Assert.True(level.fertilizerUI.activeSelf);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void RefusedWhileCoolingDownAndTakenAgainAfter()
    {
        level.fertilizerButton.onClick.Invoke();
        // Putting it down starts the cooldown, so the second click right after it must leave the
        // fertilizer inactive.
        Engine.PressMouseButton(0);
        Engine.Frame(0.02f);

        level.fertilizerButton.onClick.Invoke();
        Assert.False(level.fertilizer.gameObject.activeSelf);
        Assert.False(level.fertilizer.IsFertilizerAvailable());

        WaitForCooldown();
        Assert.True(level.fertilizer.IsFertilizerAvailable());
        level.fertilizerButton.onClick.Invoke();
        Assert.True(level.fertilizer.gameObject.activeSelf);
    }

    [Fact]
    public void StolenIsHiddenAndRefusedUntilRestored()
    {
        level.fertilizerButton.onClick.Invoke();
        level.fertilizer.GetStolen();
        Assert.False(level.fertilizer.gameObject.activeSelf);
        Assert.False(level.fertilizerUI.activeSelf);
        Assert.True(Cursor.visible);

        // Even after a full cooldown a stolen fertilizer stays unavailable, so theft blocks pickup
        // apart from the cooldown.
        WaitForCooldown();
        Assert.False(level.fertilizer.IsFertilizerAvailable());
        level.fertilizerButton.onClick.Invoke();
        Assert.False(level.fertilizer.gameObject.activeSelf);

        level.fertilizer.RestoreFertilizer();
        Assert.True(level.fertilizerUI.activeSelf);
        Assert.True(level.fertilizer.IsFertilizerAvailable());
    }
}
