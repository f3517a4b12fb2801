/*
 * Declares a component whose OnEnable hook has an empty body.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour
{

    void OnEnable()
    {
        
    }
}
