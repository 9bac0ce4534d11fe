/*
 * Turns this component's own GameObject on in Show and off in Hide.
 */
using UnityEngine;

public class BackgroundHelper : MonoBehaviour
{
	public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
