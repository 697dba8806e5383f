using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen image. Each ScreenFade call flips the direction, so calls must alternate
/// fade to black and fade to clear.
/// </summary>
public class ScreenFader : MonoBehaviour
{
    //Variables we need to tell whether we want to fade
    public bool screenFadeOn;       //We will let the game code turn on and off this fading
    /// <summary>
    /// Starts true so that the first ScreenFade call fades from black to clear.
    /// </summary>
    public bool screenBlack = true;  //Keeps track of our most recent black screen screen version

    //Variable for Screen Image we're going to fade on/off
    public Image blackScreen;
    private float alpha = 1.0f;

    //Variable for the sped of fade
    private const float fadeSpeed = 2.0f;


    void Start()
    {
        blackScreen.material.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
        //Each scene opens with the first fade, from black to clear
        ScreenFade();
    }

    // Update is called once per frame
    void Update()
    {
        //Only do anything if we currently need to be fading in/out
        if (screenFadeOn)
        {        
            //If Screen Fade process is set, fade out screen
            //Fades the screen's opacity (Alpha Value) to clear
            if (!screenBlack)
            {
                // Lerp moves a fixed fraction of the remaining distance each frame, so the alpha
                // only approaches 0; the 0.01 threshold lets the fade finish.
                blackScreen.color = Color.Lerp(blackScreen.color, Color.clear, fadeSpeed * Time.deltaTime);

                //Check for fade completion
                if (blackScreen.color.a <= 0.01f)
                {
                    blackScreen.color = Color.clear;
                    // Disabled once clear so it no longer covers the screen.
                    blackScreen.enabled = false;
                    screenFadeOn = false;
                }
            }

            //If screen fade process is set, fade in the screen to black
            //Fades the screen's opacity (Alpha Value) to black
            if (screenBlack)
            {
                blackScreen.enabled = true;
                // Fades to black three times faster than it clears, so the screen is black well
                // within the 1.5 second scene-load delays.
                blackScreen.color = Color.Lerp(blackScreen.color, Color.black, fadeSpeed * Time.deltaTime*3);

                //Check for fade completion
                if (blackScreen.color.a >= 0.99f)
                {
                    blackScreen.color = Color.black;
                    screenFadeOn = false;
                }

                //On the title screen, fade down the music along with the screen
                if (SceneManager.GetActiveScene().name == "TitleScreen")
                {
                    // Takes 0.005 off per frame, so the speed depends on frame rate; Unity keeps
                    // volume at 0 or above.
                    GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume - 0.005f;
                }
            }
        }
    }

    //Another class or button can send us a message to fade in or out
    public void ScreenFade()
    {
        //This is our public fade method.  1) It indicates we want to Fade, 2) We also want to switch our prior black screen status.
        screenFadeOn = true;
        // Flipping the direction while a fade is still running reverses it from its current color.
        screenBlack = !screenBlack;
    }    
}
