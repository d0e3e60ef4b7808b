/*
 * Half a second after Start, statically batches this object's hierarchy and, if dontDestoy is set,
 * keeps it across scene loads. The "clear" context-menu entry strips EvolvePrefab components from
 * this object and its children.
 */
using UnityEngine;
using PrefabEvolution;

public class BatchScene : MonoBehaviour
{
    public bool dontDestoy;

	// Use this for initialization
	void Start () 
    {
        Invoke("Batch", 0.5f);
	}

    void Batch()
    {
        // This object is used as the root, so its child meshes are combined.
        StaticBatchingUtility.Combine(gameObject);

        if (dontDestoy)
        {
            Object.DontDestroyOnLoad(this.gameObject);
        }

    }
    [ContextMenu("clear")]
    void ClearPre()
    {
        EvolvePrefab[] preList = transform.GetComponentsInChildren<EvolvePrefab>();

        for(int i=0;i<preList.Length;++i)
        {
            // DestroyImmediate is used because the menu entry also runs in edit mode.
            DestroyImmediate(preList[i]);
        }

    }
}
