/*
 * Inspector data: a list of areas, each a list of spawn-point GameObjects. GameObjectArray wraps
 * the inner list because Unity does not serialize nested lists directly.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameObjectArray
{
    public List<GameObject> GameObjects = new List<GameObject>();
}

public class SpawnPointHelper : MonoBehaviour
{
    public List<GameObjectArray> SpawnPointsArea = new List<GameObjectArray>();
}
