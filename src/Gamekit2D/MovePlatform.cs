/*
 * Shuttles a platform back and forth between two waypoints at a constant speed. isTurn false means
 * it is heading for wayPoint[0], and it switches target once within one unit horizontally of the
 * current one.
 */
using UnityEngine;
namespace Gamekit2D
{
    public class MovePlatform : MonoBehaviour
{
    public Transform[] wayPoint;
    public float speed;
    private bool isTurn;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(!isTurn)
		{
			// MoveTowards moves at most speed units per second and never overshoots the target.
			transform.position = Vector3.MoveTowards(transform.position, wayPoint[0].position, Time.deltaTime * speed);
			if(Mathf.Abs(transform.position.x-wayPoint[0].position.x)<=1)
			{
				isTurn = !isTurn;
			}
		} 
		else
		{
			transform.position = Vector3.MoveTowards(transform.position, wayPoint[1].position, Time.deltaTime * speed);
			if(Mathf.Abs(transform.position.x-wayPoint[1].position.x)<=1)
			{
				isTurn = !isTurn;
			}
		}         
    }

     public void TurnTo()
		{
			
		}
		
		public void Moving()
		{
			
		}
}
}
