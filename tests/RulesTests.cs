/*
 * Checks the stroke rules and star thresholds directly: Strokes and StrokePoints are run against
 * hand-built LetterPoint sets named Point1 to PointN, and the star test feeds the same scores to a
 * StarBar and a LetterStarLayout and compares the lit counts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// Builds count new points keyed by name, which is the name form Strokes looks up.
    /// </summary>
    static Dictionary<string, LetterPoint> Points(int count) => Enumerable.Range(1, count)
        .Select(i => new GameObject("Point" + i).AddComponent<LetterPoint>()).ToDictionary(p => p.name);

    [Fact]
    public void StrokesAdvanceInOrderAndTheNextStrokeMakesSharedPointsTouchableAgain()
    {
        var points = Points(3);
        var strokes = new Strokes { new StrokePoints(new List<int> { 1, 2, 3 }), new StrokePoints(new List<int> { 3, 2 }) };
        foreach (int p in new[] { 1, 2, 3 })
        {
            // Each point is marked touched before Check, as a live trace would do.
            points["Point" + p].IsTouched = true;
            Assert.True(strokes.Check(points["Point" + p], points));
        }
        // Finishing the first stroke moves the index to 1 and untouches the points the next stroke
        // uses (3 and 2), while Point1, which it does not use, stays touched.
        Assert.Equal(1, strokes.CurrentIndex);
        Assert.False(points["Point3"].IsTouched);
        Assert.False(points["Point2"].IsTouched);
        Assert.True(points["Point1"].IsTouched);
        Assert.True(strokes.Check(points["Point3"], points) && strokes.Check(points["Point2"], points));
        Assert.True(strokes.Complete);
        // Once all strokes are complete, Check returns false.
        Assert.False(strokes.Check(points["Point3"], points));
        Assert.Equal(1f, strokes.Score);
    }

    [Fact]
    public void APointOutOfOrderDoesNotAdvanceAndLowersTheScore()
    {
        var points = Points(3);
        var strokes = new Strokes { new StrokePoints(new List<int> { 1, 2, 3 }) };
        Assert.True(strokes.Check(points["Point1"], points));
        // Point3 out of order is rejected, and the path 1, 3, 2, 3 scores 1/3.
        Assert.False(strokes.Check(points["Point3"], points));
        Assert.True(strokes.Check(points["Point2"], points));
        Assert.True(strokes.Check(points["Point3"], points));
        Assert.True(strokes.Complete);
        Assert.Equal(1f / 3, strokes.Score, 4);
        // Reset clears completion and points the stroke back at its first point.
        strokes.Reset();
        Assert.False(strokes.Complete);
        Assert.Equal("Point1", strokes.StrokePoints.CurrentPointName);
    }

    [Fact]
    public void StarThresholdsAreTheSameForLettersAndWords()
    {
        Play.Load("game", "a");
        StarBar bar = Play.Find<Word>().StarBarSmall;
        var layout = Object.Instantiate(Play.Find<Word>().LetterStarLayoutPrefab).GetComponent<LetterStarLayout>();
        // Each pair brackets a boundary near 0.2, 0.4 or 0.75, and 0.75 itself already gives three
        // stars.
        var cases = new Dictionary<float, int> { { 0.19f, 0 }, { 0.21f, 1 }, { 0.39f, 1 }, { 0.41f, 2 }, { 0.74f, 2 }, { 0.75f, 3 } };
        foreach (var c in cases)
        {
            layout.SetStars(c.Key);
            bar.SetStars(c.Key, false);
            Assert.Equal(c.Value, bar.NumStars(c.Key));
            Assert.Equal(c.Value, layout.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
            Assert.Equal(c.Value, bar.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        }
    }
}
