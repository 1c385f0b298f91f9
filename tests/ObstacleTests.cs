/*
 * Checks each moving level part in the level that holds it by launching there, sampling its
 * transform after every frame and asserting ranges and jumps. It also covers removal below the
 * camera, the floor label and the revive circle. Sample runs frames itself, so the values reflect
 * positions after each engine frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The level parts, each in the level of the example that uses it.</summary>
public class ObstacleTests
{
    /// <summary>
    /// LastLevel is zero-based, so level n is loaded by saving n - 1. The first object tagged
    /// Obstacle is taken.
    /// </summary>
    static Transform Obstacle(int level)
    {
        Launch(("LastLevel", level - 1));
        return GameObject.FindWithTag("Obstacle").transform;
    }

    [Fact]
    public void CenterBoxSwingsOutToOneSideAndBackThenToTheOther()
    {
        var box = Obstacle(1);
        // For 1.6 s the box swings left to at most -1.5 without passing 0.05, then ends back at 0
        // or beyond.
        var first = Sample(1.6f, () => box.position.x);
        Assert.True(first.Min() <= -1.5f && first.Max() <= 0.05f);
        Assert.True(first.Last() >= 0);
        // The next 2 s swing right to at least 1.5 without passing -0.05 on the left.
        var second = Sample(2f, () => box.position.x);
        Assert.True(second.Max() >= 1.5f && second.Min() >= -0.05f);
    }

    [Fact]
    public void FallBoxWaitsFirstThenMovesByChangePosAndSnapsBack()
    {
        var box = Obstacle(2);
        // The box holds at y 55 for 0.4 s, then its lowest point must lie within a tenth above 53.
        Assert.All(Sample(0.4f, () => box.position.y), y => Assert.Equal(55f, y));
        var ys = Sample(2f, () => box.position.y);
        Assert.True(ys.Min() <= 53f && ys.Min() > 52.9f);
        // Some frame must rise by more than 1.9, which is the snap back to the start.
        Assert.Contains(Enumerable.Range(1, ys.Count - 1), i => ys[i] - ys[i - 1] > 1.9f);

        // Level 3's box moves up instead, reaching 57 within 1.2 s.
        var up = Obstacle(3);
        Assert.True(Sample(1.2f, () => up.position.y).Max() >= 57f);
    }

    [Fact]
    public void GoBackBoxWithAngleDriftsWhileSlidingThenReturnsToItsStart()
    {
        var box = Obstacle(4);
        var at = Sample(2.6f, () => box.position).ToList();
        Assert.True(at.Min(p => p.x) <= -2f && at.Min(p => p.y) < 54.1f);
        // Single requires exactly one frame where x jumps right by more than 1.9. At that frame y
        // is back near 55 after drifting below 54.1.
        int back = Enumerable.Range(1, at.Count - 1).Single(i => at[i].x - at[i - 1].x > 1.9f);
        Assert.True(at[back].y > 54.98f && at[back - 1].y < 54.1f);
    }

    [Fact]
    public void ScaleBoxesPingPongAndTheSideOneWaitsFirst()
    {
        var box = Obstacle(5);
        // Level 5 scales evenly on both axes, peaking between 1.45 and 1.5.
        var scales = Sample(1f, () => box.localScale).ToList();
        Assert.All(scales, s => Assert.Equal(s.x, s.y));
        Assert.True(scales.Max(s => s.x) >= 1.45f && scales.Max(s => s.x) <= 1.5f);

        // Level 6 stays at scale 1 for 0.9 s, then x grows to 1.9 while y peaks between 1.45 and
        // 1.5.
        var side = Obstacle(6);
        Assert.All(Sample(0.9f, () => side.localScale.x), x => Assert.Equal(1f, x));
        var later = Sample(1.5f, () => side.localScale).ToList();
        Assert.True(later.Max(s => s.x) >= 1.9f && later.Max(s => s.y) <= 1.5f && later.Max(s => s.y) >= 1.45f);
    }

    [Fact]
    public void RandomMovementStaysInsideItsBounds()
    {
        // Over 10 s the box must stay within x -2..2 and y 10..14.
        var box = Obstacle(7);
        var at = Sample(10f, () => box.localPosition).ToList();
        Assert.All(at, p => Assert.True(p.x >= -2f && p.x <= 2f && p.y >= 10f && p.y <= 14f));
        // More than 100 distinct x values shows that it really moves.
        Assert.True(at.Select(p => p.x).Distinct().Count() > 100);
    }

    [Fact]
    public void ObjectDestroyerRemovesWhatIsMoreThanDistBelowTheCamera()
    {
        // Assert.True on the object uses the implicit bool, which becomes false once the object is
        // destroyed.
        var box = Obstacle(1).gameObject;
        Find("Cam").transform.position = new Vector3(0, 85, 0);
        Do("wait 2.1");
        Assert.True(box);
        // At camera y 85 the box survives, and at 95 it is removed, which places the removal
        // distance between those two heights.
        Find("Cam").transform.position = new Vector3(0, 95, 0);
        Do("wait 2");
        Assert.False(box);
    }

    [Fact]
    public void FloorTextMarksHundredsAndFadesOnTheFirstBallOnly()
    {
        Launch();
        var text = Find("FloorText").GetComponent<TextMesh>();
        var floor = Find("FloorText").GetComponent<FloorText>();
        // Floor 0 is shown in white, while a hundred is shown in yellow with alpha 0.35.
        floor.GetText(0);
        Assert.Equal(("Floor 0", Color.white), (text.text, text.color));
        floor.GetText(100);
        Assert.Equal(("Floor 100", new Color(1, 1, 0, 0.35f)), (text.text, text.color));
        // One contact from the default ball fades alpha to 0.95. A contact from the red ball
        // leaves the colour as it was.
        Do("enter FloorText");
        Assert.Equal(0.95f, text.color.a);
        text.color = Color.white;
        Do("enter FloorText red");
        Assert.Equal(Color.white, text.color);
    }

    [Fact]
    public void ReviveCircleDestroysObstaclesItTouchesAndNothingElse()
    {
        Launch();
        // The revive circle is BlueBall's first child, and its collider is enabled here so that
        // its contacts count. Only the obstacle must then be removed.
        Find("BlueBall").transform.GetChild(0).GetComponent<Collider2D>().enabled = true;
        Do("enter FloorText", "enter Obstacle");
        Assert.NotNull(Find("FloorText"));
        Assert.Null(GameObject.FindWithTag("Obstacle"));
    }
}
