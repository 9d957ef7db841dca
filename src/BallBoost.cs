/*
 * Runs a cooldown for a one-shot impulse boost on the ball and shows its state in a label. Update
 * counts time up and arms a flag on Space only if the ball is moving. FixedUpdate consumes the
 * flag, applies the impulse and resets time to zero, which starts the next cooldown.
 */
using TMPro;
using UnityEngine;

public class BallBoost : MonoBehaviour
{
    public float breakTime = 5f;

    public TextMeshProUGUI boostAvailability;
    
    private float time;
    
    private Rigidbody rb;

    private bool boostActivated;
    
    void Start()
    {
        // Starting at breakTime makes the boost available from the first frame.
        time = breakTime;
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;

        if (time >= breakTime)
        {
            boostAvailability.enableVertexGradient = true;
            boostAvailability.color = Color.white;
            boostAvailability.text = "BOOST AVAILABLE";
        }
        else
        {
            boostAvailability.text = "BOOST ACTIVATED ("+ string.Format("{0:0.0}", (breakTime - time)) +"s)";
        }
       

        if (Input.GetKeyDown(KeyCode.Space) && time >= breakTime)
        {
            if (rb.velocity.normalized != Vector3.zero)
            {
                boostActivated = true;
            }
        }
    }

    private void FixedUpdate()
    {
        if (boostActivated)
        {
            // The normalized velocity gives a one-unit impulse along the current direction of
            // travel, whatever the speed.
            rb.AddForce(rb.velocity.normalized, ForceMode.Impulse);
            Debug.Log("boost");
            boostActivated = false;
            time = 0f;
            boostAvailability.enableVertexGradient = false;
            boostAvailability.color = Color.red;

        }
    }
}
