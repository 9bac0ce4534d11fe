/*
 * Legal information panel: reports cancel to listeners as ID 1, matching ButtonType.Cancel, and
 * opens an external privacy page.
 */
using UnityEngine;

public class LegalInformationPanel : DefaultPanel
{
	public enum ButtonType
	{
		None,
		Cancel
	}

	public void OnCancelButton()
	{
		this.OnPanelButtonClicked(1);
	}

	public void OpenURL()
	{
		Application.OpenURL("http://www.breakfast-brand.example/en_US/privacy-policy.html");
	}
}
