/*
 * Drives the game scene end to end through Play and Host: each test loads the scene with a chosen
 * word list, then acts through device lines, simulated mouse, touches or elapsed time, and asserts
 * on the path, the letters, ink splats, stars, sounds and the save in GameData. The static helpers
 * read live state from GameController.instance, so they only work after Play.Load has started a
 * scene. Pick adds the step of choosing a word and waiting for its letters to be built. Every star
 * assertion is measured by Stars, which counts the active children of a star bar or layout.
 */
using System.Collections.Generic;
using System.Linq;
using com.zenverio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class GameTests
{
    static GameController Game => GameController.instance;
    static Word W => Game.word;
    /// <summary>
    /// Reads the Letter components under the current Word in hierarchy order, so index 0 is the
    /// first letter of the word.
    /// </summary>
    static List<Letter> Letters() => W.GetComponentsInChildren<Letter>().ToList();
    static List<Vector3> Splats => Game.splatManagerInk.splats;
    /// <summary>
    /// Counts only active direct children, so a star image that is switched off counts as unlit.
    /// </summary>
    static int Stars(Component bar) => bar.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
    /// <summary>
    /// The true argument includes inactive buttons, so locked or hidden path entries are still
    /// found; First throws if no button holds that word.
    /// </summary>
    static PathButton Btn(string w) => Game.path.content.GetComponentsInChildren<PathButton>(true).First(b => b.word == w);
    static Transform Kid(Component c, string n) => c.transform.Cast<Transform>().First(t => t.name == n);
    /// <summary>
    /// The arrow's local position is compared with a point's local position to tell which point the
    /// letter expects next.
    /// </summary>
    static Vector3 Arrow(Letter l) => Kid(l, "StrokeArrow(Clone)").localPosition;
    static Vector3 Pt(Letter l, int n) => Kid(l, "Point" + n).localPosition;

    /// <summary>
    /// The first argument is the word to click and the rest are the word list; the half-second wait
    /// lets the letters be built before the test reads them.
    /// </summary>
    static void Pick(string word, params string[] words)
    {
        Play.Load("game", words);
        Play.Device("click " + word, "wait 0.5");
    }

    [Fact]
    public void PathShowsWordsSavedStarsLocksChestAndScrollsToHighestPlayable()
    {
        // The save is written after the first load, and the scene is then reloaded so the path is
        // built from it; Host.Run(2) lets the scroll settle.
        Play.Load("game", "a", "it", "up", "to", "we", "me", "go");
        GameData.instance.addWordScore("it", 0.5f);
        GameData.instance.addCompletedWord("me");
        SceneManager.LoadScene("game");
        Host.Run(2);
        var kids = Game.path.content.transform.Cast<Transform>().Select(t => t.GetComponent<PathButton>()).ToList();
        Assert.Equal(new[] { "a", "it", "up", "to", "we", "me", "go" }, kids.Take(7).Select(b => b.word));
        // Only the first word and "me", which is marked completed, are playable; "it" has a score
        // but stays locked, so a score alone does not unlock a word.
        Assert.Equal(new[] { true, false, false, false, false, true, false }, kids.Take(7).Select(b => b.interactable));
        // The saved score of 0.5 on "it" lands in the two-star band checked in RulesTests, which
        // covers 0.41 up to 0.74.
        Assert.Equal(new[] { 0, 2 }, kids.Take(2).Select(b => Stars(b.GetComponentInChildren<StarBar>())));
        Assert.Equal("ChestButton(Clone)", kids.Last().name);
        // The chest button is appended after the words and sits to the right of the last one.
        Assert.True(kids.Last().transform.localPosition.x > kids[6].transform.localPosition.x);
        // highest playable is index 5: 5 * 200 - (960 - 80)
        Assert.Equal(-120, ((RectTransform)Game.path.content.transform).anchoredPosition.x, 2);

        // Clicking a locked button leaves the path showing and builds no letters.
        Play.Device("click it");
        Assert.True(Game.path.gameObject.activeSelf);
        Assert.Empty(Letters());
    }

    [Fact]
    public void PickingAWordHidesPathBuildsLettersAndShowsSavedStars()
    {
        Play.Load("game", "it", "up");
        GameData.instance.addWordScore("it", 0.3f);
        Play.Device("click it", "wait 0.5");
        Assert.False(Game.path.gameObject.activeSelf);
        Assert.Equal(new[] { "i", "t" }, Letters().Select(l => l.name));
        Assert.Equal(new[] { 5, 6 }, Letters().Select(l => l.GetComponentsInChildren<LetterPoint>().Length));
        // A saved score of 0.3 falls in the one-star band, so the small bar lights one star.
        Assert.Equal(1, Stars(W.StarBarSmall));
    }

    [Fact]
    public void TracingInStrokeOrderInksScoresFreezesFillsAndSounds()
    {
        Pick("it", "it", "up");
        Letter i = Letters()[0];
        // The press lands on an empty spot, and moving onto Point1, the first point of i's first
        // stroke, leaves one splat and moves the arrow on to Point2.
        Play.Device("press 5 5", "move Word/i/Point1");
        Assert.Single(Splats);
        Assert.Equal(Pt(i, 2), Arrow(i));
        // Trace starts with a fresh press and covers every stroke in order, so the letter
        // completes with a full score and its splats are cleared.
        Play.Trace("i");
        Assert.True(i.Complete);
        Assert.Equal(1, i.Score);
        Assert.Empty(Splats);
        GameObject filled = Kid(i, "Filled").gameObject;
        Assert.True(filled.activeSelf);
        Assert.NotEqual(Color.white, filled.GetComponent<Image>().color);
        // A score of 1 is at or above 0.75, so the letter's layout shows three stars.
        Assert.Equal(3, Stars(i.GetComponentInChildren<LetterStarLayout>()));
        Assert.Equal("letter_correct", Game.GameSource.clip.name);
        Assert.Equal("sounds/letters/i", i.GetComponent<AudioSource>().clip.name);
        Assert.False(Letters()[1].Complete);

        // A letter with no stroke table, such as q, completes once all its points are touched.
        Host.AddResource("prefabs/letters/lower/Letterq", Resources.Load<GameObject>("prefabs/letters/lower/Letterc"));
        Pick("q", "q");
        // The points are touched in the order 3, 1, 2, 5, 4, and the letter still completes with a
        // full score.
        Play.Device("press Word/q/Point3", "move Word/q/Point1", "move Word/q/Point2", "move Word/q/Point5", "move Word/q/Point4", "release");
        Assert.True(Letters()[0].Complete);
        Assert.Equal(1, Letters()[0].Score);
        Assert.Equal("sounds/letters/q", Letters()[0].GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void OutOfOrderPointDoesNotAdvanceAndLowersLetterScore()
    {
        Pick("it", "it");
        Letter i = Letters()[0];
        // Touching Point2 first leaves no splat, and the arrow stays on Point1.
        Play.Device("press 5 5", "move Word/i/Point2");
        Assert.Empty(Splats);
        Assert.Equal(Pt(i, 1), Arrow(i));
        Play.Trace("i");
        Assert.Equal(2 / 3f, i.Score, 3); // stroke 1 order 2,1,3 scores 1/3, stroke 2 scores 1
        // 2/3 is about 0.667, which falls in the two-star band.
        Assert.Equal(2, Stars(i.GetComponentInChildren<LetterStarLayout>()));
    }

    [Fact]
    public void DragDrawsInkWithClimbingBrushRightClickClears()
    {
        Pick("it", "it");
        var line = Letters()[0].GetComponentInChildren<UILineRenderer>();
        AudioSource brush = Game.WritingAudioSource;
        Vector2 c = Letters()[0].transform.position;
        // The button is held at the letter's centre for 0.1 s so the brush pitch can be sampled,
        // then dragged 30 units; the line gains a second point and the pitch rises.
        Host.Mouse(c, true);
        Host.Run(0.1f);
        float pitch = brush.pitch;
        Host.Mouse(c + new Vector2(30, 0), true);
        Host.Run(0.5f);
        Assert.Equal(2, line.Points.Length);
        Assert.Equal("brush", brush.clip.name);
        Assert.True(brush.pitch > pitch);
        // Releasing resets the pitch to 1 and stops the brush but keeps the ink; a press of mouse
        // button 1 then clears it.
        Host.Mouse(c, false);
        Host.Frame();
        Assert.Equal(1, brush.pitch);
        Assert.False(brush.isPlaying);
        Assert.Equal(2, line.Points.Length);
        Host.MouseButton(1, true);
        Host.Frame();
        Host.MouseButton(1, false);
        Assert.Empty(line.Points);
    }

    [Fact]
    public void OnAndroidLiftingFirstOfTwoFingersClearsInk()
    {
        Play.Load("game", "it");
        // Set after Load, because Load resets the platform to WindowsEditor.
        Application.platform = RuntimePlatform.Android;
        Play.Device("click it", "wait 0.5");
        var line = Letters()[0].GetComponentInChildren<UILineRenderer>();
        Vector2 c = Letters()[0].transform.position;
        Host.Touches(new Touch { position = c, phase = TouchPhase.Began });
        Host.Frame();
        Host.Touches(new Touch { position = c + new Vector2(30, 0), phase = TouchPhase.Moved });
        Host.Frame();
        Assert.Equal(2, line.Points.Length);
        // The first touch ends while the second stays down, and that alone clears the ink.
        Host.Touches(new Touch { position = c, phase = TouchPhase.Ended }, new Touch { position = c, phase = TouchPhase.Stationary });
        Host.Frame();
        Assert.Empty(line.Points);
    }

    [Fact]
    public void CompletingWordSavesMeanUnlocksNextAndRewards()
    {
        Pick("it", "it", "up");
        // The out-of-order Point2 leaves i at 2/3 while t traces cleanly at 1, so the saved word
        // score is their mean, (2/3 + 1) / 2 = 5/6, about 0.833.
        Play.Device("press 5 5", "move Word/i/Point2");
        Play.Trace("i");
        Play.Trace("t");
        Play.Device("wait 1");
        Assert.Equal((2 / 3f + 1) / 2, GameData.instance.getWordScore("it"), 3);
        // Finishing "it" marks the following word "up" as completed, which is what unlocks it on
        // the path.
        Assert.True(GameData.instance.hasCompletedWord("up"));
        Assert.True(W.EndLevelContainer.activeSelf);
        // 0.833 is at or above 0.75, so three stars are shown, added to the total saved in
        // GameData and written to StarText.
        Assert.Equal(3, Stars(W.StarBarLarge));
        Assert.Equal(3, GameData.instance.Stars);
        Assert.Equal("3", Game.StarText.text);
        // Every letter gains a Rigidbody2D when the level ends.
        Assert.All(Letters(), l => Assert.NotNull(l.GetComponent<Rigidbody2D>()));
        Assert.False(W.ChestPanel.activeSelf);
        // Pressing a finished letter pushes it downward, faster than 3 units per second.
        Play.Device("press Word/t");
        Assert.True(Letters()[1].GetComponent<Rigidbody2D>().velocity.y < -3);
        Play.Device("release", "click ShowPath", "wait 2");
        Assert.Equal(3, Stars(Btn("it").GetComponentInChildren<StarBar>()));
        Assert.True(Btn("up").interactable);
    }

    [Fact]
    public void NextWordOpensChestAfterLastWordAndWraps()
    {
        Pick("it", "it", "up");
        Play.Trace("i");
        Play.Trace("t");
        // Next builds the following word in the list.
        Play.Device("click Next", "wait 0.5");
        Assert.Equal(new[] { "u", "p" }, Letters().Select(l => l.name));
        Play.Trace("u");
        Play.Trace("p");
        // After the last word the chest panel opens, and the first word, the one play wraps back
        // to, is marked completed.
        Assert.True(W.ChestPanel.activeSelf);
        Assert.True(GameData.instance.hasCompletedWord("it"));
        Play.Device("click Next", "wait 0.5");
        Assert.Equal(new[] { "i", "t" }, Letters().Select(l => l.name));
    }

    [Fact]
    public void ReplayMakesLettersTraceableAndCaseChangesNextWordsTables()
    {
        Pick("it", "it", "up");
        Play.Trace("i");
        Play.Trace("t");
        // Replay removes the bodies and resets completion, so the same letters can be traced
        // again.
        Play.Device("click Replay", "wait 0.5");
        Assert.All(Letters(), l => { Assert.False(l.Complete); Assert.Null(l.GetComponent<Rigidbody2D>()); });
        Play.Trace("i");
        Assert.True(Letters()[0].Complete);
        Play.Trace("t");
        // Case is switched before Next, so "up" is built with the upper-case tables; Trace picks
        // its key through Word.IsLower, so it follows the switch.
        Play.Device("click Case", "click Next", "wait 0.5");
        Assert.Equal(5, Play.Object("p").GetComponentsInChildren<LetterPoint>().Length); // lower p has 7
        Play.Trace("u");
        Play.Trace("p");
        Assert.All(Letters(), l => Assert.Equal(1, l.Score));
    }

    [Fact]
    public void ChestOpensWithCreakThenFireworksThenHides()
    {
        Play.Load("game", "a");
        // Clicking the chest button on the path plays coin_spill.
        Play.Device("click ChestButton");
        Assert.Equal("coin_spill", Game.GameSource.clip.name);
        Play.Device("click a", "wait 0.5");
        Play.Trace("a");
        Assert.True(GameData.instance.hasCompletedWord("a"));
        // ClearPath removes the completion that tracing "a" saved.
        Play.Device("click ClearPath", "wait 0.5");
        Assert.False(GameData.instance.hasCompletedWord("a"));
        var chest = Play.Get<Chest>("Chest");
        // Pressing and releasing the chest first plays the animation and creak; after 1 s the
        // fireworks start, and after 2 more seconds the chest and chest panel are hidden.
        Play.Device("press Chest", "release");
        Assert.True(chest.ChestAnimation.isPlaying);
        Assert.Equal("creak", chest.audioSource.clip.name);
        Assert.False(chest.particleSystem2.isPlaying);
        Play.Device("wait 1");
        Assert.True(chest.particleSystem2.isPlaying);
        Assert.Equal("fire_crackers", chest.audioSource.clip.name);
        Assert.True(chest.gameObject.activeSelf);
        Play.Device("wait 2");
        Assert.False(chest.gameObject.activeSelf);
        Assert.False(W.ChestPanel.activeSelf);
    }

    [Fact]
    public void SoundManagerCachesMissingAsNullMusicLoopsUncachedDelaysAndStops()
    {
        Play.Load("game", "it");
        var src = new GameObject("src").AddComponent<AudioSource>();
        // A request for a missing clip is cached as null, so the clip added afterwards is not
        // picked up: the call still returns 0 and sets no clip.
        Assert.Equal(0, SoundManager.playSound("t14/missing", src));
        Host.AddResource("t14/missing", new AudioClip { name = "late", length = 1 });
        Assert.Equal(0, SoundManager.playSound("t14/missing", src));
        Assert.Null(src.clip);
        // Music is not cached, so the second playMusic picks up the replaced resource m2.
        Host.AddResource("music/t14", new AudioClip { name = "m1", length = 1 });
        SoundManager.playMusic("t14", src, 0.5f);
        Host.AddResource("music/t14", new AudioClip { name = "m2", length = 1 });
        SoundManager.playMusic("t14", src, 0.5f);
        Assert.Equal("m2", src.clip.name);
        // The clip is 1 s long but is still playing after 2 s, so it loops.
        Host.Run(2);
        Assert.True(src.isPlaying);
        SoundManager.stopSound(src);
        Assert.False(src.isPlaying);
        // With a 1 s delay the clip is unchanged at 0.5 s and has become bounce by 1.1 s.
        Game.StartCoroutine(SoundManager.playSoundDelayed(1, "bounce", src));
        Host.Run(0.5f);
        Assert.Equal("m2", src.clip.name);
        Host.Run(0.6f);
        Assert.Equal("bounce", src.clip.name);
        Assert.True(src.isPlaying);
    }

    [Fact]
    public void FinishedLetterBouncesOnlyAboveSpeedFive()
    {
        Pick("it", "it");
        Play.Trace("i");
        Letter i = Letters()[0];
        AudioSource src = i.GetComponent<AudioSource>();
        ParticleSystem ps = W.letterCompletePS;
        i.transform.position = new Vector3(100, 100, 0); // as its body would carry it
        // A relative velocity of (3, 4) has speed 5, which is not above five, so the letter sound
        // stays and the particle system is not moved; (6, 8) has speed 10, so bounce plays at
        // volume 0.5 and the particle system moves to the letter and plays.
        i.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { relativeVelocity = new Vector2(3, 4) });
        Assert.Equal("sounds/letters/i", src.clip.name);
        Assert.NotEqual(i.transform.position, ps.transform.position);
        i.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { relativeVelocity = new Vector2(6, 8) });
        Assert.Equal("bounce", src.clip.name);
        Assert.Equal(0.5f, src.volume, 3);
        Assert.Equal(i.transform.position, ps.transform.position);
        Assert.True(ps.isPlaying);
    }
}
