/*
 * A DefaultPanel that only declares the button codes None, Captain and IronMan.
 */
using UnityEngine;

public class ChooseBonusPanel : DefaultPanel
{
    public enum ButtonType
    {
        None,
        Captain,
        IronMan
    }

}
