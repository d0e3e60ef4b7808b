using UnityEngine;

/// <summary>
/// 派对巴士
/// </summary>
public class PartyBus : MonoBehaviour
{
}
