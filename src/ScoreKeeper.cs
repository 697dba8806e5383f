using UnityEngine;

/// <summary>
/// Carries the final karma from the Game scene to the GameOver scene. Sits beside the AudioSource
/// that plays the game's music, and is kept across scene loads.
/// </summary>
public class ScoreKeeper : MonoBehaviour
{
    private int finalScore;

    //Called once the scene's objects are built
    void Awake()
    {
        //A new game brings its own ScoreKeeper; keep the one we already have so only one remains
        if (GameObject.Find("ScoreKeeper") != gameObject)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public void SetFinalScore(int input)
    {
        finalScore = input;
    }

    public int GetFinalScore()
    {
        return finalScore;
    }
}
