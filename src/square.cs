/*
 * Drives the player: arrow keys move it sideways and switch the run animation, and collisions,
 * checked by tag, change HP, play sounds and record which floor it is standing on. HP changes go
 * through HPcontrol, which caps HP at 10 and then redraws the bar of child objects under HPLINE.
 * Touching a heart adds HP and shows one of three messages. Every frame also advances a timer that
 * raises the score by one after each two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Square : MonoBehaviour
{
    [SerializeField]private GameObject HPLINE;
    [SerializeField]private Text scoretext;
    [SerializeField]private Text lyt_text;
    private float speed = 20f;
    Color c = new Color(255f,255f,255f,0f);
    [SerializeField]
    private int HP = 10;
    private int score;
    private int lyt;
    private float scoretime;
    private GameObject stand;
    [SerializeField]private GameObject heart;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("SUCCESS PLAY1");
        score = 0;
        scoretime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // If both arrows are held, right wins because left is only checked in the else branch.
        if(Input.GetKey(KeyCode.RightArrow))
            {
                

                transform.Translate(speed * Time.deltaTime, 0, 0);
                GetComponent<SpriteRenderer>().flipX = false;

                GetComponent<Animator>().SetBool("run",true);
            }
        else if(Input.GetKey(KeyCode.LeftArrow))
            {
                

                transform.Translate(- speed * Time.deltaTime, 0, 0);
                GetComponent<SpriteRenderer>().flipX = true;

                GetComponent<Animator>().SetBool("run",true);
            }else
            GetComponent<Animator>().SetBool("run",false);

                // Runs every frame, whatever key is held.
                score_control() ;
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "floor")
        {
            Debug.Log("碰到");
            // Exact equality means only a contact whose normal points straight up, a landing on
            // top, records the floor; side hits leave stand unchanged.
            if(other.contacts[0].normal == new Vector2(0,1))
            {
                stand = other.gameObject;
            }
            other.gameObject.GetComponent<AudioSource>().Play();
        }
        else if(other.gameObject.tag == "sting")
        {
            if(other.contacts[0].normal == new Vector2(0,1))
            {
                stand = other.gameObject;
            }
            HPcontrol(-3);
            GetComponent<Animator>().SetTrigger("hurt");
            other.gameObject.GetComponent<AudioSource>().Play();
        }
        else if(other.gameObject.tag == "upsting")
        {
            Debug.Log("碰到天花板");
            // Turning off the standing floor's collider makes the player drop through it after
            // hitting the ceiling spikes; stand is null until the first landing.
            if(stand != null)
            stand.GetComponent<BoxCollider2D>().enabled = false;
            HPcontrol(-3);
            GetComponent<Animator>().SetTrigger("hurt");
            other.gameObject.GetComponent<AudioSource>().Play();
        }else if(other.gameObject.tag == "heart")
        {
            Debug.Log("小美我愛你");
            // The integer overload excludes 4, so this gives 1 to 3.
            lyt = Random.Range(1,4);
            lytext(lyt);
            HPcontrol(2);
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "border")
        {
            Debug.Log("超出邊界");
        }
        // Plays for every trigger entered, not just the border.
        GetComponent<AudioSource>().Play();
    }
    private void HPcontrol(int n)
    {
        // Only the top is clamped: 2 minus 3 gives -1, which plays the sound and hides the whole
        // bar.
        HP += n;
        if(HP > 10)
        {
            HP = 10;
        }
        else if(HP < 1)
        {
            GetComponent<AudioSource>().Play();
        }
        updatehp();

    }
    private void updatehp()
    {
        // Child i stays visible while HP > i, so HP 7 shows children 0 to 6.
        for(int i = 0 ; i<HPLINE.transform.childCount;i++)
        {
            if(HP > i)
            {
                HPLINE.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            HPLINE.transform.GetChild(i).gameObject.SetActive(false);
        }

    }
    private void score_control()
    {
        scoretime += Time.deltaTime;
        if(scoretime > 2)
        {
            score += 1;
            // Resetting to zero, rather than subtracting 2, drops the time past 2 seconds.
            scoretime = 0;
            scoretext.text = "地下"+score.ToString() +"層";
        }

    }
    private void lytext(int n)
    {
        switch(n)
        {
            case 1:lyt_text.text = "陳小美我愛你"; break;
            case 2: lyt_text.text = "撒啷嘿呦"; break;
            case 3: lyt_text.text = "你家的乖狗狗男友愛你~"; break;
            default:lyt_text.text = "想你了親愛的"; break;
        }
    }
}
