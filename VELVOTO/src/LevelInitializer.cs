/*
 * Creates the persistent screen manager the first time the starting scene runs. If no
 * GameManagers-tagged object exists, Start keeps its own GameObject across scene loads. It then
 * creates the screen manager as a tagged child so later runs find it, and fires the first animator
 * transition.
 */
using UnityEngine;

/*
 * Class that only persists throughout the singe game cycle. Doesn't persist across scenes
 */
public class LevelInitializer : MonoBehaviour
{
    [SerializeField]
    private GameObject _screenMangerPrefab;

    [SerializeField]
    private string _firstTransitionName;

    void Start()
    {
        GameObject[] gameManagersInScene = GameObject.FindGameObjectsWithTag("GameManagers");
        if (gameManagersInScene.Length == 0) // First time launching the initial scene
        {
            DontDestroyOnLoad(gameObject);
            GameObject newScreenManager = Instantiate(_screenMangerPrefab) as GameObject;
            if (newScreenManager != null)
            {
                newScreenManager.name = _screenMangerPrefab.name;
                newScreenManager.tag = "GameManagers";
                newScreenManager.transform.SetParent(gameObject.transform);
                Constants.Scene.ResetGameObjectTransform(ref newScreenManager);
            }

            if (!string.IsNullOrEmpty(_firstTransitionName))
            {
                ScreenManager.Instance.TriggerTransitionWithName(_firstTransitionName);
            }
        }
        // Removes only this component; the GameObject and its child screen manager stay.
        Destroy(this);
    }
}
