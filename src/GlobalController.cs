/*
 * A global singleton with a static helper that loads a scene by its build index through
 * SceneManager.
 */
using UnityEngine;

public class GlobalController : Singleton<GlobalController>
{
    public static void LoadLevel(int scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
    }
}
