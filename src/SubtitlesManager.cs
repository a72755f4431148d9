/*
 * Shows one line of subtitle text at a time on a UI Text, fading its colour in, holding it for the
 * clip length and fading it out, all driven by coroutines. The first instance becomes the static
 * instance, and any later copy destroys its own GameObject. ShowSubtitles is the public entry
 * point. It sets the text, starts a fade-in, waits, then starts a fade-out. A demo coroutine
 * started in Awake calls it on a fixed schedule and restarts itself, so the sequence loops for as
 * long as the object lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SubtitlesManager : MonoBehaviour
{
    public static SubtitlesManager instance;
    public Text subtitlesText;
    public Color white;
    public Color transparent;
    /// <summary>
    /// A single yield instruction is reused by every fade step, so no new one is allocated each
    /// frame.
    /// </summary>
    private WaitForEndOfFrame wfeof = new WaitForEndOfFrame();

    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        StartCoroutine(DemoC());
    }

    // Switch text
    private void ChangeSubtitleText(string text)
    {
        subtitlesText.text = text;
    }

    private void SubtitlesFadeIn()
    {
        StartCoroutine(SwitchColorC(transparent, white));
    }

    private void SubtitlesFadeOut()
    {
        StartCoroutine(SwitchColorC(white, transparent));
    }

    //Switch color
    IEnumerator SwitchColorC(Color startColor, Color targetColor)
    {
        var i = 0f;
        while (i < 1f)
        {
            i += 0.05f;
            subtitlesText.color = Color.Lerp(startColor, targetColor, i);
            yield return wfeof;
        }
    }

    public void ShowSubtitles(float audioClipLength, string audioClipText)
    {
        StartCoroutine(ShowSubtitlesC(audioClipLength, audioClipText));
    }

    private IEnumerator ShowSubtitlesC(float audioClipLength, string audioClipText)
    {
        ChangeSubtitleText(audioClipText);
        SubtitlesFadeIn();
        // The fade-out starts one second before the clip length ends. For example, 5 starts it at
        // 4 seconds.
        yield return new WaitForSeconds(audioClipLength - 1);
        SubtitlesFadeOut();
    }

    private IEnumerator DemoC()
    {

        // Each gap after a call is longer than the clip passed, so the previous line has faded
        // before the next one appears.
        yield return new WaitForSeconds(3f);
        ShowSubtitles(5f, "Fuck this shit, I'm done with it. Simply fed up.");
        yield return new WaitForSeconds(7f);
        ShowSubtitles(5f, "Doing the same thing, every single fucking time.");
        yield return new WaitForSeconds(7f);
        ShowSubtitles(5f, "yield return new WaitForSeconds(7f); ");

        yield return new WaitForSeconds(5f);
        ShowSubtitles(3f, "Really? Come on. You're better than that.");
        yield return new WaitForSeconds(5f);
        ShowSubtitles(3f, "Nah. Waiting 5 seconds won't make it any better.");
        yield return new WaitForSeconds(6f);
        ShowSubtitles(5f, "This new magic cure for depression is trending amongst teenagers.");
        yield return new WaitForSeconds(6f);
        ShowSubtitles(5f, "It's called committing suicide. Consider it. Seriously.");
        yield return new WaitForSeconds(6f);
        ShowSubtitles(5f, "Lol jk i dont care im gonna kill myself anyways");
        // Lets the last line fade out before the next round.
        yield return new WaitForSeconds(3f);
        // Starting a fresh copy loops the schedule; this coroutine then ends.
        StartCoroutine(DemoC());

    }


}
