using UnityEngine;

public class WinController : MonoBehaviour
{
    public Collider ball;
    
    private GameManager gameManager;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
    }


    void OnTriggerEnter(Collider other)
    {
        // The win trigger sends the player to the next level, which also saves progress.
        if (other.CompareTag("Player"))
        {
            Debug.Log("ee");

            gameManager.NextLevel();
        }
        
        
    }
}
