using UnityEngine;

/// <summary>
/// 特殊区域
/// </summary>
public class SpecialArea : MonoBehaviour
{
}
