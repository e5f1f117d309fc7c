/*
 * A left click loads the GameScenes scene, while the shared exit counter is reset to zero every
 * frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSeane : MonoBehaviour
{
    private IhenControler ihenController;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            SceneManager.LoadScene("GameScenes");
        }
        IhenControler.exit = 0;
    }
}
