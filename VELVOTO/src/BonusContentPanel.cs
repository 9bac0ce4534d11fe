/*
 * A DefaultPanel that only declares the button codes None and Ok.
 */
using UnityEngine;

public class BonusContentPanel : DefaultPanel
{
    public enum ButtonType
    {
        None,
        Ok
    }

}
