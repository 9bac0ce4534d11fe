/*
 * Asset holding four level-beacon icons, one per level kind, created from the editor's Create menu
 * under "Beacon Customization".
 */
using UnityEngine;

[CreateAssetMenu(fileName="LevelBeaconCustomData", menuName = "Beacon Customization", order = 101)]
public class LevelBeaconCustomizationScriptableObject : ScriptableObject
{
    public Sprite GameplayIcon;
    public Sprite TutorialIcon;
    public Sprite SecretIcon;
    public Sprite BossIcon;
}
