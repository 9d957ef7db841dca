/*
 * The constructor sends console output to a StringWriter and calls Boot, which clears objects,
 * saved prefs and scenes, so each test starts in the menu with nothing saved and Sounds can count
 * the "[sound] name" lines printed since. The helpers read the stub engine's static state
 * directly: objects by name, the active build index, the ball's velocity and the first GameManager
 * in play. Timing assertions rest on the 0.02-second frame scaled by Time.timeScale, so 50 frames
 * at full speed make one second.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test plays the example's scenes from a new run, by its typed commands.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        Example.Boot();
    }

    static void Play(params string[] commands) => Array.ForEach(commands, Example.Command);

    static GameObject Named(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name);

    static int Scene => SceneManager.GetActiveScene().buildIndex;

    static Vector3 Ball => Named("Ball").GetComponent<Rigidbody>().velocity;

    static GameManager Game => Example.Find<GameManager>();

    /// <summary>
    /// Counts whole printed lines, so one play of a clip counts once.
    /// </summary>
    int Sounds(string clip) => output.ToString().Split('\n').Count(l => l == "[sound] " + clip);

    /// <summary>
    /// GetChild(0) is the caption that Menu made under each level button.
    /// </summary>
    static TextMeshProUGUI Button(int level) =>
        Example.Find<ButtonManager>(b => b.level == level).transform.GetChild(0).GetComponent<TextMeshProUGUI>();

    [Fact]
    public void MenuShowsTheLevelsBySavedProgress()
    {
        Assert.Equal(Color.white, Button(1).color);
        Assert.Equal(Color.gray, Button(2).color);
        Assert.False(Button(2).transform.parent.GetComponent<Button>().interactable);
        PlayerPrefs.SetInt("level", 2);
        // The menu reads progress as it is built, so after saving it is left through level 1 and
        // rebuilt.
        Play("click 1", "esc");
        Assert.Equal(Color.green, Button(1).color);
        Assert.Equal(Color.white, Button(2).color);
        Assert.True(Button(2).transform.parent.GetComponent<Button>().interactable);
    }

    [Fact]
    public void MenuStartsAnUnlockedLevelOrQuits()
    {
        Assert.True(Cursor.visible);
        // Level 2 is locked with nothing saved, so the click only runs a frame.
        Play("click 2");
        Assert.Equal(0, Scene);
        Play("click 1");
        Assert.Equal(1, Scene);
        Play("esc", "exit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void CountdownSlowsNearItsEndAndRestartsAtZero()
    {
        // The click frame and 50 more take 51 × 0.02 = 1.02 s off 30, leaving 28.98, shown as
        // 29.0.
        Play("click 1", "wait 50");
        Assert.Equal("Time: 29.0", Game.timeText.text);
        // After 1302 frames, 26.04 s, only 3.96 s remain, under the 5 slow-time seconds.
        Play("wait 1251");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(Color.red, Game.timeText.color);
        // At half speed a frame takes 0.01 s, so 500 frames are 5 s, enough for the 3.96 s left to
        // run out once.
        Play("wait 500");
        Assert.Equal(1, Sounds("warning"));
        Assert.Equal(1, Sounds("restart"));
        Assert.Equal(1f, Time.timeScale);
        Assert.InRange(Game.time, 28f, 30f);
    }

    [Fact]
    public void TimeAddedLiftsTheGameOutOfSlowMotion()
    {
        Play("click 1", "wait 1251", "right 120");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Color.white, Game.timeText.color);
    }

    [Fact]
    public void EscapeGoesBackToTheMenu()
    {
        Play("click 1", "esc");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void OneSoundManagerCarriesTheMusicAcrossScenes()
    {
        var kept = Named("SoundManager");
        Play("click 1", "esc", "click 1");
        Assert.Equal(new[] { kept }, GameObject.FindGameObjectsWithTag("SoundManager"));
        Assert.Equal(1, Sounds("music"));
    }

    [Fact]
    public void ArrowsRollTheBallThatThenSlowsDown()
    {
        Play("click 1", "right+up 20");
        Assert.True(Ball.x > 0f && Ball.z > 0f);
        var speed = Ball.magnitude;
        Play("wait 20");
        Assert.InRange(Ball.magnitude, 0.1f, speed - 0.5f);
    }

    [Fact]
    public void CameraFollowsTheBallTiltedUp()
    {
        Play("click 1", "right 40");
        var camera = Named("Camera").transform;
        var ball = Named("Ball").transform.position;
        Assert.InRange(camera.position.x, 0.5f, ball.x);
        var look = ball - camera.position;
        var pitch = Math.Atan2(-look.y, Math.Sqrt(look.x * look.x + look.z * look.z)) * 180 / Math.PI;
        // Pitch is the angle down to the ball; eulerAngles.x, which tilts down as it grows, is
        // expected to be 15 degrees less.
        Assert.True(Math.Abs(pitch - 15 - camera.eulerAngles.x) < 0.2);
    }

    [Fact]
    public void SpaceBoostsAMovingBallThenRecharges()
    {
        Play("click 1", "right 20");
        var speed = Ball.x;
        Play("space 2");
        Assert.InRange(Ball.x, speed + 0.8f, speed + 1f);
        Assert.Equal("BOOST ACTIVATED (5.0s)", Game.boostText.text);
        Assert.Equal(Color.red, Game.boostText.color);
        Play("wait 250");
        Assert.Equal("BOOST AVAILABLE", Game.boostText.text);
    }

    [Fact]
    public void BoostIsRefusedAtRestAndDuringTheCooldown()
    {
        Play("click 1", "space 2");
        Assert.Equal(Vector3.zero, Ball);
        Play("right 20", "space 2");
        var speed = Ball.x;
        Play("space 2");
        Assert.True(Ball.x < speed);
    }

    [Fact]
    public void FallingOffRestartsTheLevel()
    {
        Play("click 1", "down 40", "wait 200");
        Assert.Equal(1, Sounds("restart"));
        Assert.Equal(new Vector3(0f, 0.5f, 0f), Named("Ball").transform.position);
    }

    [Fact]
    public void BonusPickupAddsFiveSecondsWithItsEffect()
    {
        Play("click 1", "right 40");
        var time = Game.time;
        Play("wait 50");
        // 50 frames take 1 s and the bonus adds 5, a net gain of 4.
        Assert.Equal(time + 4f, Game.time, 2);
        Assert.Equal(1, Sounds("bonus"));
        Assert.NotNull(Named("Bonus particle(Clone)"));
        Assert.True(Named("Bonus pickup").transform.localScale.x < 0.1f);
        Play("wait 15");
        Assert.Null(Named("Bonus pickup"));
    }

    [Fact]
    public void TimePickupAddsItsSecondsSilently()
    {
        Play("click 1", "right 40");
        // The click frame and 40 frames take 41 × 0.02 s off 30; the time pickup adds 3.
        Assert.Equal(30f - 41 * 0.02f + 3f, Game.time, 3);
        // No line begins "[sound] b", so neither bonus nor box was heard.
        Assert.DoesNotContain("[sound] b", output.ToString());
        Play("wait 50");
        Assert.Null(Named("Time pickup"));
    }

    [Fact]
    public void BoxesLoseALifeAndColourOnEachHit()
    {
        Play("click 1");
        var box = Named("Box").GetComponent<MeshRenderer>().material;
        Assert.Equal(3, Example.Find<DestructBox>().life);
        Play("up 30", "wait 20");
        // Halfway between startColor (1, 0.2, 0.2) and endColor (0.2, 0.2, 1): r and b both 0.6.
        Assert.Equal(new Color(0.6f, 0.2f, 0.6f), box.color);
        Play("down 10", "up 20");
        Assert.Equal(new Color(1f, 0.2f, 0.2f), box.color);
        Play("down 10", "up 20");
        Assert.Null(Named("Box"));
        Assert.Equal(3, Sounds("box"));
    }

    [Fact]
    public void LightBoxHasOneLifeAndALightBody()
    {
        Play("click 1");
        // Example adds no Rigidbody to the light box, so this one comes from its box script.
        Assert.Equal(0.2f, Named("Light box").GetComponent<Rigidbody>().mass);
        Play("left 40");
        Assert.Null(Named("Light box"));
    }

    [Fact]
    public void MovingBoxTurnsBackAtTheWallAndAtTheFloorsEdge()
    {
        Play("click 1");
        var box = Named("Moving box").transform;
        float least = 5f, most = 5f;
        // Stepping single frames records the furthest x reached each way.
        for (var frame = 0; frame < 700; frame++)
        {
            Play("wait");
            least = Math.Min(least, box.position.x);
            most = Math.Max(most, box.position.x);
        }
        Assert.InRange(most, 10.4f, 10.6f);
        Assert.InRange(least, -4.2f, -3.9f);
    }

    [Fact]
    public void FinishSavesProgressAndLoadsTheNextLevel()
    {
        Play("click 1", "right 100");
        Assert.Equal(2, Scene);
        // Finishing level 1 saves 2 as the level reached.
        Assert.Equal(2, PlayerPrefs.GetInt("level", 1));
        Assert.Equal(1, Sounds("next level"));
    }

    [Fact]
    public void FinishNeverLowersProgressAndLeadsToTheMenuAfterTheLast()
    {
        PlayerPrefs.SetInt("level", 3);
        // The second run finishes scene 2, the last in the build, which leads to scene 0; the
        // saved 3 is above both levels and stays.
        Play("click 1", "right 100", "right 100");
        Assert.Equal(0, Scene);
        Assert.Equal(3, PlayerPrefs.GetInt("level", 1));
    }
}
