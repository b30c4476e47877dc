/*
 * In Awake, places quantitykeys copies of keyPrefab under randomly chosen objects tagged
 * transformKey, using each point at most once; in Start, deactivates the listed objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class Gen : MonoBehaviour
{
    public GameObject keyPrefab;
    List<GameObject> _keySpawnPoints = new List<GameObject>();
    List<GameObject> InstantiateGO = new List<GameObject>();
    public GameObject[] deactiveOnStart;
    public int quantitykeys = 4;
    void Awake()
    {
        _keySpawnPoints.AddRange(GameObject.FindGameObjectsWithTag("transformKey"));

        for (int i = 0; i < quantitykeys; i++){
            // Removing the chosen point below keeps picks distinct: with 6 points and 4 keys, two
            // points stay empty. There must be at least quantitykeys points, or the list runs
            // empty and indexing fails.
            int index = Random.Range(0, _keySpawnPoints.Count);
        GameObject key  = Instantiate(keyPrefab);
                   key.transform.SetParent(_keySpawnPoints[index].transform);
                   key.transform.localPosition = Vector3.zero;
            InstantiateGO.Add(key);
            _keySpawnPoints.RemoveAt(index);
        }
    }
    private void Start()
    {
        foreach (GameObject g in deactiveOnStart)
        {
            g.SetActive(false);
        }
    }
}
