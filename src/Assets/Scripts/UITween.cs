/*
 * Shows or hides a named element by toggling its own active flag. The static calls search every
 * UITween, including inactive ones, and act on all whose tweenName matches, so one name can drive
 * several objects and an unmatched name does nothing. The SetTween variants forward to them
 * unchanged.
 */
using UnityEngine;

/// <summary>
/// 有名字的界面元素: 显示/隐藏, 按名字控制同名的全部元素(隐藏的也算)
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public static void ShowTween(string name)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>(true))
        {
            if (tween.tweenName == name)
            {
                tween.Show();
            }
        }
    }

    public static void HideTween(string name)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>(true))
        {
            if (tween.tweenName == name)
            {
                tween.Hide();
            }
        }
    }

    /// <summary>
    /// 直接设为显示状态
    /// </summary>
    public static void SetTweenShow(string name)
    {
        ShowTween(name);
    }

    /// <summary>
    /// 直接设为隐藏状态
    /// </summary>
    public static void SetTweenHide(string name)
    {
        HideTween(name);
    }
}
