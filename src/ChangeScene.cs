using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Loads a scene once a fade of the given length is over, remembering the scene it left.</summary>
public class ChangeScene : MonoBehaviour
{
    public static string lastSceneName = "";

    public static void StartChange(string sceneName, float fadeTime)
    {
        DOVirtual.DelayedCall(fadeTime, () =>
        {
            lastSceneName = SceneManager.GetActiveScene().name;
            SceneManager.LoadScene(sceneName);
        });
    }
}
