/*
 * Each frame it casts a ray straight down from this object against the Ground layer and stores in
 * isGround whether the hit collider is tagged Ground.
 */
using UnityEngine;

public class GroundChecker : MonoBehaviour
{
	private bool isGround;
	public float length;
	
	public void CheckGrounded()
	{
        int layerMask = LayerMask.GetMask("Ground");

        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector3.down, length, layerMask);
		Debug.DrawRay(transform.position, Vector3.down * length, Color.red);
        if (hit.collider == null)
        {
            // When nothing is hit, it returns early, so isGround keeps its previous value instead
            // of becoming false.
            return;
        }
        Debug.Log(hit.collider.tag);
			if(hit.collider.tag=="Ground")
			{
				isGround = true;
			}
			else if(hit.collider.tag!="Ground")
			{
				isGround = false;
			}
	    
	}

     void Update()
	{
        CheckGrounded();
    }
    
}
