/*
 * Cycles a UI text through one, two and three dots, changing it once every _updateDelay seconds,
 * for twenty changes and then stops.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class AnimatedDotText : MonoBehaviour
{
    private const string one_dot = ".";
    private const string two_dot = "..";
    private const string three_dot = "...";



    int dotCount = 1;
    [SerializeField]
    Text _dotText;

    [SerializeField]
    float _updateDelay = 2.8f;

    /// <summary>
    /// Unity runs Start as a coroutine because it returns IEnumerator, so the first change appears
    /// only after one full delay.
    /// </summary>
    public IEnumerator Start()
    {
        int count = 20;
        while (count > 0)
        {
            yield return new WaitForSeconds(_updateDelay);
            if (dotCount == 1)
            {
                _dotText.text = one_dot;
            }
            else if (dotCount == 2)
            {
                _dotText.text = two_dot;
            }
            else if (dotCount == 3)
            {
                _dotText.text = three_dot;
                
            }

            dotCount++;
            // dotCount goes 1, 2, 3 and wraps back to 1, so the twentieth change leaves two dots
            // showing.
            if (dotCount == 4)
            {
                dotCount = 1;
            }

            count--;
        }


    }
}
