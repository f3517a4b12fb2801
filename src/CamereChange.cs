/*
 * Forwards 2D trigger enter and exit events to UnityEvents assigned in the inspector, and skips
 * them while the component is disabled. Subclasses can override the two protected hooks to react
 * differently to the collider that entered or left.
 */
using UnityEngine;
using UnityEngine.Events;

public class CamereChange : MonoBehaviour
{
    public UnityEvent OnEnter;
    public UnityEvent OnExit;
    /// <summary>
    /// The code here never reads this mask, so colliders on any layer raise the events.
    /// </summary>
    public LayerMask layers;
    void Start(){

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (enabled == false)
            return;
        ExecuteOnEnter(other);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (enabled == false)
            return;
        ExecuteOnExit(other);
    }

    protected virtual void ExecuteOnEnter(Collider2D other)
    {
        OnEnter.Invoke();
    }

    protected virtual void ExecuteOnExit(Collider2D other)
    {
        OnExit.Invoke();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
