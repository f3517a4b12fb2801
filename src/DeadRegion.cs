/*
 * Kills the player on trigger or collision contact. It plays the death sound through the tagged
 * SceneController when one exists, freezes the player in its hurt animation, and reloads the
 * current scene 1.5 seconds later.
 */
using UnityEngine;

public class DeadRegion : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag =="Player")
        {
            death(collision.gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            death(collision.gameObject);
        }
    }

    void death(GameObject player)
    {
        // If no object carries the tag, only the sound is skipped and the rest of the death
        // sequence still runs.
        if(GameObject.FindGameObjectWithTag("Scenemanager")!=null)
        {
            GameObject.FindGameObjectWithTag("Scenemanager").GetComponent<SceneController>().playDeathSound();
        }
        player.GetComponent<Animator>().SetTrigger("Hurt");
        player.GetComponent<PlayerController>().enabledControl = false;
        // Zero gravity and zero velocity hold the body in place while the hurt animation plays
        // until the reload.
        player.GetComponent<Rigidbody2D>().gravityScale = 0;
        player.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        Invoke("reload", 1.5f);
    }

    void reload()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
