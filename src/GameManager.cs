using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives one round per card: shows the drawn card, greys out options the player can't afford,
/// applies the chosen option's time, money and karma, and ends the game once time runs out.
/// </summary>
public class GameManager : MonoBehaviour 
{
    private int yourKarma;
    public Text yourTimeText;
    public Text yourMoneyText;
    public Text yourKarmaText;
    public Image curCardImage;
    public Image muteImage;
    public Text option1Text;
    public Text option2Text;
    public Text option3Text;
    public Text inventoryText;
    public Text hoursPlusText;
    public Text moneyPlusText;
    public Text karmaPlusText;
    public Image op1Time;
    public Image op1Money;
    public Image op1Karma;
    public Image op2Time;
    public Image op2Money;
    public Image op2Karma;
    public Image op3Time;
    public Image op3Money;
    public Image op3Karma;
    public Image inventoryGrid;
    private int curCardNumber;     //Which card do we currently need to display?
    public GameObject[] pickupButtons;

    private bool OnPersonCard;
    private int inventoryCount;   //How many pickups do we have in our inventory?
 
    private float countDownToTextGone;
    private bool textBoxesNeedToDisappear;
    private bool timeForGameOver;   //Time to show the Game Over screen

    //Variables for Classes we need to interact with
    private MusicMuter musicMuter;
    /// <summary>
    /// Fetched in Start from this same GameObject, so a Cards component must sit beside this one.
    /// </summary>
    private Cards cards;

    //Variables for the tweakable values
    //They should remain at default- yourTime = 24, yourMoney = 20
    //"needNewCard" is to indicate whether a new card needs to be pulled for the game
    //"option2Enabled" and "option3Enabled" start enabled, but can be turned to false if user doesn't have enough money to pick
    //"cardImages" is the array of sprites that defines all of the different card images we'll insert into the game
    private int yourTime = 24; 
    private int yourMoney = 20;
    private bool needNewCard = true;
    private bool option2Enabled = true;
    private bool option3Enabled = true;
    /// <summary>
    /// Indexed by the number SetNewCard returns, so every number it can return must have a sprite
    /// here.
    /// </summary>
    public Sprite[] cardImages = new Sprite[48];

    // Use this for initialization
    void Start() 
    {
        //Setup our two class variables
        cards = GetComponent<Cards>();
        // Needs objects named "MusicMuter" and "ScoreKeeper" in the loaded scenes; Find returns
        // null otherwise and the GetComponent calls fail.
        musicMuter = GameObject.Find("MusicMuter").GetComponent<MusicMuter>();

        //Check whether music should be muted
        if(musicMuter.GetMusicMuted())
        {
            muteImage.color = Color.grey;
            GetComponent<AudioSource>().volume = 0f;   
            GameObject.Find("ScoreKeeper").GetComponent<AudioSource>().volume = 0f;  
            
        }
        else
        {
            muteImage.color = Color.white;
            GetComponent<AudioSource>().volume = 0.5f;  
            GameObject.Find("ScoreKeeper").GetComponent<AudioSource>().volume = 0.3f;
        }
    }

