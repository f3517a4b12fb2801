/*
 * Public methods for reloading scene 0 and for playing the camera sound of the tagged
 * SceneController.
 */
using UnityEngine;

public class reload : MonoBehaviour
{
    public void reloadGame()
    {
        Application.LoadLevel(0);
    }

    public void playCamSound()
    {
        GameObject.FindGameObjectWithTag("Scenemanager").GetComponent<SceneController>().playCamSound();
    }
}
