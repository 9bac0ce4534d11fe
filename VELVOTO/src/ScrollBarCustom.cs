/*
 * A Scrollbar whose ChangeValue moves value by a delta; the base Scrollbar keeps value within 0 to
 * 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollBarCustom : Scrollbar
{
    public void ChangeValue(float delta)
    {
        value += delta;
    }
}
