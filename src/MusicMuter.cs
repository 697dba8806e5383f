using UnityEngine;

/// <summary>
/// Remembers whether the player muted the music. Kept across scene loads, so the title's choice
/// holds in the game and in every new game.
/// </summary>
public class MusicMuter : MonoBehaviour
{
    private bool musicMuted;

    //Called once the scene's objects are built
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public bool GetMusicMuted()
    {
        return musicMuted;
    }

    public void SetMusicMuted(bool input)
    {
        musicMuted = input;
    }
}
