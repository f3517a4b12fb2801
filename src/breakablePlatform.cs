/*
 * On the player's first contact, a breakable platform waits 0.1 seconds and then drops 20 units
 * over 40 frames. A moveable platform instead slides 40 units left over 80 frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Platform reacts to the player's first contact only.
/// </summary>
public class breakablePlatform : MonoBehaviour
{
	public enum Type {breakable, moveable};
	public Type Ptype;
	private bool touched;
  private void OnCollisionEnter2D(Collision2D collision)
  {
    if(collision.gameObject.tag == "Player" && !touched)
    {
      touched = true;
      if(Ptype==Type.breakable)
      	StartCoroutine(fall());
    	else if(Ptype==Type.moveable)
    		StartCoroutine(move());
    }
  }

  IEnumerator move()
  {
    Vector3 pos=transform.position;
    for(int i=0;i<80;i++)
    {
      // The steps are per frame, not per second, so the duration depends on frame rate: at 60 fps
      // the slide takes about 1.3 seconds.
      pos.x-=0.5f;
      transform.position=pos;
      yield return null;
    }
  }

  IEnumerator fall()
  {
    yield return new WaitForSeconds(0.1f);
    Vector3 pos=transform.position;
    for(int i=0;i<40;i++)
    {
      pos.y-=0.5f;
      transform.position=pos;
      yield return null;
    }
  }
}
