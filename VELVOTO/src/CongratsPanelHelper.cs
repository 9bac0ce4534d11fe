/*
 * Spawns one congratulation panel under this object, gives it the current character's display
 * name, and destroys it again on request. Initialize clears the gameplay flag that asked for the
 * panel and resets the warroom selection to Character.Unknown. The spawned CongratsPanel calls
 * Shutdown on this helper when its continue button is pressed, and IsPanelVisible is true only
 * while a spawned panel exists.
 */
using UnityEngine;
using TorbeDor;

public class CongratsPanelHelper : MonoBehaviour
{
    [SerializeField]
    GameObject _congratsPanelPrefab;

    GameObject _spawnedPanel;

    /// <summary>
    /// Unity's null comparison also treats a destroyed panel as null, so this turns false once the
    /// panel is destroyed.
    /// </summary>
    public bool IsPanelVisible
    {
        get { return _spawnedPanel != null; }
    }

    /// <summary>
    /// Also callable from the component's context menu. Calling it again before Shutdown replaces
    /// the stored reference, and the earlier panel is no longer tracked by this helper.
    /// </summary>
    [ContextMenu("Initialize")]
    public void Initialize()
    {
        Singleton<GameplayManager>.Instance.ShowBossDefeatedCongratsWindow = false;

        _spawnedPanel = Instantiate(_congratsPanelPrefab);
        // worldPositionStays is false so the panel takes this object's space, and the local
        // transform is then reset so it sits exactly on this object.
        _spawnedPanel.transform.SetParent(gameObject.transform, false);

        _spawnedPanel.transform.localPosition = Vector3.zero;
        _spawnedPanel.transform.localRotation = Quaternion.identity;
        _spawnedPanel.transform.localScale = Vector3.one;

        // Only three characters map to a display name; any other character leaves charString null.
        string charString = null;

        Character currentChar = Singleton<GameplayManager>.Instance.GetCurrentCharacter();

        switch (currentChar)
        {
            case Character.HeroGuy:
                charString = "Captain America";
                break;
            case Character.SpaceMan:
                charString = "Iron Man";
                break;

            case Character.Cougar:
                charString = "Black Panther";
                break;
        }

        CongratsPanel panel = _spawnedPanel.GetComponent<CongratsPanel>();

        // If the prefab has no CongratsPanel, the panel is spawned without text or a helper link.
        if (panel)
        {
            panel.Initialize(charString, this);
        }

        WarroomManager.ApplySelectedCharacter(Character.Unknown, false);
    }

    [ContextMenu("Shutdown")]
    public void Shutdown()
    {
        // Destroys and forgets the panel; a second call finds null and does nothing.
        if (_spawnedPanel != null)
        {
            Destroy(_spawnedPanel);
            _spawnedPanel = null;
        }
    }
}
