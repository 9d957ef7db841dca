/*
 * Moves a Rigidbody back and forth. Each physics step, a ray from the object along direction
 * decides whether to keep setting its velocity to force or to flip both.
 */
using UnityEngine;

public class MoveBox : MonoBehaviour
{
   
    public Vector3 direction;
    public Vector3 force;


    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void FixedUpdate()
    {
        Debug.DrawRay(transform.position,direction,Color.red,0.1f,false);

        RaycastHit hit;
        if (Physics.Raycast(new Ray(transform.position,direction), out hit))
        {
            // A Floor or Player hit means the path ahead is open. Any other hit, or no hit,
            // reverses. Only direction's x is negated, while force is negated in full.
            if (hit.transform.gameObject.CompareTag("Floor") || hit.transform.gameObject.CompareTag("Player"))
            {
                Move();
            }
            else
            {
                ReverseDirection();
            }
        }
        else
        {
            ReverseDirection();
        }
    }


    void Move()
    {
        transform.GetComponent<Rigidbody>().velocity = force;
    }

    void ReverseDirection()
    {
        direction.x = -direction.x;
        
        ReverseVectors();
    }

    void ReverseVectors()
    {
        force = -force;
    }
}
