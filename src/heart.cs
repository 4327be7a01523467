using UnityEngine;

public class heart : MonoBehaviour
{
    private int luck;
    Color c = new Color(255f,255f,255f,0f);
    // Start is called before the first frame update
    void Start()
    {
        // Values 0 to 6; only 3 keeps the heart visible and collidable, about one heart in seven.
        luck = Random.Range(0,7);
        if(luck != 3)
        {
            GetComponent<SpriteRenderer>().color = c;
            GetComponent<CapsuleCollider2D>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Hidden after the first touch so one heart restores health only once.
            GetComponent<SpriteRenderer>().color = c;
            GetComponent<CapsuleCollider2D>().enabled = false;
        }
    }
}
