/*
 * Holds the shared note panel and the pool of note numbers. Start fills docsNum with 1 to N, one
 * number per Docs in the scene; three notes give [1,2,3]. It also resets the read count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DocsCount : MonoBehaviour
{
    public int count;
    public GameObject DocsUI;
    public Text TextDocsUI;
    public GameObject ButtonDocsClose;
    public List<Docs> docs = new List<Docs>();
    public List<int> docsNum = new List<int>();

    void Start () {
        count = 0;
        docs.AddRange(FindObjectsOfType<Docs>());
        for (int i = 0; i < docs.Count; i++)
        {
            docsNum.Add(i + 1);
        }
    }
}
