// Stand-in for PrefabEvolution's EvolvePrefab: the editor-only marker of a nested prefab.
using UnityEngine;

namespace PrefabEvolution
{
    public class EvolvePrefab : MonoBehaviour { }
}