    // Update is called once per frame
    void Update() 
    {
        //Main for loop

        //Check if we reached a new card; after the last card the game is already ending
        if(needNewCard && cards.AreThereCardsLeft())
        {
            // Cleared first so the card is drawn once per choice, not once per frame; the option
            // and inventory handlers set it back to true.
            needNewCard = false;

            //Check for game over conditions
            if(yourTime <= 0)
            {
                // Blocks every option and inventory handler from changing the stats during the 1.5
                // second fade before the scene switch.
                timeForGameOver = true;
                GetComponent<ScreenFader>().ScreenFade();
                GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().SetFinalScore(yourKarma);
                // The delay matches the fade time so the GameOver scene loads after the screen has
                // gone black.
                Invoke("LoadGameOver", 1.5f);
            }

            //Set our text values now that we have new data
            yourTimeText.text = yourTime.ToString();
            // The labels refresh only after a choice, because they are written only on the frame a
            // new card is drawn.
            yourMoneyText.text = "$" + yourMoney.ToString(); //adding dollar sign here
            yourKarmaText.text = yourKarma.ToString();

            //Gets rid of the "on-person" card info bar (grey it out)
            inventoryText.color = Color.gray;
            // Reset to grey on every card; the OnPersonCard block below turns them white again
            // only when it applies.
            inventoryGrid.color = Color.grey;  
            foreach (GameObject i in pickupButtons)
            {
                if (i.activeInHierarchy)
                {
                    i.GetComponent<Image>().color = Color.grey;
                }
            }
            
            
            //Get a new card image to display
            curCardNumber = cards.SetNewCard();
            curCardImage.sprite = cardImages[curCardNumber];   //set the active card image to display, from our array of sprites        

            //Play a sound to help indicate a new card
            GetComponent<AudioSource>().Play();

            //Setup our text activities
            option1Text.text = cards.tempOption1Text;
            option2Text.text = cards.tempOption2Text;
            option3Text.text = cards.tempOption3Text;

            // Option money is a signed change, so -money is the cost; with 20 dollars left, a -25
            // option fails the check and its time icon goes grey. A time of 0 greys the icon, as
            // money and karma do.
            if ((cards.tempOption2Time > 0) && (-(cards.tempOption2Money) <= yourMoney))
            {
                op2Time.color = Color.white;
            }
            else if ((cards.tempOption2Time < 0) && (-(cards.tempOption2Money) <= yourMoney))
            {
                op2Time.color = Color.white;
            }
            else
            {
                op2Time.color = Color.grey;
            }

            // A money value of 0 always greys the icon, even when the option is affordable.
            if ((cards.tempOption2Money > 0) && (-(cards.tempOption2Money) <= yourMoney))
            {
                op2Money.color = Color.white;
            }
            else if ((cards.tempOption2Money < 0) && (-(cards.tempOption2Money) <= yourMoney))
            {
                op2Money.color = Color.white;
            }
            else
            {
                op2Money.color = Color.grey;
            }

            // A karma value of 0 always greys the icon, the same way as money.
            if ((cards.tempOption2Karma > 0) && (-(cards.tempOption2Money) <= yourMoney))
            {
                op2Karma.color = Color.white;
            }
            else if ((cards.tempOption2Karma < 0) && (-(cards.tempOption2Money) <= yourMoney))
            {
                op2Karma.color = Color.white;
            }
            else
            {
                op2Karma.color = Color.grey;
            }

            if ((cards.tempOption3Time > 0) && (-(cards.tempOption3Money) <= yourMoney))
            {
                op3Time.color = Color.white;
            }
            else if ((cards.tempOption3Time < 0) && (-(cards.tempOption3Money) <= yourMoney))
            {
                op3Time.color = Color.white;
            }
            else
            {
                op3Time.color = Color.grey;
            }

            if ((cards.tempOption3Money > 0) && (-(cards.tempOption3Money) <= yourMoney))
            {
                op3Money.color = Color.white;
            }  
            else if ((cards.tempOption3Money < 0) && (-(cards.tempOption3Money) <= yourMoney))
            {
                op3Money.color = Color.white;
            }  
            else
            {
                op3Money.color = Color.grey;
            }  

            if ((cards.tempOption3Karma > 0) && (-(cards.tempOption3Money) <= yourMoney))
            {
                op3Karma.color = Color.white;
            }
            else if ((cards.tempOption3Karma < 0) && (-(cards.tempOption3Money) <= yourMoney))
            {
                op3Karma.color = Color.white;
            }
            else
            {
                op3Karma.color = Color.grey;
            }  
            
            //Highlighting text options
            if ((-(cards.tempOption2Money) > yourMoney))
            {
                option2Text.color = Color.grey;
                var tempButtonColor = GameObject.Find("Option2Button").GetComponent<Button>().colors;
                tempButtonColor.highlightedColor = Color.black;
                GameObject.Find("Option2Button").GetComponent<Button>().colors = tempButtonColor;  
                // Option2Pushed reads this flag, so the grey text also disables the button itself.
                option2Enabled = false;              
            }
            else
            {
                option2Text.color = Color.white;
                var tempButtonColor = GameObject.Find("Option2Button").GetComponent<Button>().colors;
                tempButtonColor.highlightedColor = Color.gray;
                GameObject.Find("Option2Button").GetComponent<Button>().colors = tempButtonColor;  
                option2Enabled = true;              
            } 

            //Grey options if they cost more than what we have available
            if ((-(cards.tempOption3Money) > yourMoney))
            {
                option3Text.color = Color.grey;
                var tempButtonColor = GameObject.Find("Option3Button").GetComponent<Button>().colors;
                tempButtonColor.highlightedColor = Color.black;
                GameObject.Find("Option3Button").GetComponent<Button>().colors = tempButtonColor;  
                option3Enabled = false;              
            }
            else
            {
                option3Text.color = Color.white;
                var tempButtonColor = GameObject.Find("Option3Button").GetComponent<Button>().colors;
                tempButtonColor.highlightedColor = Color.gray;
                GameObject.Find("Option3Button").GetComponent<Button>().colors = tempButtonColor;   
                option3Enabled = true;             
            }  

            //More custom button activities
            if (OnPersonCard)   //Set for when we have a person card AND a pickup button.  Otherwise, get rid of those options
            {
                if (inventoryCount != 0)   //If we have a pickup, leave individual button options on
                {
                    // Only the text goes white here; the button stays disabled because
                    // option3Enabled is set to false below.
                    option3Text.color = Color.white;
                    inventoryText.color = Color.white;
                    inventoryGrid.color = Color.white;

                    foreach (GameObject i in pickupButtons)
                    {
                        if (i.activeInHierarchy)
                        {
                            i.GetComponent<Image>().color = Color.white;
                        }
                    }
                }
                else
                {
                    option3Text.color = Color.grey;
                }

                //Don't let us pick the Option 3
                var tempButtonColor = GameObject.Find("Option3Button").GetComponent<Button>().colors;
                tempButtonColor.highlightedColor = Color.black;
                GameObject.Find("Option3Button").GetComponent<Button>().colors = tempButtonColor;  
                option3Enabled = false;
            }

            //Let the hover highlight know which options are greyed out
            GameObject.Find("Option2Button").GetComponent<TextHighlight>().EnableOption(option2Enabled);
            GameObject.Find("Option3Button").GetComponent<TextHighlight>().EnableOption(option3Enabled);
        }

        //Check the timers
        if(countDownToTextGone > 0)
        {
            // Counts down in seconds of frame time, so the bonus text stays up for about 1.5
            // seconds whatever the frame rate.
            countDownToTextGone -= 1 * Time.deltaTime;
        }
        else
        {
            if(textBoxesNeedToDisappear)
            {
                textBoxesNeedToDisappear = false;
                // All three texts are cleared together because each choice writes only the nonzero
                // ones.
                hoursPlusText.text = string.Empty;
                moneyPlusText.text = string.Empty;
                karmaPlusText.text = string.Empty;
            }
        }
    }

