/*
 * Starting in Awake and running for the object's lifetime, it spawns a random rain prefab every
 * 1/frequency seconds. Each drop appears at a random x between the two bound transforms, at this
 * object's y, with z set to 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rainmaker : MonoBehaviour
{
    public List<GameObject> rainTemplate;
    public Transform bound1;
    public Transform bound2;
    public float frequency;
    private Vector2 pos;
    void Awake()
    {
        StartCoroutine(raining());
    }

    IEnumerator raining()
    {
        while (true)
        {
            // A frequency of 2 gives one drop every 0.5 seconds.
            yield return new WaitForSeconds(1 / frequency);
            Vector3 pos = transform.position;
            pos.x = Random.Range(bound1.position.x, bound2.position.x);
            pos.z = 4;
            GameObject go = rainTemplate[Random.Range(0, rainTemplate.Count)];
            GameObject _go = Instantiate(go);
            _go.transform.position = pos;
        }
    }
}
