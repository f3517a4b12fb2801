/*
 * Ends the game when the player enters this trigger. The player loses control and is set to a
 * grounded, non-running animation, the follower's "end" animation starts, and the hug object is
 * activated nine seconds later.
 */
using UnityEngine;

public class FinalCutscene : MonoBehaviour
{
	public Animator follower;
	public GameObject cleaner;
	public GameObject hug;
    private void OnTriggerEnter2D(Collider2D collision)
    {
    	if(collision.tag=="Player")
    	{
    		collision.gameObject.GetComponent<PlayerController>().enabledControl=false;
    		collision.gameObject.GetComponent<Animator>().SetBool("Run",false);
            collision.gameObject.GetComponent<Animator>().SetBool("Grounded", true);
            endgame();
		}
    }

    public void endgame()
    {
        follower.SetTrigger("end");
    	Invoke("enableHug",9);
    }

    void enableHug()
    {
      hug.SetActive(true);
    }

    public void reload()
    {
      // Loads the scene at build index 0.
      Application.LoadLevel(0);
    }
}
