using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleManager : MonoBehaviour 
{
    //Variables for the two new images that'll appear
    public GameObject startInstructionsImage;
    public GameObject howToPlayImage;
    public Image muteImage;
    private MusicMuter musicMuter;  //Variable for the Class we need to interact with

    //Called before the first frame
    private void Start()
    {
        //Setup our class instance variable
        musicMuter = GameObject.Find("MusicMuter").GetComponent<MusicMuter>();
    }

    //Player pushes start button to play
    public void StartButtonPushed()
	{
        startInstructionsImage.SetActive(true);
    }
    //Player wants to look at How To Play
    public void HowToPlayButtonPushed()
    {
        howToPlayImage.SetActive(true);
    }

    //Quit out of the App entirely
    public void QuitButtonPushed()
    {
        Application.Quit();
    }

    //Leave the "What To Expect" page and go to the game
    public void ContinueButtonPushed()
    {
        GetComponent<ScreenFader>().ScreenFade();
        // Waits for the fade to black to finish before the Game scene loads.
        Invoke("StartGame", 1.5f);
    }

    //Close the "How To Play" instructions
    public void BackButtonPushed()
    {
        howToPlayImage.SetActive(false);
    }

    //We want to watch for the player to hit the mute button
    public void MuteButtonPushed()  
    {
        //If music is muted, unmute it; otherwise mute it and grey out the mute button
        if(musicMuter.GetMusicMuted())  
        {
            musicMuter.SetMusicMuted(false);   
            muteImage.color = Color.white;
            // 0.3 here, unlike the 0.5 used for the game's own source; this is the title scene's
            // music.
            GetComponent<AudioSource>().volume = 0.3f;
        }
        else
        {
            musicMuter.SetMusicMuted(true);
            muteImage.color = Color.grey;   
            GetComponent<AudioSource>().volume = 0f;        
        }
    }

    //Load the Game
    private void StartGame()
    {
        SceneManager.LoadScene("Game");
    }

}
