/*
 * Plays whole games through Play's commands and the GameTest helpers, with the random seed set to
 * 7 by the base constructor. Each test checks what is shown by object name, the stats from
 * GameManager, and the values of the card now drawn from Cards. Cards come at random, so tests
 * ignore cards with Option1, or start a new game, until the one they need is drawn. Timing tests
 * split the 1.5 s before a scene load into 1.4 s and 0.2 s, so they see the screen just before the
 * load and just after it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test for each job in the game's list, in its order.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void TheTitleFadesFromBlackToClearWithItsMusicAt03()
    {
        // Start runs 4 s, which lets the opening fade finish.
        Play.Start();
        // By then the fade has left BlackScreen clear and disabled.
        Assert.Equal((Color.clear, false), (ImageOf("BlackScreen").color, ImageOf("BlackScreen").enabled));
        Assert.Equal((0.3f, true), (SoundOf("TitleManager").volume, SoundOf("TitleManager").isPlaying));
    }

    [Fact]
    public void ContinueFadesToBlackWithTheMusicDownThenOpensTheGame()
    {
        Play.Start();
        // ContinueButton is inside the hidden StartInstructions panel.
        Assert.Null(GameObject.Find("ContinueButton"));
        Play.Command("StartButton");
        // Act, not Command, so the 4 s of RunOn does not run; the test times the frames itself.
        Assert.Null(Play.Act("ContinueButton"));
        // About 84 frames: still on the title, with the screen black and the music lowered.
        Play.Frames(1.4f);
        Assert.Equal(("TitleScreen", Color.black), (Scene, ImageOf("BlackScreen").color));
        Assert.True(SoundOf("TitleManager").volume < 0.3f);
        // The pending load runs at the end of the frame that crosses 1.5 s.
        Play.Frames(0.2f);
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void HowToPlayShowsItsPanelAndBackHidesIt()
    {
        Play.Start();
        Play.Command("HowToPlayButton");
        Assert.NotNull(GameObject.Find("HowToPlay"));
        Play.Command("BackButton");
        Assert.Null(GameObject.Find("HowToPlay"));
    }

    [Fact]
    public void MuteOnTheTitleTogglesAndHoldsInTheGame()
    {
        Play.Start();
        // Each Command also runs 4 s, so any fade has ended before the check.
        Play.Command("MuteButton");
        Assert.Equal((0f, Color.grey), (SoundOf("TitleManager").volume, ImageOf("MuteButton").color));
        Play.Command("MuteButton");
        Assert.Equal((0.3f, Color.white), (SoundOf("TitleManager").volume, ImageOf("MuteButton").color));
        // Muted again before starting, so the game should open muted.
        Play.Command("MuteButton");
        Play.Command("StartButton");
        Play.Command("ContinueButton");
        Assert.Equal((0f, 0f, Color.grey), (SoundOf("GameManager").volume, SoundOf("ScoreKeeper").volume, ImageOf("MuteButton").color));
    }

    [Fact]
    public void QuitEndsTheGameOnTheTitleAndOnGameOver()
    {
        Play.Start();
        // StartGame calls Play.Start, whose Engine.Reset clears quitRequested, so the next check
        // can expect false.
        Play.Command("QuitButton");
        Assert.True(Application.quitRequested);
        StartGame();
        // The Command that ends the time also runs RunOn, which covers the fade and the load.
        while (Scene == "Game")
            Play.Command("Option1Button");
        Assert.False(Application.quitRequested);
        Play.Command("QuitButton");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ARoundShowsTheDrawnCardAndNoCardComesTwice()
    {
        StartGame();
        Assert.Equal(("24", "$20", "0"), (TextOf("YourTimeText").text, TextOf("YourMoneyText").text, TextOf("YourKarmaText").text));
        var seen = new HashSet<int>();
        while (Stat("yourTime") > 0)
        {
            // HashSet.Add returns false for a card already seen.
            Assert.True(seen.Add(Card));
            Assert.Equal(new[] { Cards.tempOption1Text, Cards.tempOption2Text, Cards.tempOption3Text },
                new[] { "Option1Button", "Option2Button", "Option3Button" }.Select(option => TextOf(option).text));
            // Only person cards, 32 to 39, have this third option.
            Assert.Equal(IsPerson(Card), Cards.tempOption3Text == "Select item from inventory");
            Click("Option1Button");
        }
    }

    [Fact]
    public void IgnoringLosesOneTimeAndBringsTheNextCard()
    {
        StartGame();
        int card = Card;
        Click("Option1Button");
        // One ignore takes the time from 24 to 23 and shows "-1".
        Assert.Equal(("23", "-1"), (TextOf("YourTimeText").text, TextOf("HoursPlusText").text));
        Assert.NotEqual(card, Card);
    }

    [Fact]
    public void OptionsApplyTheCardShowEachChangeForOneAndAHalfSecondsAndHandOutItems()
    {
        StartGame();
        // IgnoreUntil is false when the time runs out. The random sequence carries on, so a new
        // game draws new cards.
        while (!IgnoreUntil(IsItem))
            StartGame();
        // Read before the click, because the next card replaces the Cards fields.
        int item = Cards.getPickupFrom3;
        Choose("Option3Button", Cards.tempOption3Time, Cards.tempOption3Money, Cards.tempOption3Karma);
        Assert.NotNull(GameObject.Find(Item(item)));
        // Affordable means the cost is covered, for example -15 against 20 dollars.
        Assert.True(IgnoreUntil(card => -Cards.tempOption2Money <= Stat("yourMoney")));
        Choose("Option2Button", Cards.tempOption2Time, Cards.tempOption2Money, Cards.tempOption2Karma);
    }

    private static void Choose(string option, int time, int money, int karma)
    {
        // Lets the changes shown by an earlier click clear first.
        Play.Frames(2f);
        var before = (Stat("yourTime"), Stat("yourMoney"), Stat("yourKarma"));
        Click(option);
        Assert.Equal((before.Item1 + time, before.Item2 + money, before.Item3 + karma), (Stat("yourTime"), Stat("yourMoney"), Stat("yourKarma")));
        // For example -3 shows "-3", 5 shows "+5", and 0 shows nothing.
        var shown = (Change(time), Change(money), Change(karma));
        Play.Frames(1.4f);
        Assert.Equal(shown, (TextOf("HoursPlusText").text, TextOf("MoneyPlusText").text, TextOf("KarmaPlusText").text));
        Play.Frames(0.2f);
        Assert.Equal(("", "", ""), (TextOf("HoursPlusText").text, TextOf("MoneyPlusText").text, TextOf("KarmaPlusText").text));
    }

    // What a choice shows for one stat: "+N", "-N", or nothing for 0.
    private static string Change(int n) => n > 0 ? "+" + n : n < 0 ? n.ToString() : "";

    [Fact]
    public void AnItemGivesTheKarmaOfThePersonWhoWantsItElseTenAndGoes()
    {
        bool matched = false, unmatched = false;
        // New games go on until both a matched use and an unmatched use have happened.
        while (!(matched && unmatched))
        {
            StartGame();
            var held = new List<int>();
            // Person cards count only while an item is held.
            while (IgnoreUntil(card => IsItem(card) || IsPerson(card) && held.Count > 0))
            {
                if (IsItem(Card))
                {
                    bool affordable = -Cards.tempOption3Money <= Stat("yourMoney");
                    if (affordable)
                        held.Add(Cards.getPickupFrom3);
                    Click(affordable ? "Option3Button" : "Option1Button");
                    continue;
                }
                int card = Card, karma = Stat("yourKarma"), time = Stat("yourTime");
                Click("Option3Button");
                // Option 3 on a person card waits for an item: the card, the karma and the time
                // stay the same.
                Assert.Equal((card, karma, time), (Card, Stat("yourKarma"), Stat("yourTime")));
                // For example, card 35 wants item 3, Ring; with no match, the first held item is
                // used.
                int item = held.Contains(card - 32) ? card - 32 : held[0];
                Assert.Equal((Color.white, Color.white), (ImageOf("InventoryGrid").color, ImageOf(Item(item)).color));
                // A matched item gives the card's option 3 karma; any other gives 10.
                int gain = item == card - 32 ? Cards.tempOption3Karma : 10;
                matched |= item == card - 32;
                unmatched |= item != card - 32;
                Click(Item(item));
                held.Remove(item);
                Assert.Equal(karma + gain, Stat("yourKarma"));
                Assert.Null(GameObject.Find(Item(item)));
            }
        }
    }

    [Fact]
    public void HoverTurnsAnOptionYellowButAGreyedOneKeepsItsGrey()
    {
        StartGame();
        // Nothing is held, since only ignoring happened, so the person card's third option is
        // grey.
        while (!IgnoreUntil(IsPerson))
            StartGame();
        Play.Command("hover Option3Button");
        Assert.Equal(Color.grey, TextOf("Option3Button").color);
        Play.Command("leave Option3Button");
        Assert.Equal(Color.grey, TextOf("Option3Button").color);
        Play.Command("hover Option1Button");
        Assert.Equal(Color.yellow, TextOf("Option1Button").color);
        Play.Command("leave Option1Button");
        Assert.Equal(Color.white, TextOf("Option1Button").color);
    }

    [Fact]
    public void MuteInTheGameSetsTheCardSoundAndTheMusic()
    {
        StartGame();
        Play.Command("MuteButton");
        Assert.Equal((0f, 0f, Color.grey), (SoundOf("GameManager").volume, SoundOf("ScoreKeeper").volume, ImageOf("MuteButton").color));
        Play.Command("MuteButton");
        // Unmute brings back the volumes given in BuildGame: 0.5 for the card sound, 0.3 for the
        // music.
        Assert.Equal((0.5f, 0.3f, Color.white), (SoundOf("GameManager").volume, SoundOf("ScoreKeeper").volume, ImageOf("MuteButton").color));
    }

    [Fact]
    public void WhenTimeRunsOutTheScreenFadesTheKarmaIsKeptAndGameOverOpens()
    {
        StartGame();
        Assert.False(ImageOf("BlackScreen").enabled);
        while (Stat("yourTime") > 0)
            Click(Cards.tempOption2Karma > 0 && -Cards.tempOption2Money <= Stat("yourMoney") ? "Option2Button" : "Option1Button");
        int karma = Stat("yourKarma");
        Play.Frames(1.4f);
        // 1.4 s after the last click, the card sound is still at 0.5 and the scene has not
        // changed.
        Assert.Equal(("Game", Color.black, 0.5f), (Scene, ImageOf("BlackScreen").color, SoundOf("GameManager").volume));
        Assert.Equal(karma, GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>().GetFinalScore());
        Play.Frames(0.2f);
        Assert.Equal(("GameOver", "Your final karma: " + karma), (Scene, TextOf("TestFinalScore").text));
    }

    [Fact]
    public void TheResultNamesAndLightsTheAnimalOfTheKarmaBand()
    {
        StartGame();
        var scoreKeeper = GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>();
        var bandEdges = new[] { (140, "Foxhound"), (139, "Siamese Cat"), (0, "Cow"), (-1, "Sheep"), (-10, "Sheep"), (-11, "Rat"), (-80, "Blobfish"), (-81, "Slug") };
        foreach (var (karma, animal) in bandEdges)
        {
            scoreKeeper.SetFinalScore(karma);
            SceneManager.LoadScene("GameOver");
            // The first frame ends with the load, which builds the scene and sends Awake. The
            // second frame sends Start to the new scripts.
            Play.Frames(2 * Play.Frame);
            Assert.Equal(("Your final karma: " + karma, animal), (TextOf("TestFinalScore").text, TextOf("AnimalName").text));
            Assert.Equal((animal, Color.white), (ImageOf("LargeAnimalImage").sprite.name, ImageOf("LargeAnimalImage").color));
            var lit = Object.FindObjectsOfType<UnityEngine.UI.Image>().Where(image => image.gameObject.name.StartsWith("Small ") && image.color.Equals(Color.white));
            // Exactly one small image is lit, and it is the named animal.
            Assert.Equal("Small " + animal, Assert.Single(lit).gameObject.name);
        }
    }

    [Fact]
    public void PlayAgainFadesToAFreshGameWithTheMuteKeptAndOneScoreKeeper()
    {
        StartGame();
        Play.Command("MuteButton");
        while (Scene == "Game")
            Play.Command("Option1Button");
        Assert.Null(Play.Act("PlayButton"));
        Play.Frames(1.4f);
        Assert.Equal(("GameOver", Color.black), (Scene, ImageOf("BlackScreen").color));
        Play.Frames(0.2f);
        Assert.Equal(("Game", "24", "$20", "0"), (Scene, TextOf("YourTimeText").text, TextOf("YourMoneyText").text, TextOf("YourKarmaText").text));
        Assert.Equal((0f, 0f, Color.grey), (SoundOf("GameManager").volume, SoundOf("ScoreKeeper").volume, ImageOf("MuteButton").color));
        // The kept ScoreKeeper stays, and the one from the new build destroys itself.
        Assert.Single(Object.FindObjectsOfType<ScoreKeeper>());
    }
}
