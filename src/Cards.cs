/*
 * Draws a random, not-yet-played event card from a fixed deck of 48 and loads its three choices
 * into public fields that other code reads after each draw. SetNewCard picks an unused index,
 * resets every option field to defaults, lets the matching switch case override them, marks the
 * card as used and returns its index. Option 1 is the same ignore choice on every card, while
 * options 2 and 3 carry each card's time, money and karma changes. Some of those are rolled at
 * random or scaled from the player's money, read from the GameManager on the same object. On the
 * last card the karma goes to the ScoreKeeper, the screen fades and the GameOver scene loads after
 * a delay.
 */
using UnityEngine;

public class Cards : MonoBehaviour
{
	/// <summary>
	/// One flag per card, true once that card has been drawn. The length of 48 is both the deck
	/// size and the draw count at which the game-over sequence starts.
	/// </summary>
	private bool[] cardCompletedArray = new bool[48];
	[HideInInspector]
	public int tempOption1Time;
	[HideInInspector]
	public int tempOption1Money;
	[HideInInspector]
	public int tempOption1Karma;
	[HideInInspector]
	public int tempOption2Time;
	[HideInInspector]
	public int tempOption2Money;
	[HideInInspector]
	public int tempOption2Karma;
	[HideInInspector]
	public int tempOption3Time;
	[HideInInspector]
	public int tempOption3Money;
	[HideInInspector]
	public int tempOption3Karma;
	[HideInInspector]
	public string tempOption1Text;
	[HideInInspector]
	public string tempOption2Text;
	[HideInInspector]
	public string tempOption3Text;
	/// <summary>
	/// Counts calls to SetNewCard and is never reset, so it equals the number of cards drawn so
	/// far.
	/// </summary>
	private int cardCount;
	/// <summary>
	/// Set back to 10 on every draw. Only cards 24 to 31 give either field another value: card 24
	/// sets both to 0, and cards 25 to 31 set getPickupFrom3 to 1 through 7 in order.
	/// </summary>
	public int getPickupFrom2 = 10;
	public int getPickupFrom3 = 10;
	/// <summary>
	/// Fetched in Start from the same GameObject. SetNewCard uses it on every draw, so cards must
	/// not be drawn before Start has run.
	/// </summary>
	private GameManager manager;

	// Use this for initialization
	void Start ()
	{
		manager = GetComponent <GameManager> ();
	}

