/// <summary>
/// Panel type that adds no members to PanelBase.
/// </summary>
public class VRSettingsMainPanel : PanelBase
{
}
