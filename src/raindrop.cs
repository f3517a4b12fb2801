using UnityEngine;

public class raindrop : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Each drop removes itself after 3 seconds, keeping the count bounded.
        Invoke("destroy",3);
    }

    void destroy()
    {
        Destroy(gameObject);
    }
}
