/*
 * Moves the player ball by turning the Horizontal and Vertical axes into forces along x and z. It
 * also applies a braking force against motion on each axis. When the ball falls below y = -20, it
 * restarts the level through GameManager.
 */
using UnityEngine;

public class Sphere : MonoBehaviour
{
   
    public float speed;
    public float maxAngularVelocity;
    public float powerOfBrakes = 15f;
    
    #region Privates

    private Rigidbody rb;

    private GameManager gameManager;

   
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // Raising the Rigidbody's angular velocity cap lets the ball spin fast enough to roll at
        // higher speeds.
        rb.maxAngularVelocity = maxAngularVelocity;

        gameManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();

    }

    // Update is called once per frame
    void Update()
    {
    }
    
    private void FixedUpdate()
    {
        float movementHorizontal = Input.GetAxis("Horizontal");

        if (movementHorizontal != 0)
        {
            rb.AddForce(movementHorizontal * Time.deltaTime * speed, 0, 0);
        }

        float movementVertical = Input.GetAxis("Vertical");

        if (movementVertical != 0)
        {
            rb.AddForce(0, 0, movementVertical * Time.deltaTime * speed);
        }

        if (rb.velocity != Vector3.zero)
        {

            // Brakes push against the sign of each axis. An axis component of exactly zero counts
            // as non-positive and is pushed toward +, and the whole block is skipped only when the
            // full velocity is exactly zero.
            if (rb.velocity.x > 0)
            {
                rb.AddForce(-1f*Time.deltaTime*powerOfBrakes,0,0);
            }
            else
            {
                rb.AddForce(1f * Time.deltaTime * powerOfBrakes , 0, 0);
            }

            if (rb.velocity.z > 0)
            {
                rb.AddForce(0,0, -1f* Time.deltaTime * powerOfBrakes);
            }
            else
            {
                rb.AddForce(0,0, 1f*Time.deltaTime*powerOfBrakes);
            }
            
        }


        if (transform.position.y < -20f)
        {
            gameManager.RestartTheLevel();
        }
    }
}
