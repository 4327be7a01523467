using UnityEngine;

public class floor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(0, 5 * Time.deltaTime, 0);
        // Past height 16 the platform is removed and exactly one replacement spawned, keeping the
        // platform count steady.
        if(transform.position.y > 16)
        {
            Destroy(gameObject);
            transform.parent.GetComponent<floormanager>().spawnfloor();
        }
    }
}
