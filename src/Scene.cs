using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Loads the gameplay scene from the start screen.
/// </summary>
public class Scene : MonoBehaviour
{

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartGame()
    {
        // The scene named Gameplay must be in the build settings.
        SceneManager.LoadScene("Gameplay");
    }
}
