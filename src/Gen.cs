using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places keys at random, distinct spawn points tagged "transformKey".
/// </summary>
public class Gen : MonoBehaviour
{
    public GameObject keyPrefab;
    List<GameObject> _transformKeyPrefab = new List<GameObject>();
    List<GameObject> InstantiateGO = new List<GameObject>();
    public GameObject[] deactiveOnStart;
    public int quantitykeys = 4;
    void Awake()
    {
        _transformKeyPrefab.AddRange(GameObject.FindGameObjectsWithTag("transformKey"));

        // Needs at least quantitykeys spawn points; with fewer, Random.Range(0, 0) returns 0 and
        // the index fails once the list runs out.
        for (int i = 0; i < quantitykeys; i++){
            int cnt   = Random.Range(0, _transformKeyPrefab.Count);
        GameObject key  = Instantiate(keyPrefab);
                   key.transform.SetParent(_transformKeyPrefab[cnt].transform);
                   key.transform.localPosition = Vector3.zero;
            InstantiateGO.Add(key);
            // Removing the used point keeps two keys off the same spot.
            _transformKeyPrefab.RemoveAt(cnt);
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
