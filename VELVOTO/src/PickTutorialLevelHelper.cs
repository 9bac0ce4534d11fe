/*
 * Moves a hint marker from the beacon to the play button: Awake shows only the beacon marker, and
 * the beacon-selected handler hides it and shows the play button marker.
 */
using UnityEngine;

public class PickTutorialLevelHelper : MonoBehaviour
{
    [SerializeField]
    private GameObject _beaconCarrot;

    [SerializeField]
    private GameObject _playButtonCarrot;

    public void OnBeaconSelected_handler()
    {
        _beaconCarrot.SetActive(false);
        _playButtonCarrot.SetActive(true);
    }


    void Awake()
    {
        _beaconCarrot.SetActive(true);
        _playButtonCarrot.SetActive(false);
    }
}
