using UnityEngine;
using UnityEngine.SceneManagement;
public class StartScene : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Loads the scene named "main", which must be in the build settings.
    /// </summary>
    public void FadeOutEnd()
    {
        SceneManager.LoadScene("main");
    }
}
