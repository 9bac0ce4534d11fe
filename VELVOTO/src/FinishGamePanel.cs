/*
 * Shows or hides a game-over image on a panel, starting hidden when the panel wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishGamePanel : PanelBase {

    [SerializeField] private Image _gameOverImage;

	// Use this for initialization
	void Awake ()
    {
        _gameOverImage.gameObject.SetActive(false);
    }
    public void SetFinishGameVisibility(bool visibility)
    {
        _gameOverImage.gameObject.SetActive(visibility);
    }
}