    //Options
    public void Option1Pushed()
    {
        if(!timeForGameOver)
        {
            // Option 1 is always allowed, even when its money change would make yourMoney
            // negative.
            yourTime = yourTime + cards.tempOption1Time;
            yourMoney = yourMoney + cards.tempOption1Money;
            yourKarma = yourKarma + cards.tempOption1Karma;
            #region Option1Text
            //Logic here for Time Values (no need for money or karma here)
            hoursPlusText.text = cards.tempOption1Time.ToString();  

            countDownToTextGone = 1.5f;
            textBoxesNeedToDisappear = true;
            //No pickups in Option 1, so no inventory updates

            needNewCard = true;
            #endregion
        }
    }

    public void Option2Pushed()
    {
        if((option2Enabled) && (!timeForGameOver))   //Time left and enough money needed here
        {
            yourTime = yourTime + cards.tempOption2Time;
            yourMoney = yourMoney + cards.tempOption2Money;
            yourKarma = yourKarma + cards.tempOption2Karma;

            // A pickup value of 10 or more means this option gives no item; lower values index
            // pickupButtons, so the array must have an entry for each.
            if (cards.getPickupFrom2 < 10)
            {
                pickupButtons[cards.getPickupFrom2].SetActive(true);
                // A button that is already active still adds one to the count, so the count can be
                // higher than the number of visible buttons.
                inventoryCount = inventoryCount + 1;
            }
#region BonusText
            //Logic here for Time Values (no need for money or karma here)
            if (cards.tempOption2Time < 0) 
            {
                hoursPlusText.text = cards.tempOption2Time.ToString();
            }
            else if (cards.tempOption2Time > 0)
            {
                hoursPlusText.text = "+" + cards.tempOption2Time.ToString();
            }
             
            //Logic here for Money Values (no need for karma here)
            if (cards.tempOption2Money < 0) 
            {
                moneyPlusText.text = cards.tempOption2Money.ToString();
            }
            else if (cards.tempOption2Money > 0) 
            {
                moneyPlusText.text = "+" + cards.tempOption2Money.ToString();
            }

            //Logic here for Karma Values (no need for money here)
            if (cards.tempOption2Karma < 0) 
            {
                karmaPlusText.text = cards.tempOption2Karma.ToString();
            } 
            else if (cards.tempOption2Karma > 0)
            {
                karmaPlusText.text = "+" + cards.tempOption2Karma.ToString();
            }
#endregion
            countDownToTextGone = 1.5f;
            textBoxesNeedToDisappear = true;

            needNewCard = true;
        }
    }

