using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : SingletonBehaviur<GameManager>
{
    [SerializeField] private Text hightScoreText;

    /// <summary>
    /// Static, so the value outlives scene loads; Levelmanager raises it when a round ends.
    /// </summary>
    public static int hightScore { get; set; }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame, so the label tracks changes made elsewhere.
        hightScoreText.text = "High Score: "+hightScore.ToString();
    }
    public void Play()
    {
        // Build index 1 holds the round; Levelmanager returns to 0.
        SceneManager.LoadScene(1);
    }
    public void Exit()
    {
        Application.Quit();
    }
}
