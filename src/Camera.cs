/*
 * Makes the camera trail the Player-tagged object at the distance offset, easing toward it each
 * physics step, then aiming at it and tilting by lookup degrees.
 */
using UnityEngine;

public class Camera : MonoBehaviour
{
    public Vector3 distance;
    public float cameraValue;

    public float lookup = 15;
    private GameObject ball;

    private void Start()
    {
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = 144; 

        ball = GameObject.FindGameObjectWithTag("Player");
    }

    private void Update()
    {
    }

    private void FixedUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, ball.transform.position + distance, cameraValue*Time.deltaTime);
        
        transform.LookAt(ball.transform.position);
        
        transform.Rotate(-lookup, 0, 0);
    }
    
    
    
}
