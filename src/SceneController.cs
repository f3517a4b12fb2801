/*
 * Keeps a single scene manager alive across scene loads by using a static flag. It plays sound
 * effects for other scripts and opens or closes a panel under the Canvas object. The J key
 * triggers the RightBoundary skip, and R returns to scene 0.
 */
using UnityEngine;

public class SceneController : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scene loads: the first instance sets it, and every later copy
    /// destroys itself when enabled.
    /// </summary>
    static bool created = false;

    GameObject lastLevel;
    AudioSource audio;
    public AudioClip deathSound, jumpSound, camSound;
    
    void OnEnable()
    {
            if(!created)
        {
            // Only the surviving instance fetches its AudioSource; copies never set audio.
            audio = GetComponent<AudioSource>();
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
           
    }

    public void playDeathSound()
    {
        // All sounds share one AudioSource, so starting a new clip cuts off the one already
        // playing.
        audio.clip = deathSound;
        audio.Play();
    }

    public void playJumpSound()
    {
        audio.clip = jumpSound;
        audio.Play();
    }

    public void playCamSound()
    {
        audio.clip = camSound;
        audio.Play();
    }

    public void startGame()
    {
        Application.LoadLevel(1);
    }

    public void openAbout()
    {
        GameObject.Find("Canvas").GetComponent<Transform>().GetChild(1).gameObject.SetActive(true);
    }

    public void closeAbout()
    {
        GameObject.Find("Canvas").GetComponent<Transform>().GetChild(1).gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.J))
        {
            // This throws if the current scene has no object named RightBoundary.
            GameObject.Find("RightBoundary").GetComponent<RightBoundary>().hackToNextLevel();
        }

        if(Input.GetKeyDown(KeyCode.R))
        {
            Application.LoadLevel(0);
        }
    }
}
