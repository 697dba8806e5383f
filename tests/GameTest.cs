using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one shared world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes that host/ builds with the host's own clicks and the stand-in's frames. The
/// cards are random: each test follows what was drawn.
/// </summary>
public abstract class GameTest
{
    // Seeded so that a failing run plays the same way again.
    protected GameTest()
    {
        UnityEngine.Random.InitState(7);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static Cards Cards => GameObject.Find("GameManager").GetComponent<Cards>();
    protected static int Card => int.Parse(ImageOf("CardImage").sprite.name.Substring("card ".Length));
    protected static bool IsItem(int card) => card >= 24 && card <= 31;
    protected static bool IsPerson(int card) => card >= 32 && card <= 39;

    protected static GameManager Manager => GameObject.Find("GameManager").GetComponent<GameManager>();
    protected static int Stat(string name) => Manager.YourStats(name);
    // The name of the button that holds item i, as the scene named it.
    protected static string Item(int i) => Manager.pickupButtons[i].name;
    protected static Text TextOf(string name) => GameObject.Find(name).GetComponent<Text>();
    protected static Image ImageOf(string name) => GameObject.Find(name).GetComponent<Image>();
    protected static AudioSource SoundOf(string name) => GameObject.Find(name).GetComponent<AudioSource>();

    // A new run of the program, through the title into a game.
    protected static void StartGame()
    {
        Play.Start();
        Play.Command("StartButton");
        Play.Command("ContinueButton");
    }

    // Clicks a shown button and runs the frame in which the game answers it.
    protected static void Click(string name)
    {
        Assert.Null(Play.Act(name));
        Play.Frames(Play.Frame);
    }

    // Ignores cards until the one shown is wanted; false when the time runs out first.
    protected static bool IgnoreUntil(Func<int, bool> wanted)
    {
        while (Stat("yourTime") > 0)
        {
            if (wanted(Card))
                return true;
            Click("Option1Button");
        }
        return false;
    }
}
