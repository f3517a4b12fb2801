/*
 * On the player's first contact, the platform sinks one unit over ten frames and waits half a
 * second. It then becomes a trigger so it stops holding anything up, fades its sprite out over
 * about a second, and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class onetimeplatform : MonoBehaviour
{
    private bool touched;
    /// <summary>
    /// The player's first contact starts a vanish.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.gameObject.tag == "Player" && !touched)
		{
			touched = true;
			StartCoroutine(vanish());
		}
		
	}

	IEnumerator vanish()
	{
		for(int i=0;i<10;i++)
		{
			Vector3 v = transform.position;
			v.y -= 0.1f;
			transform.position = v;
			yield return null;
		}
		
		SpriteRenderer sp = GetComponent<SpriteRenderer>();
		yield return new WaitForSeconds(0.5f);
		// As a trigger the collider no longer blocks bodies, so the player falls through while the
		// sprite fades.
		GetComponent<Collider2D>().isTrigger = true;
		
		Color c = sp.color;
		while(c.a>0)
		{
			c.a -= Time.deltaTime;
			sp.color = c;
			yield return null;
		}
		Destroy(gameObject);
	}
}
