using UnityEngine;

public class AddTime : MonoBehaviour
{
    private float objectSpeed = 15;

    private float timeToAdd = 5f;
    public AudioClip bonusAudio;

    public GameObject bonusParticle;
    private bool isChecked;

    private GameManager gameManager;

    private SoundManager sm;
    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();

        sm = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0,objectSpeed * Time.deltaTime,0);

        transform.Rotate(0,objectSpeed * Time.deltaTime,0);

        if (isChecked)
        {
            slowlyScale();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !isChecked)
        {
            // The faster spin speeds up the rotation in Update for the half second before the
            // object is destroyed.
            objectSpeed = 600;
            // Adds to the shared countdown, so a pickup also pulls the clock back out of slow
            // motion once it rises to slowTimeSeconds or above.
            gameManager.time += timeToAdd;
            isChecked = true;
            Instantiate(bonusParticle, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.identity);
            sm.PlaySound(SoundManager.Sounds.Bonus);
            
            Destroy(gameObject,0.5f);
        }
    }

    void slowlyScale()
    {
        // Each frame closes ten times deltaTime of the gap to zero, so it shrinks quickly but
        // never quite reaches it before destruction.
        float scale = Mathf.Lerp(transform.localScale.y, 0, Time.deltaTime*10f );

        
        transform.localScale = new Vector3(scale, scale, scale);

        
        // Drifts the pickup upward toward a local height of 10 while it shrinks.
        float height = Mathf.Lerp(transform.localPosition.y, 10, Time.deltaTime);
        
        transform.localPosition = new Vector3(transform.localPosition.x, height, transform.localPosition.z);
    }
}
