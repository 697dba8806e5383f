/*
 * Sets up the three scenes in code. Register stores one builder per scene name in
 * SceneManager.sceneBuilders. When LoadPending reaches a pending scene, it first drops every
 * object not kept, then calls that scene's builder, then sends Awake to the new scripts. Each
 * builder makes GameObjects, which join Engine.objects as they are made, and adds the scripts to
 * them. It then gives the scripts' public fields the texts, images and buttons made here, and
 * points each button's click at a script method. The order of making is the order that
 * GameObject.Find searches and that Play.Screen prints.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's three scenes in code from the real classes, as the scene files would hold
/// them. Art is a blank placeholder sprite named after what it shows.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before the first LoadPending; a scene name with no builder makes the dictionary
    /// lookup in LoadPending throw.
    /// </summary>
    public static void Register()
    {
        SceneManager.sceneBuilders["TitleScreen"] = BuildTitleScreen;
        SceneManager.sceneBuilders["Game"] = BuildGame;
        SceneManager.sceneBuilders["GameOver"] = BuildGameOver;
    }

    private static void BuildTitleScreen()
    {
        var manager = new GameObject("TitleManager");
        var title = manager.AddComponent<TitleManager>();
        AddFader(manager);
        AddSound(manager, 0.3f).Play();
        // The panel starts hidden, and ContinueButton is its child, so GameObject.Find skips the
        // button until the panel is shown.
        title.startInstructionsImage = AddPanel("StartInstructions");
        AddButton("ContinueButton", title.ContinueButtonPushed, title.startInstructionsImage);
        title.howToPlayImage = AddPanel("HowToPlay");
        AddButton("BackButton", title.BackButtonPushed, title.howToPlayImage);
        AddButton("StartButton", title.StartButtonPushed);
        AddButton("HowToPlayButton", title.HowToPlayButtonPushed);
        AddButton("QuitButton", title.QuitButtonPushed);
        // muteImage is the button's own Image, so its colour is what the tests read as grey or
        // white.
        title.muteImage = AddButton("MuteButton", title.MuteButtonPushed).GetComponent<Image>();
        // Made after the title scripts. Awake then marks its object kept, so it outlives later
        // loads.
        new GameObject("MusicMuter").AddComponent<MusicMuter>();
    }

    private static void BuildGame()
    {
        var manager = new GameObject("GameManager");
        var game = manager.AddComponent<GameManager>();
        // Lives on GameManager's object, which is where the tests look it up.
        manager.AddComponent<Cards>();
        AddFader(manager);
        // The card sound gets 0.5 but is not played here. The tests expect mute to set it to 0 and
        // unmute to bring back 0.5.
        AddSound(manager, 0.5f);
        game.yourTimeText = AddText("YourTimeText");
        game.yourMoneyText = AddText("YourMoneyText");
        game.yourKarmaText = AddText("YourKarmaText");
        game.hoursPlusText = AddText("HoursPlusText");
        game.moneyPlusText = AddText("MoneyPlusText");
        game.karmaPlusText = AddText("KarmaPlusText");
        // Starts with no sprite; the tests later read "card N" from the sprite it is given.
        game.curCardImage = AddImage("CardImage", null);
        // Sprites named "card 0" to "card 47". They are Objects, not GameObjects, so they are
        // never in the scene or printed.
        game.cardImages = Enumerable.Range(0, 48).Select(i => Art("card " + i)).ToArray();
        game.option1Text = AddOption("Option1Button", game.Option1Pushed);
        game.option2Text = AddOption("Option2Button", game.Option2Pushed);
        game.option3Text = AddOption("Option3Button", game.Option3Pushed);
        game.op1Time = AddImage("Op1Time", "time icon");
        game.op1Money = AddImage("Op1Money", "money icon");
        game.op1Karma = AddImage("Op1Karma", "karma icon");
        game.op2Time = AddImage("Op2Time", "time icon");
        game.op2Money = AddImage("Op2Money", "money icon");
        game.op2Karma = AddImage("Op2Karma", "karma icon");
        game.op3Time = AddImage("Op3Time", "time icon");
        game.op3Money = AddImage("Op3Money", "money icon");
        game.op3Karma = AddImage("Op3Karma", "karma icon");
        game.inventoryText = AddText("InventoryText", "Inventory");
        game.inventoryGrid = AddImage("InventoryGrid", "inventory grid");
        // Button i holds item i and calls InventoryButton{i}Pushed, so both arrays must stay in
        // the same order. The tests expect person card 32 + i to want item i.
        string[] items = { "Candy", "Record", "Booze", "Puppy", "Ring", "VideoGame", "MovieTicket", "Coffee" };
        Action[] uses = { game.InventoryButton0Pushed, game.InventoryButton1Pushed, game.InventoryButton2Pushed, game.InventoryButton3Pushed,
            game.InventoryButton4Pushed, game.InventoryButton5Pushed, game.InventoryButton6Pushed, game.InventoryButton7Pushed };
        game.pickupButtons = items.Select((item, i) => AddButton(item, uses[i])).ToArray();
        // Hidden, so Find and Screen skip each item until the game shows it.
        foreach (GameObject item in game.pickupButtons)
            item.SetActive(false);
        game.muteImage = AddButton("MuteButton", game.MuteButtonPressed).GetComponent<Image>();
        // Music sits on its own object, which is kept across loads. When the Game scene loads
        // again, the old ScoreKeeper comes first in Engine.objects, so Find returns it and the new
        // one destroys itself in Awake.
        var scoreKeeper = new GameObject("ScoreKeeper");
        scoreKeeper.AddComponent<ScoreKeeper>();
        AddSound(scoreKeeper, 0.3f).Play();
    }

    private static void BuildGameOver()
    {
        var manager = new GameObject("GameOverManager");
        var gameOver = manager.AddComponent<GameOverManager>();
        AddFader(manager);
        // No field holds this text; the tests read it by name.
        AddText("TestFinalScore");
        gameOver.animalName = AddText("AnimalName");
        gameOver.thanksText = AddText("ThanksText");
        gameOver.largeAnimalImage = AddImage("LargeAnimalImage", null);
        // Clear at first; the tests expect the result to turn it white and give it the animal's
        // sprite.
        gameOver.largeAnimalImage.color = Color.clear;
        // Each of the 24 animals gets an image named "Small " plus the animal, whose sprite is the
        // animal's name, in this order.
        string[] animals = { "Foxhound", "Siamese Cat", "Shark", "Snake", "Rhino", "Monkey", "Panda", "Raccoon", "Spider", "Skunk",
            "Bullet Ant", "Kiwi Bird", "Pig", "Rabbit", "Cow", "Sheep", "Rat", "Lobster", "Trout", "Eel", "Cockroach", "Earthworm",
            "Blobfish", "Slug" };
        gameOver.smallAnimalImages = animals.Select(animal => AddImage("Small " + animal, animal)).ToArray();
        foreach (Image small in gameOver.smallAnimalImages)
            small.color = Color.grey;
        AddButton("PlayButton", gameOver.PlayButtonPushed);
        AddButton("QuitButton", gameOver.QuitButtonPressed);
    }

    private static Sprite Art(string shows)
    {
        // A null name means no sprite, as for CardImage and LargeAnimalImage.
        return shows == null ? null : new Sprite { name = shows };
    }

    // The full-screen "BlackScreen", black and shown at first, handed to the manager's fader.
    private static void AddFader(GameObject manager)
    {
        var blackScreen = AddImage("BlackScreen", "black screen");
        blackScreen.color = Color.black;
        manager.AddComponent<ScreenFader>().blackScreen = blackScreen;
    }

    private static AudioSource AddSound(GameObject owner, float volume)
    {
        var sound = owner.AddComponent<AudioSource>();
        // The AudioSource setter clamps the volume to 0 to 1.
        sound.volume = volume;
        return sound;
    }

    private static Image AddImage(string name, string shows, GameObject parent = null)
    {
        // The parent is set before the Image is added. A null parent leaves the object at top
        // level, shown for as long as it is active itself.
        var image = new GameObject(name) { parent = parent }.AddComponent<Image>();
        image.sprite = Art(shows);
        return image;
    }

    private static Text AddText(string name, string text = "")
    {
        var label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static GameObject AddPanel(string name)
    {
        // The panel's sprite is named after the panel, and hiding it also hides every child given
        // to AddButton.
        var panel = AddImage(name, name).gameObject;
        panel.SetActive(false);
        return panel;
    }

    // A button's click calls the script method that its name says, as its OnClick list would.
    private static GameObject AddButton(string name, Action onClick, GameObject parent = null)
    {
        // The button's Image shows a sprite named after the button.
        var button = AddImage(name, name, parent).gameObject;
        button.AddComponent<Button>().onClick.AddListener(onClick);
        return button;
    }

    // An option button shows its own text, which its TextHighlight colours on hover.
    private static Text AddOption(string name, Action onClick)
    {
        var option = new GameObject(name);
        // It has no Image, so Screen prints this object's Text. Play.Act's hover and leave look
        // for pointer handlers among these components.
        option.AddComponent<Button>().onClick.AddListener(onClick);
        var text = option.AddComponent<Text>();
        option.AddComponent<TextHighlight>().theText = text;
        return text;
    }
}
