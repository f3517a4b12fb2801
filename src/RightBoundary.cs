/*
 * When the player enters this trigger, or when hackToNextLevel is called, one of two things
 * happens. With no next camera it loads scene nextlevel. Otherwise it activates nextCam and
 * deactivates this boundary's parent, moving to the next section within the same scene.
 */
using UnityEngine;

public class RightBoundary : MonoBehaviour
{
    public GameObject nextCam;
    public int nextlevel;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag=="Player")
        {
            if(nextCam==null)
            {
                Application.LoadLevel(nextlevel);
            }
            else
            {
                nextCam.SetActive(true);
                transform.parent.gameObject.SetActive(false);
            }
        }
    }

    public void hackToNextLevel()
    {
        if (nextCam == null)
        {
            Application.LoadLevel(nextlevel);
        }
        else
        {
            nextCam.SetActive(true);
            transform.parent.gameObject.SetActive(false);
        }
    }
}
