/*
 * Gives a box from 1 to maxLife hits by the Player, tinting it from startColor at one life to
 * endColor at maxLife, and destroys it at zero. At runtime it tints a per-object material
 * instance. In the editor, OnValidate tints the shared material so edits show outside play mode.
 */
using UnityEngine;

public class DestructBox : MonoBehaviour
{
    public Color startColor;
    public Color endColor;
    public int life;
    public bool isRigidbody;

    private int maxLife = 3;
    private Material material;
    private Rigidbody rb;

    private SoundManager sm;
    
    // Start is called before the first frame update
    void Start()
    {
        

        setMaterialAndLifes();
        setMaterialColor();

        if (isRigidbody)
        {
            rb = gameObject.AddComponent<Rigidbody>();
            rb.mass = 0.2f;
        }
        
        sm = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            sm.PlaySound(SoundManager.Sounds.Box);
            
            
            life--;

            if (life > 0)
            {
                setMaterialColor();
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    void setMaterialColor()
    {
        // With life 2 of maxLife 3, t is 1/2, halfway between the colors. The clamp in both
        // setters keeps t between 0 and 1.
        material.color = Color.Lerp(startColor, endColor, ((life - 1f) / (maxLife - 1f)));
    }

    void setMaterialAndLifes()
    {
        life = Mathf.Clamp(life, 1, maxLife);

        material = GetComponent<MeshRenderer>().material;
    }

    void setMaterialShared()
    {

        life = Mathf.Clamp(life, 1, maxLife);

        material = GetComponent<MeshRenderer>().sharedMaterial;
    }

    void OnValidate()
    {
        setMaterialShared();
        setMaterialColor();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
