using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Goes to a scene through the loading scene, whose Loading component then loads the target.</summary>
public class Loading : MonoBehaviour
{
    static string targetScene;

    public static void LoadScene(string target, string loadingScene)
    {
        targetScene = target;
        SceneManager.LoadScene(loadingScene);
    }

    void Start()
    {
        SceneManager.LoadScene(targetScene);
    }
}
