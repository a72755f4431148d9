// Plays the part of a scene: builds the title and the subtitles with their fields set as the
// Inspector would, then plays 30 s on the engine stand-in, printing what they show every 0.5 s.
using UnityEngine;
using UnityEngine.UI;

var title = new GameObject();
var titleText = title.AddComponent<Text>();
var outline = title.AddComponent<Outline>();
var shuffle = title.AddComponent<TextShuffleEffect>();
shuffle.textToShow = titleText.text = "SUBTITLES DEMO";
shuffle.shuffleTime = 3;
shuffle.startTime = 1;
shuffle.isOutlineMoving = true;
outline.effectDistance = new Vector2(1, -1);

var subtitles = new GameObject().AddComponent<SubtitlesManager>();
var subtitlesText = subtitles.subtitlesText = subtitles.gameObject.AddComponent<Text>();
subtitles.white = new Color(1, 1, 1, 1);
subtitles.transparent = new Color(1, 1, 1, 0);

while (Engine.time < 30f)
{
    Engine.Play(0.5f);
    System.Console.WriteLine($"{Engine.time,4:0.0} s | title: {titleText.text} | outline: ({outline.effectDistance.x}, {outline.effectDistance.y}) | subtitle alpha {subtitlesText.color.a:0.00}: {subtitlesText.text}");
}
