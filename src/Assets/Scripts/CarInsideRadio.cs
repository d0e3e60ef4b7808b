using UnityEngine;

/// <summary>
/// 车内收音机: 换台时播放动画
/// </summary>
public class CarInsideRadio : MonoBehaviour
{
    public void StartPlay()
    {
        GetComponent<Animator>().SetTrigger("Play");
    }
}
