/*
 * Plays level 1's opening dialog by simulated clicks. It checks that each click shows a new line,
 * that the first line is smaller, and that the later lines carry rich-text colour tags. It then
 * checks that the tenth click sends Dave away and opens card choosing, and that further clicks
 * change nothing. It also checks that level 5 skips the dialog and that ShowSprite loads a picture
 * or clears it.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DialogTests
{
    public DialogTests() => Engine.Clear();

    /// <summary>
    /// Click presses the left button and runs one frame, so the press is seen only by that frame's
    /// Updates.
    /// </summary>
    private static void Click()
    {
        Engine.PressMouseButton(0);
        Engine.Frame(0.02f);
    }

    [Fact]
    public void Level1ShowsOneLinePerClickThenDaveLeavesAndCardChoosingStarts()
    {
        Level level = Level.Build(1);
        // This first frame runs every Start before any click.
        Engine.Frame(0.02f);
        TextMeshPro text = level.crazyDave.speechBubble.GetComponent<TextMeshPro>();
        List<string> lines = new List<string>();
        List<float> sizes = new List<float>();
        for (int i = 0; i < 9; i++)
        {
            Click();
            Assert.True(level.crazyDave.speechBubble.gameObject.activeSelf);
            lines.Add(text.text);
            sizes.Add(text.fontSize);
        }
        Assert.Equal(9, lines.Distinct().Count());
        Assert.Equal("我是戴夫", lines[0]);
        Assert.True(sizes[0] < sizes[1]);
        Assert.Equal("在接下来的旅程中，我将给予你手把手的指导", lines[1]);
        Assert.StartsWith("<color=#FF0000>当难度为1或3时", lines[6]);
        Assert.StartsWith("<color=#FF69B4>当难度1时", lines[7]);
        Assert.StartsWith("<color=#FF0000>当难度3时", lines[8]);
        Assert.False(level.chooseCardPanel.activeSelf);

        Click();
        Assert.False(level.crazyDave.gameObject.activeSelf);
        Assert.False(level.crazyDave.speechBubble.gameObject.activeSelf);
        Assert.True(level.chooseCardPanel.activeSelf);

        // A click after Dave has left keeps the bubble hidden and its last text unchanged.
        Click();
        Assert.False(level.crazyDave.speechBubble.gameObject.activeSelf);
        Assert.Equal(lines[8], text.text);
    }

    [Fact]
    public void LevelWithoutDialogStartsCardChoosingAtOnce()
    {
        Level level = Level.Build(5);
        Engine.Frame(0.02f);
        Assert.True(level.chooseCardPanel.activeSelf);
        Assert.False(level.dialogLevel.gameObject.activeSelf);
    }

    [Fact]
    public void ShowSpriteLoadsThePictureOrClearsIt()
    {
        Level level = Level.Build(1);
        // These checks depend on a picture named 1 existing under the build's Resources folder and
        // none for 2, since Resources.Load returns null when no file matches.
        level.dialogLevel.ShowSprite(1);
        Assert.Equal("1", level.dialogLevel.showSprite.sprite.name);
        level.dialogLevel.ShowSprite(2);
        Assert.Null(level.dialogLevel.showSprite.sprite);
    }
}
