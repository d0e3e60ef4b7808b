/*
 * Fades over twice duration in unscaled time, so it still runs when timeScale is 0. Alpha rises
 * from 0 to 1 across the first duration and falls back across the second: duration 1 at elapsed
 * 0.5 gives 0.5. At full black the callback runs and the scene loads through Loading, each only
 * once because both are then cleared; the object destroys itself at 2·duration.
 */
using UnityEngine;

/// <summary>
/// 黑屏渐变: 变黑时回调或加载场景, 再变亮
/// </summary>
public class FadeEffect : MonoBehaviour
{
    public float duration;
    public float alpha;
    System.Action callback;
    string scene;
    float elapsed;

    public static void DoFade(float duration, System.Action callback, string scene, int fadeType)
    {
        FadeEffect fade = new GameObject("FadeEffect").AddComponent<FadeEffect>();
        fade.duration = duration;
        fade.callback = callback;
        fade.scene = scene;
    }

    void Update()
    {
        elapsed += Time.unscaledDeltaTime;
        alpha = Mathf.Clamp01(1 - Mathf.Abs(elapsed / duration - 1));
        if (elapsed >= duration && (callback != null || !string.IsNullOrEmpty(scene)))
        {
            if (callback != null)
            {
                callback();
            }
            if (!string.IsNullOrEmpty(scene))
            {
                Loading.LoadScene(scene, "Loading");
            }
            callback = null;
            scene = null;
        }
        if (elapsed >= duration * 2)
        {
            Destroy(gameObject);
        }
    }
}
