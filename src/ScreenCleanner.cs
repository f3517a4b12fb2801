/*
 * After waitTime seconds, it sweeps this object to the right at a speed that covers 800 units in
 * time seconds. Each object with a Shatter component that it touches is shattered once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SpriteShatter;
public class ScreenCleanner : MonoBehaviour
{
    List<GameObject> shattered = new List<GameObject>();
    private float speed;
    private float timer;
    public float time;
    public float waitTime = 2;
    void Awake()
    {
        float camWidth = 800;
        // With time 4, the speed is 200 units per second; a time of zero makes the speed infinite.
        speed = camWidth / time;
        StartCoroutine(move());
    }

    IEnumerator move()
    {
        yield return new WaitForSeconds(waitTime);
        while(timer<time)
        {
            timer += Time.deltaTime;
            Vector2 pos = transform.position;
            pos.x +=  speed * Time.deltaTime;
            transform.position = pos;
            yield return null;
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Shatter shatter = collision.gameObject.GetComponent<Shatter>();
        // The list keeps an object from being shattered twice if it enters again or has several
        // colliders.
        if (shatter != null && shattered.Contains(collision.gameObject) == false)
        {
            shattered.Add(collision.gameObject);
            shatter.shatter();
        }
    }
}
