using UnityEngine;

public class doanimacji : MonoBehaviour
{

    public float timeToAdd = 5f;

    private bool isChecked;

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
    
    
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !isChecked)
        {
            isChecked = true;
            // Adds seconds to the same countdown as AddTime but plays no sound or effect.
            gameManager.time += timeToAdd;
            Destroy(gameObject,1);
        }
    }
    
}
