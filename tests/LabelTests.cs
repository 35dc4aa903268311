/*
 * Tests a text label that drifts a base position inside bounds, draws a jittered position around
 * it and reports its heading as an angle in degrees. The tests also cover random headings limited
 * to a range, warnings for bad input, and mapping between world position and the position relative
 * to a parent.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LabelTests
{
    private readonly TMPTextJitterAndBounce label;
    private readonly RectTransform rectTransform;

    public LabelTests()
    {
        Engine.Clear();
        label = new GameObject("Label").AddComponent<TMPTextJitterAndBounce>();
        rectTransform = label.GetComponent<RectTransform>();
    }

    [Fact]
    public void DriftsTurnsBackOffAnEdgeJittersAndFreezes()
    {
        // Heading (1,0) inside bounds (-1,-1) to (1,1): 75 frames of 0.02 s are 1.5 s, so at speed
        // 1 the base reaches x=1 after 1 s, turns back and ends near x=0.5 heading left, which
        // gives an angle of ±180.
        label.Configure(1f, new Vector2(1, 0), new Vector2(-1, -1), new Vector2(1, 1), 0.1f);
        bool jittered = false;
        for (int i = 0; i < 75; i++)
        {
            Engine.Frame(0.02f);
            Vector2 shown = rectTransform.anchoredPosition, basePosition = label.GetBasePosition();
            Assert.InRange(shown.x - basePosition.x, -0.1f, 0.1f);
            Assert.InRange(shown.y - basePosition.y, -0.1f, 0.1f);
            // This becomes true once any frame's shown x differs from the base, so the test fails
            // if the jitter is never applied.
            jittered |= shown.x != basePosition.x;
        }
        Assert.True(jittered);
        Assert.InRange(label.GetBasePosition().x, 0.4f, 0.6f);
        Assert.Equal(180f, Math.Abs(label.GetCurrentAngle()), 3);

        label.SetMovementEnabled(false);
        Vector2 frozen = rectTransform.anchoredPosition;
        Engine.Frame(0.02f);
        // With movement off, one more frame leaves the shown position exactly unchanged, jitter
        // included.
        Assert.Equal(frozen.x, rectTransform.anchoredPosition.x);
        Assert.Equal(frozen.y, rectTransform.anchoredPosition.y);
    }

    [Fact]
    public void DirectionsAreUnitVectorsInTheAskedRange()
    {
        label.SetDirectionByAngle(30);
        Assert.Equal(30f, label.GetCurrentAngle(), 3);
        for (int i = 0; i < 50; i++)
        {
            label.SetRandomDirectionExcluding(0, 270);
            // Angles are reported in the range -180 to 180, so the quadrant between 270 and 360
            // degrees shows as -90 to 0.
            Assert.InRange(label.GetCurrentAngle(), -90f, 0f);
            label.SetRandomDirectionQuadrant(2);
            Assert.InRange(label.GetCurrentAngle(), 90f, 180f);
            Assert.Equal(1f, label.moveDirection.magnitude, 3);
        }

        TextWriter standardOutput = Console.Out;
        StringWriter output = new StringWriter();
        // Console output is captured so the warnings can be counted: one from the invalid quadrant
        // 5 and one from the zero vector, whose heading falls back to 45 degrees.
        Console.SetOut(output);
        label.SetRandomDirectionQuadrant(5);
        Assert.Equal(1f, label.moveDirection.magnitude, 3);
        label.SetDirection(new Vector2(0, 0));
        Assert.Equal(45f, label.GetCurrentAngle(), 3);
        Console.SetOut(standardOutput);
        Assert.Equal(2, output.ToString().Split("Warning:").Length - 1);
    }

    [Fact]
    public void WorldPositionRoundTripsThroughTheParent()
    {
        label.SetWorldPosition(new Vector3(1, 2, 0));
        Assert.Equal((1f, 2f), (rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y));

        GameObject parent = new GameObject("Canvas");
        parent.transform.position = new Vector3(2, 3, 0);
        rectTransform.parent = parent.transform;
        label.SetWorldPosition(new Vector3(5, 5, 0));
        // The parent sits at (2,3), so world (5,5) becomes anchored (5-2, 5-3) = (3,2).
        Assert.Equal((3f, 2f), (rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y));
        Assert.Equal((5f, 5f), (label.GetWorldPosition().x, label.GetWorldPosition().y));

        parent.transform.position = new Vector3(0, 0, 0);
        // Moving only the parent changes the reported world position, so it is derived from the
        // parent on each call.
        Assert.Equal((3f, 2f), (label.GetWorldPosition().x, label.GetWorldPosition().y));
    }
}