	/// <summary>
	/// Returns the drawn card's index, 0 to 47, which is also the switch case that filled the
	/// option fields.
	/// </summary>
	public int SetNewCard ()
	{
		// Incremented before the check, so the 48th call starts game over and still draws and
		// fills the last remaining card.
		cardCount++;

		if (cardCount == cardCompletedArray.Length) {
			// The final score is the karma value at the moment the 48th card is drawn.
			GameObject.Find ("ScoreKeeper").GetComponent <ScoreKeeper> ().SetFinalScore (manager.YourStats ("yourKarma"));
			GetComponent <ScreenFader> ().ScreenFade ();
			// Invoke finds the method by its string name, so renaming LoadGameOver breaks the
			// scene change without a compile error. The 1.5-second delay lets the fade play first.
			Invoke ("LoadGameOver", 1.5f);
		}

		bool getNewCard = true;
		int cardNumber = 0;
		// Rejection sampling: roll any index and retry while it is already used. With k unused
		// cards each roll hits with chance k/48, so with one card left it takes 48 rolls on
		// average. The loop ends only on an unused index, so at least one flag must still be
		// false; AreThereCardsLeft reports that.
		while (getNewCard) {
			// The integer overload of Random.Range excludes the upper bound, so this yields 0 to
			// 47.
			cardNumber = Random.Range (0, cardCompletedArray.Length);
			getNewCard = cardCompletedArray [cardNumber];
		}

		// These defaults apply to every draw. Option 1 costs one time unit and nothing else, and
		// options 2 and 3 start at zero so a case lists only the effects it changes. The option 2
		// and 3 texts are not reset here, but every case from 0 to 47 sets both.
		tempOption1Time = -1;
		tempOption1Money = 0;
		tempOption1Karma = 0;
		tempOption2Time = 0;
		tempOption2Money = 0;
		tempOption2Karma = 0;
		tempOption3Time = 0;
		tempOption3Money = 0;
		tempOption3Karma = 0;
		tempOption1Text = "Ignore and move on";

		getPickupFrom2 = 10;
		getPickupFrom3 = 10;

		// Cleared on every draw and set true only by cards 32 to 39. Those are the cards whose
		// option 3 is "Select item from inventory".
		manager.SetOnPerson (false);

		// Several cases repeat another's values exactly, such as 2 and 10, 6 and 14, 16 and 20, 17
		// and 21, and 44 and 46. Changing the balance of one does not change its twin.
		switch (cardNumber) {
		case 0:
			tempOption2Time = -3;
			tempOption2Karma = 10;
			tempOption3Time = -1;
			tempOption3Money = -20;
			tempOption3Karma = 10;
			tempOption2Text = "Try to fix the car";
			tempOption3Text = "Pay for a tow truck";
			break;
		case 1:
			tempOption2Time = -3;
			tempOption2Money = 10;
			tempOption2Karma = 5;
			tempOption3Time = -1;
			tempOption3Money = -30;
			tempOption3Karma = 15;
			tempOption2Text = "Try to fix the horse";
			tempOption3Text = "Pay for a vet";
			break;
		case 2:
			tempOption2Time = -1;
			// Range(1, 6) gives 1 to 5, so the kept money is 5, 10, 15, 20 or 25.
			tempOption2Money = Random.Range (1, 6) * 5;
			tempOption2Karma = -5;
			tempOption3Time = -3;
			tempOption3Karma = 20;
			tempOption2Text = "Keep the money";
			tempOption3Text = "Return it to the owner";
			break;
		case 3:
			tempOption2Time = -2;
			tempOption2Karma = 5;
			tempOption3Time = -1;
			tempOption3Money = -20;
			tempOption3Karma = 10;
			tempOption2Text = "Help the child fix the tire";
			tempOption3Text = "Buy the child a new tire";
			break;
		case 4:
			tempOption2Time = -3;
			tempOption2Karma = 10;
			tempOption3Time = -1;
			tempOption3Money = -20;
			tempOption3Karma = 10;
			tempOption2Text = "Help break into the house";
			tempOption3Text = "Pay for a locksmith";
			break;
		case 5:
			tempOption2Time = -2;
			tempOption2Money = 30;
			tempOption3Time = -1;
			tempOption3Money = -20;
			tempOption3Karma = 10;
			tempOption2Text = "Pose for a portrait";
			tempOption3Text = "Donate to the arts";
			break;
		case 6:
			tempOption2Time = -1;
			tempOption2Money = -10;
			tempOption2Karma = 5;
			tempOption3Time = -2;
			// Same roll as card 2: stealing yields 5 to 25 money for 20 karma.
			tempOption3Money = Random.Range (1, 6) * 5;
			tempOption3Karma = -20;
			tempOption2Text = "Donate a few bucks";
			tempOption3Text = "Steal all the money";
			break;
		case 7:
			tempOption2Time = -3;
			tempOption2Karma = 10;
			// One of the few positive time values; most options subtract time.
			tempOption3Time = 3;
			tempOption3Karma = -10;
			tempOption2Text = "Lead them back to the ocean";
			tempOption3Text = "Turtle soup sounds nice...";
			break;
		case 8:
			tempOption2Time = -3;
			tempOption2Karma = 10;
			tempOption3Time = -1;
			tempOption3Money = -20;
			tempOption3Karma = 10;
			tempOption2Text = "Try to fix the bike";
			tempOption3Text = "Pay for a mechanic";
			break;
		case 9:
			tempOption2Time = -3;
			tempOption2Karma = 15;
			tempOption3Time = -1;
			tempOption3Money = -30;
			tempOption3Karma = 15;
			tempOption2Text = "Try to fix the donkey";
			tempOption3Text = "Pay for a vet";
			break;
		case 10:
			tempOption2Time = -1;
			tempOption2Money = Random.Range (1, 6) * 5;
			tempOption2Karma = -5;
			tempOption3Time = -3;
			tempOption3Karma = 20;
			tempOption2Text = "Keep the money";
			tempOption3Text = "Return it to the owner";
			break;
		case 11:
			tempOption2Time = -2;
			tempOption2Karma = 5;
			tempOption3Time = -1;
			tempOption3Money = -20;
			tempOption3Karma = 10;
			tempOption2Text = "Help the child fix the board";
			tempOption3Text = "Buy the child a new board";
			break;
		case 12:
			tempOption2Time = -3;
			tempOption2Karma = 10;
			tempOption3Time = -1;
			tempOption3Money = -20;
			tempOption3Karma = 10;
			tempOption2Text = "Help break into the car";
			tempOption3Text = "Pay for a locksmith";
			break;
		case 13:
			tempOption2Time = -2;
			tempOption2Money = 30;
			tempOption3Time = -1;
			tempOption3Money = -20;
			tempOption3Karma = 10;
			tempOption2Text = "Pose for a sculpture";
			tempOption3Text = "Donate to the arts";
			break;
		case 14:
			tempOption2Time = -1;
			tempOption2Money = -10;
			tempOption2Karma = 5;
			tempOption3Time = -2;
			tempOption3Money = Random.Range (1, 6) * 5;
			tempOption3Karma = -20;
			tempOption2Text = "Donate a few bucks";
			tempOption3Text = "Steal all the money";
			break;
		case 15:
			tempOption2Time = -3;
			tempOption2Karma = 10;
			tempOption3Time = 3;
			tempOption3Karma = -10;
			tempOption2Text = "Lead them back to the pond";
			tempOption3Text = "Peking duck sounds nice...";
			break;
		case 16:
			tempOption2Time = -2;
			// Range(0, 2) gives 0 or 1, and times 2 minus 1 maps that to -1 or +1. The bet is
			// therefore -10 or +10 with even odds.
			tempOption2Money = (Random.Range (0, 2) * 2 - 1) * 10;
			// If money is below the rolled loss, the sign is flipped; e.g. with 5 money a roll
			// of -10 becomes +10.
			if (manager.YourStats ("yourMoney") < -tempOption2Money) {
				tempOption2Money = -tempOption2Money;
			}
			tempOption3Time = -2;
			// Option 3 stakes all current money. With 40 money it is -40 or +40, and with 0 money
			// it is 0 either way.
			tempOption3Money = (Random.Range (0, 2) * 2 - 1) * manager.YourStats ("yourMoney");
			tempOption2Text = "Gamble a small amount";
			tempOption3Text = "Go all in!";
			Debug.Log ("Option 2 amount: " + tempOption2Money);
			Debug.Log ("Option 3 amount: " + tempOption3Money);
			break;
		case 17:
			tempOption2Time = -1;
			// Same sign trick with 15: the bet is -15 or +15, then flipped when money is below the
			// loss.
			tempOption2Money = (Random.Range (0, 2) * 2 - 1) * 15;
			if (manager.YourStats ("yourMoney") < -tempOption2Money) {
				tempOption2Money = -tempOption2Money;
			}
			tempOption3Time = -2;
			tempOption3Karma = 10;
			tempOption2Text = "Bet a small amount";
			tempOption3Text = "Report to the police";
			break;
		case 18:
			// The same sign roll applied to time: the potion either adds or removes 3.
			tempOption2Time = (Random.Range (0, 2) * 2 - 1) * 3;
			tempOption2Money = -10;
			tempOption3Time = -3;
			tempOption3Karma = 10;
			tempOption2Text = "Take a mystery potion";
			tempOption3Text = "Take part in a ceremony";
			break;
		case 19:
			tempOption2Time = (Random.Range (0, 2) * 2 - 1) * 2;
			tempOption2Money = -10;
			tempOption3Time = -1;
			tempOption3Money = -10;
			// Karma swings by +10 or -10 on the same coin flip.
			tempOption3Karma = (Random.Range (0, 2) * 2 - 1) * 10;
			tempOption2Text = "Try to see the future";
			tempOption3Text = "Eat a mystery treat";
			break;
		case 20:
			tempOption2Time = -2;
			tempOption2Money = (Random.Range (0, 2) * 2 - 1) * 10;
			if (manager.YourStats ("yourMoney") < -tempOption2Money) {
				tempOption2Money = -tempOption2Money;
			}
			tempOption3Time = -2;
			tempOption3Money = (Random.Range (0, 2) * 2 - 1) * manager.YourStats ("yourMoney");
			tempOption2Text = "Gamble a small amount";
			tempOption3Text = "Go all in!";
			Debug.Log ("Option 2 amount: " + tempOption2Money);
			Debug.Log ("Option 3 amount: " + tempOption3Money);
			break;
		case 21:
			tempOption2Time = -1;
			tempOption2Money = (Random.Range (0, 2) * 2 - 1) * 15;
			if (manager.YourStats ("yourMoney") < -tempOption2Money) {
				tempOption2Money = -tempOption2Money;
			}
			tempOption3Time = -2;
			tempOption3Karma = 10;
			tempOption2Text = "Bet a small amount";
			tempOption3Text = "Report to the police";
			break;
		case 22:
			tempOption2Time = (Random.Range (0, 2) * 2 - 1) * 3;
			tempOption2Money = -10;
			tempOption3Time = -3;
			tempOption3Karma = 10;
			tempOption2Text = "Take a mystery potion";
			tempOption3Text = "Take part in a ceremony";
			break;
		case 23:
			tempOption2Time = (Random.Range (0, 2) * 2 - 1) * 2;
			tempOption2Money = -10;
			tempOption3Time = -1;
			tempOption3Money = -10;
			tempOption3Karma = (Random.Range (0, 2) * 2 - 1) * 10;
			tempOption2Text = "Try to see the future";
			tempOption3Text = "Eat a mystery treat";
			break;
		case 24:
			tempOption2Time = -1;
			tempOption2Money = -5;
			getPickupFrom2 = 0;
			tempOption3Time = -1;
			tempOption3Karma = -5;
			getPickupFrom3 = 0;
			tempOption2Text = "Buy some candy";
			tempOption3Text = "Steal some candy";
			break;
		case 25:
			tempOption2Time = -3;
			tempOption2Karma = 10;
			tempOption3Time = -1;
			tempOption3Money = -10;
			getPickupFrom3 = 1;
			tempOption2Text = "Listen to local band";
			tempOption3Text = "Buy a record";
			break;
		case 26:
			tempOption2Time = 1;
			tempOption2Money = -10;
			tempOption3Time = -1;
			tempOption3Money = -10;
			getPickupFrom3 = 2;
			tempOption2Text = "Buy booze to drink";
			tempOption3Text = "Buy booze to keep";
			break;
		case 27:
			tempOption2Time = -2;
			tempOption2Karma = 5;
			tempOption3Time = -3;
			tempOption3Karma = -5;
			getPickupFrom3 = 3;
			tempOption2Text = "Spend time petting the puppy";
			tempOption3Text = "Catch and keep the puppy";
			break;
		case 28:
			tempOption2Time = -2;
			tempOption2Money = 50;
			tempOption2Karma = -10;
			tempOption3Time = -1;
			tempOption3Karma = -5;
			getPickupFrom3 = 4;
			tempOption2Text = "Sell the ring";
			tempOption3Text = "Keep the ring";
			break;
		case 29:
			tempOption2Time = -2;
			// Below 10 money the resale loses 20, otherwise it gains 40. For example, 9 money
			// gives -20 and 10 money gives +40.
			if (manager.YourStats ("yourMoney") < 10) {
				tempOption2Money = -20;
			} else {
				tempOption2Money = 40;
			}
			tempOption3Time = -1;
			tempOption3Money = -10;
			getPickupFrom3 = 5;
			tempOption2Text = "Re-sell the game";
			tempOption3Text = "Keep the game";
			break;
		case 30:
			tempOption2Time = -2;
			tempOption2Karma = 5;
			tempOption3Time = -1;
			tempOption3Karma = -5;
			getPickupFrom3 = 6;
			tempOption2Text = "Take ticket and see movie";
			tempOption3Text = "Take ticket but skip movie";
			break;
		case 31:
			tempOption2Time = 2;
			tempOption2Karma = -5;
			tempOption3Time = -1;
			tempOption3Karma = -5;
			getPickupFrom3 = 7;
			tempOption2Text = "Take coffee to drink";
			tempOption3Text = "Take coffee to keep";
			break;
		case 32:
			// Overrides the false set before the switch; cards 32 to 39 all do this.
			manager.SetOnPerson (true);
			tempOption2Time = -1;
			tempOption2Money = -5;
			tempOption2Karma = 5;
			tempOption3Time = -1;
			tempOption3Karma = 20;
			tempOption2Text = "Give money for snacks";
			tempOption3Text = "Select item from inventory";
			break;
		case 33:
			manager.SetOnPerson (true);
			tempOption2Time = -2;
			tempOption2Karma = 5;
			tempOption3Time = -1;
			tempOption3Karma = 30;
			tempOption2Text = "Sit and listen to his music";
			tempOption3Text = "Select item from inventory";
			break;
		case 34:
			manager.SetOnPerson (true);
			tempOption2Time = -1;
			tempOption2Money = -10;
			tempOption2Karma = 10;
			tempOption3Time = -1;
			tempOption3Karma = 30;
			tempOption2Text = "Give him some money";
			tempOption3Text = "Select item from inventory";
			break;
		case 35:
			manager.SetOnPerson (true);
			tempOption2Time = -2;
			tempOption2Karma = 5;
			tempOption3Time = -1;
			tempOption3Karma = 30;
			tempOption2Text = "Listen to her talk";
			tempOption3Text = "Select item from inventory";
			break;
		case 36:
			manager.SetOnPerson (true);
			tempOption2Time = -2;
			tempOption2Karma = 5;
			tempOption3Time = -1;
			tempOption3Karma = 40;
			tempOption2Text = "Comfort her for a while";
			tempOption3Text = "Select item from inventory";
			break;
		case 37:
			manager.SetOnPerson (true);
			tempOption2Time = -2;
			tempOption2Money = -5;
			tempOption2Karma = 15;
			tempOption3Time = -1;
			tempOption3Karma = 40;
			tempOption2Text = "Play against him for a while";
			tempOption3Text = "Select item from inventory";
			break;
		case 38:
			manager.SetOnPerson (true);
			tempOption2Time = -2;
			tempOption2Karma = 5;
			tempOption3Time = -1;
			tempOption3Karma = 20;
			tempOption2Text = "Debate him for a while";
			tempOption3Text = "Select item from inventory";
			break;
		case 39:
			manager.SetOnPerson (true);
			tempOption2Time = -1;
			tempOption2Money = -5;
			tempOption2Karma = 5;
			tempOption3Time = -1;
			tempOption3Karma = 20;
			tempOption2Text = "Buy him a cup of coffee";
			tempOption3Text = "Select item from inventory";
			break;
		case 40:
			tempOption2Time = -1;
			// Range(2, 9) times 5 gives 10 to 40 money in steps of 5, paid for with 30 karma.
			tempOption2Money = Random.Range (2, 9) * 5;
			tempOption2Karma = -30;
			// Range(2, 7) gives 2 to 6 time, a gain rather than a cost.
			tempOption3Time = Random.Range (2, 7);
			tempOption3Karma = -30;
			tempOption2Text = "Pray for money";
			tempOption3Text = "Pray for time";
			break;
		case 41:
			tempOption2Time = -1;
			tempOption2Money = -30;
			// The mirror of card 40: karma of 10 to 40 bought with 30 money.
			tempOption2Karma = Random.Range (2, 9) * 5;
			tempOption3Time = Random.Range (2, 7);
			tempOption3Money = -30;
			tempOption2Text = "Pray for karma";
			tempOption3Text = "Pray for time";
			break;
		case 42:
			tempOption2Time = -1;
			tempOption2Money = Random.Range (2, 6) * 5;
			tempOption2Karma = -20;
			// Cards 42 and 43 use narrower rolls than 40 and 41. Money or karma ranges from 10 to
			// 25 and time from 2 to 4, at a cost of 20.
			tempOption3Time = Random.Range (2, 5);
			tempOption3Karma = -20;
			tempOption2Text = "Pray for money";
			tempOption3Text = "Pray for time";
			break;
		case 43:
			tempOption2Time = -1;
			tempOption2Money = -20;
			tempOption2Karma = Random.Range (2, 6) * 5;
			tempOption3Time = Random.Range (2, 5);
			tempOption3Money = -20;
			tempOption2Text = "Pray for karma";
			tempOption3Text = "Pray for time";
			break;
		case 44:
			tempOption2Time = -1;
			tempOption2Money = -20;
			tempOption2Karma = 10;
			tempOption3Time = -1;
			// Donating everything moves the whole balance into karma. With 35 money, option 3 is
			// -35 money and +35 karma; with 0 money both are 0.
			tempOption3Money = -manager.YourStats ("yourMoney");
			tempOption3Karma = manager.YourStats ("yourMoney");
			tempOption2Text = "Donate a little";
			tempOption3Text = "Donate all you have";
			break;
		case 45:
			tempOption2Time = -3;
			tempOption2Karma = 20;
			tempOption3Time = -6;
			tempOption3Karma = 40;
			tempOption2Text = "Volunteer for a short time";
			tempOption3Text = "Volunteer for a long time";
			break;
		case 46:
			tempOption2Time = -1;
			tempOption2Money = -20;
			tempOption2Karma = 10;
			tempOption3Time = -1;
			tempOption3Money = -manager.YourStats ("yourMoney");
			tempOption3Karma = manager.YourStats ("yourMoney");
			tempOption2Text = "Donate a little";
			tempOption3Text = "Donate all you have";
			break;
		case 47:
			tempOption2Time = -3;
			tempOption2Karma = 20;
			tempOption3Time = -6;
			tempOption3Karma = 40;
			tempOption2Text = "Help out for a short time";
			tempOption3Text = "Help out for a long time";
			break;
		}
		// Marked only after the options are filled, which keeps this index out of every later
		// draw.
		cardCompletedArray [cardNumber] = true;
		return cardNumber;
	}

	/// <summary>
	/// Scans the flags and returns true at the first unused card, or false once all 48 have been
	/// drawn. Callers can check this before SetNewCard, whose draw loop needs an unused card.
	/// </summary>
	public bool AreThereCardsLeft ()
	{
		for (int i = 0; i < cardCompletedArray.Length; i++) {
			if (cardCompletedArray [i] == false) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Reached through the string-based Invoke in SetNewCard, 1.5 seconds after the last card
	/// starts the fade.
	/// </summary>
	void LoadGameOver ()
	{
		// Loads by scene name, so a scene named GameOver must be included in the build settings.
		UnityEngine.SceneManagement.SceneManager.LoadScene ("GameOver");
	}
}
