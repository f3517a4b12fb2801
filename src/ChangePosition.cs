/*
 * Moves this object to another transform's position, or multiplies its current scale by a factor
 * so that repeated calls compound.
 */
using UnityEngine;

public class ChangePosition : MonoBehaviour
{
    public void ChangeThePosition(Transform pos)
    {
        transform.position = pos.position;
    }
	public void LoveChange(float scale)
    {
        transform.localScale = transform.localScale*scale;
    }
}
