/*
 * Cycles a Text component through the strings array, showing each for delayTime seconds and
 * wrapping back to the first, until stop is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TextAnimate : MonoBehaviour
{
    public string[] strings;
    public float delayTime;

    Text animatedText;
    bool stop = false;
    int index;

    void Start ()
    {
        stop = false;
        animatedText = GetComponent<Text>();
        index = 0;
        StartCoroutine("Animate");
    }

    IEnumerator Animate()
    {

        while(true)
        {
            // strings must not be empty, since index 0 is read on the first pass.
            animatedText.text = strings[index];
            yield return new WaitForSeconds(delayTime);
            index++;
            
            // stop is checked only after a full delay, so the last string stays on screen when the
            // loop ends.
            if(stop) break;

            // With three strings, index goes 0, 1, 2 and is reset to 0 when it reaches 3.
            if(index >= strings.Length)
                index = 0;

            // Each cycle yields one extra frame, so a string stays on screen for delayTime plus
            // one frame.
            yield return null;
        }
        
    }
}
