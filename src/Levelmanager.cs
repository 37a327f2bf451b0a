/*
 * Holds a run's score, damage and platform speed as a singleton. Each frame it shows the score and
 * damage and ends the run once damage reaches 100. Before loading scene 0, it stores the score on
 * GameManager if it is a new high score.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Levelmanager : SingletonBehaviur<Levelmanager>
{
    [SerializeField] private Text text;
    [SerializeField] private Slider slider;
    [SerializeField] private float speedDuration = 0.01f;
    [SerializeField] private float spawnDuration = 0.02f;
    [SerializeField] private float speed = 0.02f;

    public float SpeedDuration { get => speedDuration; set => speedDuration = value; }
    public float SpawnDuration { get => spawnDuration; set => spawnDuration = value; }
    public float Speed { get => speed; set => speed = value; }
    public int Score { get; set; }
    public float Damage { get; set; }

    // Start is called before the first frame update
    void Start()
    {
        Score = 0;
        Damage = 0;
    }

    // Update is called once per frame
    void Update()
    {
        text.text = "Score: " + Score.ToString();
        // Damage is divided by 100, so damage 50 sets the slider to 0.5.
        slider.value = Damage / 100;
        if (Damage >= 100)
        {
            Exit();
        }
    }
    void FixedUpdate()
    {
        // Speed rises by SpeedDuration per second of physics time.
        speed += SpeedDuration * Time.deltaTime;
        // Damage falls by 1 per second, down to 0.
        Damage = System.Math.Max(0, Damage - 1 * Time.deltaTime);
    }

    public void Exit()
    {
        // Only a strictly higher score replaces the stored high score.
        if (Score > GameManager.hightScore)
        {
            GameManager.hightScore = Score;
        }
        SceneManager.LoadScene(0);
    }
}
