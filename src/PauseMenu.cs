using UnityEngine;
using UnityEngine.SceneManagement;
using Tianti;

public class PauseMenu : MonoBehaviour
{
    public GameObject PausePanel;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // On Android the back key reports as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PausePanel.SetActive(true);
        }
    }

    public void Quit()
    {
        // The build index is read before LoadScene, which changes the active scene.
        AppLogger.onSubEnd(SceneManager.GetActiveScene().buildIndex.ToString());
        SceneManager.LoadScene(0);
    }

    public void Resume()
    {
        PausePanel.SetActive(false);
    }
}
