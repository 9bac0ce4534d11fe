/*
 * A DefaultPanel subclass that adds nothing, so all of its behavior comes from DefaultPanel.
 */
using UnityEngine;

public class ContentRevealPanel : DefaultPanel
{

}
