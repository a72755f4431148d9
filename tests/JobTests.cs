/*
 * Drives the title shuffle, the outline slide, subtitle fades, the looping subtitle demo, the
 * single-manager rule and the letter set, each by building components in code and advancing time
 * with Engine.Play. Each test checks the visible result, such as the text, the outline offset or
 * the alpha, at chosen cumulative times.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A test a job of shared/JOBS.md, each through the scripts as a scene joins them, played by the
/// engine stand-in.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so resetting the engine and clearing the static
    /// instance here keeps one test's objects and its manager from reaching into the next.
    /// </summary>
    public JobTests()
    {
        Engine.Reset();
        SubtitlesManager.instance = null;
    }

    /// <summary>
    /// Every title shows "lemon" and starts shuffling at 1 s with a 2 s shuffle; tests change a
    /// field after this call when they need other values.
    /// </summary>
    private static TextShuffleEffect NewTitle(string text)
    {
        var title = new GameObject();
        title.AddComponent<Text>().text = text;
        // The (1, -1) offset is the resting value that the still outline must keep.
        title.AddComponent<Outline>().effectDistance = new Vector2(1, -1);
        var shuffle = title.AddComponent<TextShuffleEffect>();
        shuffle.textToShow = "lemon";
        shuffle.shuffleTime = 2;
        shuffle.startTime = 1;
        return shuffle;
    }

    private static Text NewSubtitlesText()
    {
        // The manager's static instance is expected to be set when the component is added, since
        // later tests read it right away.
        var manager = new GameObject().AddComponent<SubtitlesManager>();
        manager.subtitlesText = manager.gameObject.AddComponent<Text>();
        manager.white = new Color(1, 1, 1, 1);
        manager.transparent = new Color(1, 1, 1, 0);
        return manager.subtitlesText;
    }

    // A Text longer than textToShow ends as textToShow too.
    [Theory]
    [InlineData("apple")]
    [InlineData("apple pie")]
    public void TitleShufflesIntoTextToShowEveryFiveSeconds(string shownFirst)
    {
        var text = NewTitle(shownFirst).GetComponent<Text>();

        // The checks fall at cumulative times of 0.9, 1.5, 2.5, 6.5 and 7.5 s: before the start,
        // mid-shuffle, settled, in the next pass, and settled again.
        Engine.Play(0.9f);
        Assert.Equal(shownFirst, text.text);
        Engine.Play(0.6f);
        Assert.NotEqual(shownFirst, text.text);
        Assert.NotEqual("lemon", text.text);
        Engine.Play(1f);
        Assert.Equal("lemon", text.text);
        Engine.Play(4f);
        Assert.NotEqual("lemon", text.text);
        Engine.Play(1f);
        Assert.Equal("lemon", text.text);
    }

    [Fact]
    public void LongShufflePassEndsAsTextToShow()
    {
        var shuffle = NewTitle("apple");
        shuffle.shuffleTime = 10;

        // A 10 s pass that starts at 1 s has ended by 13 s.
        Engine.Play(13f);
        Assert.Equal("lemon", shuffle.GetComponent<Text>().text);
    }

    [Fact]
    public void OutlineSlidesToTheEdgeRestsAndSlidesBack()
    {
        var moving = NewTitle("lemon");
        moving.isOutlineMoving = true;
        var outline = moving.GetComponent<Outline>();
        var still = NewTitle("lemon").GetComponent<Outline>();

        // At 5.5 s and 5.8 s the outline rests at -300; by 6.8 s it has started back toward 0. The
        // untouched title keeps its x of 1.
        Engine.Play(5.5f);
        Assert.Equal(-300f, outline.effectDistance.x);
        Engine.Play(0.3f);
        Assert.Equal(-300f, outline.effectDistance.x);
        Engine.Play(1f);
        Assert.InRange(outline.effectDistance.x, -299f, 0f);
        Assert.Equal(1f, still.effectDistance.x);
    }

    [Fact]
    public void SubtitleFadesInAndOneSecondBeforeItsEndFadesOut()
    {
        var text = NewSubtitlesText();

        SubtitlesManager.instance.ShowSubtitles(2f, "a line");
        Assert.Equal("a line", text.text);
        // Alpha starts near zero, reaches 1 by 0.9 s, and is 0 by 1.6 s, which is less than the 2
        // s duration.
        Assert.True(text.color.a < 0.1f);
        Engine.Play(0.9f);
        Assert.Equal(1f, text.color.a);
        Engine.Play(0.7f);
        Assert.Equal(0f, text.color.a);
    }

    [Fact]
    public void DemoShowsItsLinesFromThreeSecondsAndStartsOver()
    {
        var text = NewSubtitlesText();

        // Nothing shows before 3 s. The first line holds from 3.1 s to 9.9 s and has changed by
        // 10.1 s. By 51.1 s the demo has come back to it.
        Engine.Play(2.9f);
        Assert.Null(text.text);
        Engine.Play(0.2f);
        var firstLine = text.text;
        Assert.NotNull(firstLine);
        Engine.Play(6.8f);
        Assert.Equal(firstLine, text.text);
        Engine.Play(0.2f);
        Assert.NotEqual(firstLine, text.text);
        Engine.Play(41f);
        Assert.Equal(firstLine, text.text);
    }

    [Fact]
    public void SecondManagerIsDestroyedAndShowsNoLine()
    {
        NewSubtitlesText();
        var first = SubtitlesManager.instance;
        var secondText = NewSubtitlesText();

        Assert.Same(first, SubtitlesManager.instance);
        // The second manager's Text stays null after 12 s, longer than the demo needs to show its
        // first line.
        Engine.Play(12f);
        Assert.Null(secondText.text);
    }

    [Fact]
    public void GetLetterDrawsEveryCharacterOfItsSetAndNoOther()
    {
        var shuffle = NewTitle("lemon");
        // Comparing the sorted distinct draws with the sorted set catches both a missing character
        // and an extra one.
        var letters = Enumerable.Range(0, 20000).Select(_ => shuffle.GetLetter()).Distinct().OrderBy(c => c);

        Assert.Equal("$%#@!*?;:^&0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ".OrderBy(c => c), letters);
    }
}