    public void Option3Pushed()
    {
        if((option3Enabled) && (!timeForGameOver))   
        {   
            yourTime = yourTime + cards.tempOption3Time;
            yourMoney = yourMoney + cards.tempOption3Money;
            yourKarma = yourKarma + cards.tempOption3Karma;
             
            if (cards.getPickupFrom3 < 10)
            {
                pickupButtons[cards.getPickupFrom3].SetActive(true);
                inventoryCount = inventoryCount + 1;
            }

            Option3PlusBoxes();

            needNewCard = true;
        }
        
    }

    //This happens when the player uses an inventory item.
    public void InventoryButton0Pushed()
    {
        if((OnPersonCard) && (!timeForGameOver))   
        {
            //Special check: If the item doesn't match the current card, a fixed karma value is used
            if (curCardNumber != 32)
            {
                // Overwrites the card's option-3 value so the bonus text shows the 10 that was
                // added.
                cards.tempOption3Karma = 10;
            }

            yourKarma = yourKarma + cards.tempOption3Karma; 

            pickupButtons[0].SetActive(false);
            // Also used by Update to decide whether the inventory bar lights up on a person card.
            inventoryCount = inventoryCount - 1;

            Option3PlusBoxes();

            // Time and money are not changed when an item is used; only karma is.
            needNewCard = true;
        }
    }

    public void InventoryButton1Pushed()
    {
        if((OnPersonCard) && (!timeForGameOver))   
        {
            //Special check: If the item doesn't match the current card, a fixed karma value is used
            if (curCardNumber != 33)
            {
                cards.tempOption3Karma = 10;
            }

            yourKarma = yourKarma + cards.tempOption3Karma; 

            pickupButtons[1].SetActive(false);
            inventoryCount = inventoryCount - 1;

            Option3PlusBoxes();

            needNewCard = true;
        }
    }

    public void InventoryButton2Pushed()
    {
        if((OnPersonCard) && (!timeForGameOver))   
        {
            //Special check: If the item doesn't match the current card, a fixed karma value is used
            if (curCardNumber != 34)
            {
                cards.tempOption3Karma = 10;
            }

            yourKarma = yourKarma + cards.tempOption3Karma; 

            pickupButtons[2].SetActive(false);
            inventoryCount = inventoryCount - 1;

            Option3PlusBoxes();

            needNewCard = true;
        }
    }

    public void InventoryButton3Pushed()
    {
        if((OnPersonCard) && (!timeForGameOver))   
        {
            //Special check: If the item doesn't match the current card, a fixed karma value is used
            if (curCardNumber != 35)
            {
                cards.tempOption3Karma = 10;
            }

            yourKarma = yourKarma + cards.tempOption3Karma; 

            pickupButtons[3].SetActive(false);
            inventoryCount = inventoryCount - 1;

            Option3PlusBoxes();
                    
            needNewCard = true;
        }
    }

    public void InventoryButton4Pushed()
    {
        if((OnPersonCard) && (!timeForGameOver))   
        {
            //Special check: If the item doesn't match the current card, a fixed karma value is used
            if (curCardNumber != 36)
            {
                cards.tempOption3Karma = 10;
            }

            yourKarma = yourKarma + cards.tempOption3Karma; 

            pickupButtons[4].SetActive(false);
            inventoryCount = inventoryCount - 1;

            Option3PlusBoxes();
                    
            needNewCard = true;
        }
    }

