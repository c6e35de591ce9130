/*
 * Once _changeScene is true, Update loads the scene at the next build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChange : MonoBehaviour
{
    public bool _changeScene;

    private void Update()
    {
        if (_changeScene)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
