/*
 * Scrambles a UI Text into random characters and then settles it left to right into textToShow,
 * repeating every 5 seconds after startTime. An optional outline animation also runs on its own
 * loop. Shuffle sets isShuffling, ShuffleC scrambles each position and hands off to DeshuffleC,
 * and DeshuffleC clears the flag at the end. Repeat calls that arrive mid-animation are ignored.
 * MoveOutlineC slides the outline's x offset to ±300, pauses, and restarts in the opposite
 * direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextShuffleEffect : MonoBehaviour
{
    public string textToShow;
    public float shuffleTime;
    public float startTime;
    public bool isOutlineMoving;

    private Outline outline;
    private bool isShuffling;

    private void Start()
    {
        outline = GetComponent<Outline>();
        InvokeRepeating("Shuffle", startTime, 5f);
        if (isOutlineMoving) MoveOutline();
    }

    private void Update()
    {

    }

    public void MoveOutline()
    {
        StartCoroutine(MoveOutlineC());
    }

    private IEnumerator MoveOutlineC()
    {
        int movementStyle;
        // The direction is opposite to the current offset's sign. For example, x = -300 gives +1,
        // so the first jump goes to -298 and the loop then climbs to 300.
        if (outline.effectDistance.x > 0) movementStyle = -1;
        else movementStyle = 1;
        Debug.Log(movementStyle);
        outline.effectDistance = new Vector2(outline.effectDistance.x + movementStyle * 2, outline.effectDistance.y);
        while (Mathf.Abs(outline.effectDistance.x) < 300f)
        {
            outline.effectDistance = new Vector2(outline.effectDistance.x + movementStyle, outline.effectDistance.y);
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(1f);
        // Restarting re-reads the sign, which is how the outline ping-pongs.
        MoveOutline();
    }

    public void Shuffle()
    {
        if (isShuffling) return;
        isShuffling = true;
        StartCoroutine(ShuffleC());
    }

    private IEnumerator ShuffleC()
    {
        int length = textToShow.Length;
        Text text = GetComponent<Text>();
        string shuffledText = text.text;
        for (int i = 0; i < length; i++)
        {
            // The count is 2 * shuffleTime, compared as a float. For example, shuffleTime 1.5
            // gives 3 random swaps per character, each followed by a 0.005 * shuffleTime second
            // wait.
            for (int j = 0; j < 2 * shuffleTime; j++)
            {
                // Insert then Remove replaces the character at i. The displayed text must be at
                // least textToShow.Length long, or these calls throw.
                shuffledText = shuffledText.Insert(i, GetLetter().ToString());
                shuffledText = shuffledText.Remove(i + 1, 1);
                text.text = shuffledText;
                yield return new WaitForSeconds(0.005f * shuffleTime);
            }
        }
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(DeshuffleC());
    }

    private IEnumerator DeshuffleC()
    {
        int length = textToShow.Length;
        Text text = GetComponent<Text>();
        string shuffledText = text.text;
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < 2 * shuffleTime; j++)
            {
                shuffledText = shuffledText.Insert(i, GetLetter().ToString());
                shuffledText = shuffledText.Remove(i + 1, 1);
                text.text = shuffledText;
                yield return new WaitForSeconds(0.005f * shuffleTime);
            }
            // After its random swaps, position i is fixed to the target character, so the text
            // resolves left to right.
            shuffledText = shuffledText.Insert(i, textToShow[i].ToString());
            shuffledText = shuffledText.Remove(i + 1, 1);
        }
        // Setting the text outright drops any characters beyond textToShow's length.
        text.text = textToShow;
        isShuffling = false;
    }






    public char GetLetter()
    {
        string lettersToChoose = "$%#@!*abcdefghijklmnopqrstuvwxyz" +
          "1234567890?;:ABCDEFGHIJKLMNOPQRSTUVWXYZ^&";
        // The upper bound of the int Range is exclusive, so any character in the pool can be
        // chosen with equal chance.
        int index = Random.Range(0, lettersToChoose.Length);
        return lettersToChoose[index];
    }
}
