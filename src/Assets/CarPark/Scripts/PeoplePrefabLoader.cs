/*
 * Clones one random prefab at the position with no rotation. Integer Random.Range excludes its
 * upper bound, so indices run from 0 to Length - 1.
 */
using UnityEngine;

/// <summary>
/// 乘客预制体加载器
/// </summary>
public class PeoplePrefabLoader : MonoBehaviour
{
    public GameObject[] peoplePrefabs;

    public DancePeople CreatePeople(Vector3 position)
    {
        GameObject people = Instantiate(peoplePrefabs[Random.Range(0, peoplePrefabs.Length)], position, Quaternion.identity);
        return people.GetComponent<DancePeople>();
    }
}