    public void InventoryButton5Pushed()
    {
        if((OnPersonCard) && (!timeForGameOver))   
        {
            //Special check: If the item doesn't match the current card, a fixed karma value is used
            if (curCardNumber != 37)
            {
                cards.tempOption3Karma = 10;
            }

            yourKarma = yourKarma + cards.tempOption3Karma; 

            pickupButtons[5].SetActive(false);
            inventoryCount = inventoryCount - 1;

            Option3PlusBoxes();

            needNewCard = true;
        }
    }

    public void InventoryButton6Pushed()
    {
        if((OnPersonCard) && (!timeForGameOver))   
        {
            //Special check: If the item doesn't match the current card, a fixed karma value is used
            if (curCardNumber != 38)
            {
                cards.tempOption3Karma = 10;
            }

            yourKarma = yourKarma + cards.tempOption3Karma; 
            
            pickupButtons[6].SetActive(false);
            inventoryCount = inventoryCount - 1;

            Option3PlusBoxes();
                    
            needNewCard = true;
        }
    }
    
    public void InventoryButton7Pushed()
    {
        if((OnPersonCard) && (!timeForGameOver))   
        {
            //Special check: If the item doesn't match the current card, a fixed karma value is used
            if (curCardNumber != 39)
            {
                cards.tempOption3Karma = 10;
            }

            yourKarma = yourKarma + cards.tempOption3Karma; 

            pickupButtons[7].SetActive(false);
            inventoryCount = inventoryCount - 1;

            Option3PlusBoxes();

            needNewCard = true;
        }
    }

    //We want to watch for the player to hit the mute button
    public void MuteButtonPressed()  
    {
        //If music is muted, unmute it; otherwise mute it and grey out the mute button
        if(musicMuter.GetMusicMuted())  
        {
            musicMuter.SetMusicMuted(false);   
            muteImage.color = Color.white;
            GetComponent<AudioSource>().volume = 0.5f;
            // These volumes must match the ones Start uses, so the music sounds the same after a
            // scene reload.
            GameObject.Find("ScoreKeeper").GetComponent<AudioSource>().volume = 0.3f;  
        }
        else
        {
            musicMuter.SetMusicMuted(true);
            muteImage.color = Color.grey; 
            GetComponent<AudioSource>().volume = 0f;  
            GameObject.Find("ScoreKeeper").GetComponent<AudioSource>().volume = 0f;     
        }

    }

    //Private/Public setup
    private void Option3PlusBoxes()
    {
        #region Option3Text
       //Logic here for Time Values (no need for money or karma here)
        if (cards.tempOption3Time < 0)
        {
            hoursPlusText.text = cards.tempOption3Time.ToString();
        }
        else if (cards.tempOption3Time > 0)
        {
            hoursPlusText.text = "+" + cards.tempOption3Time.ToString();
        }
       
        //Logic here for Money Values (no need for karma here)
        if (cards.tempOption3Money < 0)
        {
            moneyPlusText.text = cards.tempOption3Money.ToString();
        }
        else if (cards.tempOption3Money > 0)
        {
            moneyPlusText.text = "+" + cards.tempOption3Money.ToString();
        }

        //Logic here for Karma Values (no need for money here)
        if (cards.tempOption3Karma < 0)
        {
            karmaPlusText.text = cards.tempOption3Karma.ToString();
        } 
        else if (cards.tempOption3Karma > 0)
        {
            karmaPlusText.text = "+" + cards.tempOption3Karma.ToString();
        }

        countDownToTextGone = 1.5f;
        textBoxesNeedToDisappear = true;
        #endregion
    }

    /// <summary>
    /// Any other name returns 0, which looks the same as a real stat of 0.
    /// </summary>
    public int YourStats(string input)
    {

        if (input == "yourTime")
        {
            return yourTime;
        }
        
        if (input == "yourMoney")
        {
            return yourMoney;
        }

        if (input == "yourKarma")
        {
            return yourKarma;
        }

        return 0;
    }

    /// <summary>
    /// Must be called before the next card is drawn, because Update reads the flag only on the
    /// frame a new card appears.
    /// </summary>
    public void SetOnPerson(bool input)
    {
        OnPersonCard = input;
    }

    //GameOver
    private void LoadGameOver()
    {
        SceneManager.LoadScene("GameOver");
    }

}
