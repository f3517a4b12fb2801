/*
 * A companion that trails the player and fades with its distance to the ScreenCleaner object.
 * Update moves it toward the player, turns it to face the player and sets its alpha each frame.
 * enableShatter and endgame are public hooks: endgame stops Update and fades both the follower's
 * and the player's sprite colours to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Follower : MonoBehaviour
{
	public Transform player;
    public float speed;
    public GameObject finalCleanner;
    private GameObject cleaner;
	private SpriteRenderer sr;
	private float diff;
	private float safeDistance=30;
	private float followDistance = 5;
    // Start is called before the first frame update
    void Start()
    {
    	cleaner = GameObject.Find("ScreenCleaner");
    	sr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
    	
    	diff = transform.position.x - player.position.x;
    	diff = Mathf.Abs(diff);
    	// It follows when more than 5 units away horizontally, or whenever the heights differ at
    	// all.
    	if(diff>followDistance||transform.position.y!=player.position.y)
    	{
    		// Each frame the lerp covers a fraction of the remaining gap, so the approach slows as
    		// it closes in. With speed 2 at 60 fps, that is about 3.3% of the gap per frame.
    		transform.position = Vector3.Lerp(transform.position, player.position, Time.deltaTime * speed);
    	}
    	if(transform.position.x>player.position.x)
    	{
    		GetComponent<SpriteRenderer>().flipX = true;
    	}
    	else
    	{
    		GetComponent<SpriteRenderer>().flipX = false;
    	}
    	if(cleaner!=null)
    	{
    		Transform target = cleaner.GetComponent<Transform>();
    		diff = transform.position.x - target.position.x;
    		diff = Mathf.Abs(diff);
    		Color c = sr.color;
    		// Alpha grows with horizontal distance from the cleaner. At 15 units it is 0.5, and at
    		// 30 units or more it reaches 1 or beyond.
    		c.a = diff/safeDistance;
    		sr.color = c;
    	}
    	else
    	{
    		Color c = sr.color;
    		c.a = 0.5f;
    		sr.color = c;
    	}    	
    }

    public void enableShatter()
    {
        finalCleanner.SetActive(true);
        player.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
    }

    public void  endgame()
    {
        // Update would set the alpha again each frame, and the fade would never end.
        enabled = false;
        StartCoroutine(fadeout());
    }

    IEnumerator fadeout()
    {

        SpriteRenderer player = GameObject.FindGameObjectWithTag("Player").GetComponent<SpriteRenderer>();
        player.enabled = false;
        SpriteRenderer self = GetComponent<SpriteRenderer>();
        self.enabled = false;
        while(self.color.a>0)
        {
            Color c = self.color;
            // Alpha drops by half a unit per second, so a fully opaque colour reaches zero in
            // about two seconds.
            c.a -= Time.deltaTime/2;
            self.color = c;
            player.color = c;
            yield return null;
        }
            
    }
    
}
