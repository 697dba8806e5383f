/*
 * Turns the final karma score into one of 24 end-of-game animals and offers replay or quit. Start
 * reads the score from the ScoreKeeper object that GameManager filled through SetFinalScore before
 * loading this scene. It then tests the score against a ladder of ten-point bands, and the one
 * band that matches sets the animal index, name and message. That index picks a small image to
 * light up, and its sprite is copied into the large image. The play button fades the screen and
 * reloads the game scene after a delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverManager : MonoBehaviour 
{
    //Variables for Classes we need to interact with
    private ScoreKeeper scoreKeeper;

    //Variables for New Game Over Sceen (modified from old)
    public Image largeAnimalImage;
    /// <summary>
    /// Indexed by finalAnimalNumber, so it must hold at least 24 images, ordered from the highest
    /// karma band (0) to the lowest (23).
    /// </summary>
    public Image[] smallAnimalImages;
    /// <summary>
    /// Always assigned in Start, because the bands below cover every integer with no overlaps.
    /// </summary>
    private int finalAnimalNumber;
    public Text animalName;
    public Text thanksText;

    // Use this for initialization
    void Start()
    {
        // The ScoreKeeper is found by object name, so it must exist in this scene under exactly
        // that name, carried over from the game scene with the score already set.
        this.scoreKeeper = GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>();
        var tempFinalKarmaScore = scoreKeeper.GetFinalScore();

        //TEST message only:
        GameObject.Find("TestFinalScore").GetComponent<Text>().text = "Your final karma: " + tempFinalKarmaScore;

        //Set which Animal Image to use based on final karma score

        //Karma = +140 or more
        if (tempFinalKarmaScore >= 140)
        {
            // The bands are separate ifs, not else-ifs, but their ranges never overlap, so exactly
            // one body runs; changing a bound without changing its neighbour can leave a gap or a
            // double match.
            finalAnimalNumber = 0;
            animalName.text = "Foxhound";
            thanksText.text = "You're the Big Boss of this game!";
        }

        //Karma = +130-140
        if ((tempFinalKarmaScore >= 130) && (tempFinalKarmaScore < 140))
        {
            // Each band includes its lower bound and excludes its upper bound, so a karma of
            // exactly 130 lands here and 140 lands in the band above.
            finalAnimalNumber = 1;
            animalName.text = "Siamese Cat";
            thanksText.text = "You are siamese, are you pleased?";
        }

        //Karma = +120-130
        if ((tempFinalKarmaScore >= 120) && (tempFinalKarmaScore < 130))
        {
            finalAnimalNumber = 2;
            animalName.text = "Shark";
            thanksText.text = "Quick! Before they get a bigger boat!";
        }

        //Karma = +110-120
        if ((tempFinalKarmaScore >= 110) && (tempFinalKarmaScore < 120))
        {
            finalAnimalNumber = 3;
            animalName.text = "Snake";
            thanksText.text = "Snake?.. Snake?!... Snaaaaake!!";
        }

        //Karma = +100-110
        if ((tempFinalKarmaScore >= 100) && (tempFinalKarmaScore < 110))
        {
            finalAnimalNumber = 4;
            animalName.text = "Rhino";
            thanksText.text = "Do I make you horny, baby?";
        }

        //Karma = +90-100
        if ((tempFinalKarmaScore >= 90) && (tempFinalKarmaScore < 100))
        {
            finalAnimalNumber = 5;
            animalName.text = "Monkey";
            thanksText.text = "Monkey magic!";
        }    
        
        //Karma = +80-90
        if ((tempFinalKarmaScore >= 80) && (tempFinalKarmaScore < 90))
        {
            finalAnimalNumber = 6;
            animalName.text = "Panda";
            thanksText.text = "Think of it as a bamboo raccoon.";
        } 
        
        //Karma = +70-80
        if ((tempFinalKarmaScore >= 70) && (tempFinalKarmaScore < 80))
        {
            finalAnimalNumber = 7;
            animalName.text = "Raccoon";
            thanksText.text = "A trashy way to finish.";
        } 
        
        //Karma = +60-70
        if ((tempFinalKarmaScore >= 60) && (tempFinalKarmaScore < 70))
        {
            finalAnimalNumber = 8;
            animalName.text = "Spider";
            thanksText.text = "Don't forget to share you score on the Web!";
        } 
        
        //Karma = +50-60
        if ((tempFinalKarmaScore >= 50) && (tempFinalKarmaScore < 60))
        {
            // Example: a final karma of 57 passes 57 >= 50 and 57 < 60 only here, giving index 9.
            finalAnimalNumber = 9;
            animalName.text = "Skunk";
            thanksText.text = "Blazing past the finish line!";
        }

        //Karma = +40-50
        if ((tempFinalKarmaScore >= 40) && (tempFinalKarmaScore < 50))
        {
            finalAnimalNumber = 10;
            animalName.text = "Bullet Ant";
            thanksText.text = "Shooting for victory!";
        }

        //Karma = +30-40
        if ((tempFinalKarmaScore >= 30) && (tempFinalKarmaScore < 40))
        {
            finalAnimalNumber = 11;
            animalName.text = "Kiwi Bird";
            thanksText.text = "Lord of the Wings.";
        }

        //Karma = +20-30
        if ((tempFinalKarmaScore >= 20) && (tempFinalKarmaScore < 30))
        {
            finalAnimalNumber = 12;
            animalName.text = "Pig";
            thanksText.text = "Notorious P.I.G.";
        }

        //Karma = +10-20
        if ((tempFinalKarmaScore >= 10) && (tempFinalKarmaScore < 20))
        {
            finalAnimalNumber = 13;
            animalName.text = "Rabbit";
            thanksText.text = "Mo' bunny, mo' problems!";
        }

        //Karma = 0-10
        if ((tempFinalKarmaScore >= 0) && (tempFinalKarmaScore < 10))
        {
            // A karma of exactly zero falls here, not in the negative band below.
            finalAnimalNumber = 14;
            animalName.text = "Cow";
            thanksText.text = "Don't have yourself, man!";
        }

        //Karma = -10-0
        if ((tempFinalKarmaScore >= -10) && (tempFinalKarmaScore < 0))
        {
            // Negative bands follow the same rule, so -10 is here and -11 drops to the next band.
            finalAnimalNumber = 15;
            animalName.text = "Sheep";
            thanksText.text = "Frankly, my dear, I don't give a lamb!";
        }

        //Karma = -20..-10
        if ((tempFinalKarmaScore >= -20) && (tempFinalKarmaScore < -10))
        {
            finalAnimalNumber = 16;
            animalName.text = "Rat";
            thanksText.text = "I ain't no snitch!";
        }

        //Karma = -30..-20
        if ((tempFinalKarmaScore >= -30) && (tempFinalKarmaScore < -20))
        {
            finalAnimalNumber = 17;
            animalName.text = "Lobster";
            thanksText.text = "You get a roll with it!";
        }

        //Karma = -40..-30
        if ((tempFinalKarmaScore >= -40) && (tempFinalKarmaScore < -30))
        {
            finalAnimalNumber = 18;
            animalName.text = "Trout";
            thanksText.text = "Trout... Trout... Let it all out...";
        }

        //Karma = -50..-40
        if ((tempFinalKarmaScore >= -50) && (tempFinalKarmaScore < -40))
        {
            finalAnimalNumber = 19;
            animalName.text = "Eel";
            thanksText.text = "Are you shocked?";
        }
        
        //Karma = -60..-50
        if ((tempFinalKarmaScore >= -60) && (tempFinalKarmaScore < -50))
        {
            finalAnimalNumber = 20;
            animalName.text = "Cockroach";
            thanksText.text = "Smoke 'em if you got 'em!";
        }
        
        //Karma = -70..-60
        if ((tempFinalKarmaScore >= -70) && (tempFinalKarmaScore < -60))
        {
            finalAnimalNumber = 21;
            animalName.text = "Earthworm";
            thanksText.text = "Now where's that super suit?..";
         }
    
        //Karma = -80..-70
        if ((tempFinalKarmaScore >= -80) && (tempFinalKarmaScore < -70))
        {
            // A karma of exactly -80 still matches here, because only scores strictly below -80
            // reach the last band.
            finalAnimalNumber = 22;
            animalName.text = "Blobfish";
            thanksText.text = "Not a pretty way to finish...";
        }
         
        //Karma < -80
        if ((tempFinalKarmaScore < -80))
        {
            // This open-ended band catches every score under -80, just as the first band catches
            // every score of 140 or more.
            finalAnimalNumber = 23;
            animalName.text = "Slug";
            thanksText.text = "Better luck next slime!";
        }

        //Highlight the chosen animal and show it large
        smallAnimalImages[finalAnimalNumber].color = Color.white;
        // Reusing the small image's sprite keeps the large picture matched to the highlighted tile
        // without a second sprite array.
        largeAnimalImage.sprite = smallAnimalImages[finalAnimalNumber].sprite;   //set the large animal image to display, from our array of small images            
        // White is full, untinted colour, so the large image shows the chosen sprite as drawn.
        largeAnimalImage.color = Color.white;
    }

    //Play button is pushed
    public void PlayButtonPushed()
    {
        // ScreenFade toggles the fader's direction, so this call starts the fade to black that
        // covers the scene change.
        GetComponent<ScreenFader>().ScreenFade();
        // Invoke calls the method by its string name, so renaming LoadGame without updating this
        // string stops the scene from loading; the 1.5-second delay gives the fade time to finish.
        Invoke("LoadGame", 1.5f);
    }

    //Quit button Pressed
    public void QuitButtonPressed()
    {
        // Application.Quit is ignored when running inside the Unity editor, so this only closes a
        // built player.
        Application.Quit();
    }

    private void LoadGame()
    {
        // The name must match a scene in the build settings, the same one TitleManager loads to
        // start play.
        SceneManager.LoadScene("Game");
    }
}
