using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public Text scoreText;
    public Text highscoreText;

    public float scoreCount;
    public float highscoreCount;

    public float pointspersecond; //puntaje por segundo
    public bool scoreincreasing; //Aumento del puntaje
    // Start is called before the first frame update
    void Start() 
    {
        // Without a saved "Top" key the best score keeps its Inspector value.
        if (PlayerPrefs.HasKey("Top")) //si tiene algun puntaje como guardado se toma, key busca
        {
            highscoreCount = PlayerPrefs.GetFloat("Top");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (scoreincreasing)
        {
            scoreCount += pointspersecond * Time.deltaTime;  
        }

        // The best score is saved on every frame it is beaten, so it survives a quit mid-run.
        if (scoreCount > highscoreCount)
        {
            highscoreCount = scoreCount;
            PlayerPrefs.SetFloat("Top", highscoreCount);
        }

        // Rounded for display only, so 12.6 shows as "13mts".
        scoreText.text = Mathf.Round(scoreCount) + "mts";
        highscoreText.text = "TOP: " + Mathf.Round(highscoreCount)+ "mts";

    }
}
