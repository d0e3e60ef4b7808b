/*
 * LoadScene keeps the target in a static field and opens the loading scene; a Loading component in
 * that scene loads the target in Start.
 */
using UnityEngine;

/// <summary>
/// 加载场景: 先进加载场景, 再由它加载目标场景
/// </summary>
public class Loading : MonoBehaviour
{
    public static string nextScene;

    public static void LoadScene(string scene, string loadingScene)
    {
        nextScene = scene;
        Application.LoadLevel(loadingScene);
    }

    void Start()
    {
        Application.LoadLevel(nextScene);
    }
}
