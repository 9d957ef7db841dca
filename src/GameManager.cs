/*
 * Runs a level's countdown and its scene flow; other scripts add to the public time field. Update
 * subtracts frame time, shows the result, and drops Time.timeScale to slowMovesPercentage once
 * time falls below slowTimeSeconds. It restores the scale if time climbs back and reloads the
 * scene at zero. NextLevel stores progress under "level" in PlayerPrefs and loads the next build
 * index, or scene 0 after the last.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    [Header("Ball settings")]
    public GameObject ballPrefab;

    public Transform startPosition;
    
    [Header("Time settings")]
    public TextMeshProUGUI timeText;

    public TextMeshProUGUI boostText;
    
    public float time;

    public float slowTimeSeconds;

    public float slowMovesPercentage;

    private AudioSource audioSource;

    private SoundManager soundManager;

    void Awake()
    {   
    }
    void Start()
    {
        Cursor.visible = false;

        Time.timeScale = 1;
        
        audioSource = GetComponent<AudioSource>();

        soundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }
        
        

        time -= Time.deltaTime;
        timeText.text = "Time: " + string.Format("{0:0.0}", time) ;

        // Checking timeScale makes each branch fire once per crossing, so the alarm plays only on
        // entering the slow phase.
        if (time < slowTimeSeconds && Time.timeScale >= 1)
        {
            Time.timeScale = slowMovesPercentage;
            timeText.enableVertexGradient = false;
            timeText.color = Color.red;
            audioSource.Play();
        }
        else if(time >= slowTimeSeconds && Time.timeScale < 1)
        {
            Time.timeScale = 1;
            timeText.enableVertexGradient = true;
            timeText.color = Color.white;
        }

        if (time <= 0)
        {
            RestartTheLevel();
        }
    }

    public void RestartTheLevel()
    {
        soundManager.PlaySound(SoundManager.Sounds.RestartLVL);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void NextLevel()
    {
        var currentLevel = SceneManager.GetActiveScene().buildIndex;
        soundManager.PlaySound(SoundManager.Sounds.NextLVL);

        // This only raises the stored value, so replaying an earlier level never lowers it;
        // finishing build index 2 stores 3.
        if (PlayerPrefs.GetInt("level",1) < currentLevel + 1)
        {
            PlayerPrefs.SetInt("level", currentLevel + 1);
        }

        if (SceneManager.sceneCountInBuildSettings > currentLevel + 1)
        {
            SceneManager.LoadScene(currentLevel + 1);
        }
        else
        {
            SceneManager.LoadScene(0);
        }
    }
}
