/*
 * Plays the card game through the GameTest helpers and checks its rules: option colours, card
 * drawing and money-dependent offers. The first test replays games until clicking an option you
 * can't afford is shown to change nothing. The second draws every remaining card and then checks
 * how the game ends. The third replays games, first at starting money and then after spending
 * below 10, until every money rule has been seen both ways.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on: GameManager's greying and Cards' draw and money.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void OptionsGreyByCostAndSignAndATooDearOneIsRefused()
    {
        // Whole games repeat, since a game can run out of time without any option becoming too
        // dear.
        bool refused = false;
        while (!refused)
        {
            StartGame();
            while (Stat("yourTime") > 0)
            {
                int card = Card, money = Stat("yourMoney"), time = Stat("yourTime");
                Cards cards = Cards;
                // Money costs are negative, so -15 with 10 in hand is unaffordable; option 3 never
                // counts on a person card.
                bool can2 = -cards.tempOption2Money <= money, can3 = -cards.tempOption3Money <= money && !IsPerson(card);
                CheckIcons("Op2", cards.tempOption2Time, cards.tempOption2Money, cards.tempOption2Karma, can2);
                // The icons use plain affordability, without the person-card exception.
                CheckIcons("Op3", cards.tempOption3Time, cards.tempOption3Money, cards.tempOption3Karma, -cards.tempOption3Money <= money);
                Assert.Equal(can2 ? Color.white : Color.grey, TextOf("Option2Button").color);
                // On a person card option 3 lights up with the inventory instead.
                Assert.Equal(IsPerson(card) ? ImageOf("InventoryGrid").color : can3 ? Color.white : Color.grey, TextOf("Option3Button").color);
                Assert.True(IsPerson(card) || ImageOf("InventoryGrid").color.Equals(Color.grey));
                // Option 2 is tried first, and null means both options are affordable.
                string tooDear = !can2 ? "Option2Button" : !can3 && !IsPerson(card) ? "Option3Button" : null;
                if (tooDear != null)
                {
                    Click(tooDear);
                    // A refused click leaves the card, money and time unchanged.
                    Assert.Equal((card, money, time), (Card, Stat("yourMoney"), Stat("yourTime")));
                    refused = true;
                }
                // Spends what it can, so that options become too dear.
                bool spend3 = can3 && cards.tempOption3Money < Math.Min(0, can2 ? cards.tempOption2Money : 0);
                Click(spend3 ? "Option3Button" : can2 && cards.tempOption2Money < 0 ? "Option2Button" : "Option1Button");
            }
        }
    }

    // An icon is white when the option is affordable and changes that stat.
    private static void CheckIcons(string option, int time, int money, int karma, bool affordable)
    {
        Assert.Equal(affordable && time != 0 ? Color.white : Color.grey, ImageOf(option + "Time").color);
        Assert.Equal(affordable && money != 0 ? Color.white : Color.grey, ImageOf(option + "Money").color);
        Assert.Equal(affordable && karma != 0 ? Color.white : Color.grey, ImageOf(option + "Karma").color);
    }

    [Fact]
    public async Task EachCardComesOnceAndThe48thEndsTheGameThoughAChoiceComesDuringTheFade()
    {
        StartGame();
        // The starting card counts too, and Add returns false on a repeat.
        var drawn = new HashSet<int> { Card };
        while (Cards.AreThereCardsLeft())
            Assert.True(drawn.Add(Cards.SetNewCard()));
        Assert.Equal(48, drawn.Count);
        // A choice during the fade must not draw again from no cards: that draw never returns.
        var choice = Task.Run(() => Click("Option1Button"));
        // If the click hangs, the 10-second delay finishes first and Assert.Same fails.
        Assert.Same(choice, await Task.WhenAny(choice, Task.Delay(TimeSpan.FromSeconds(10))));
        // After 1.4 seconds the black screen is up but the scene hasn't changed yet.
        Play.Frames(1.4f);
        Assert.Equal(("Game", Color.black), (Scene, ImageOf("BlackScreen").color));
        Play.Frames(0.2f);
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void GamblesBetsResaleAndDonationsFollowTheMoneyYouHave()
    {
        var seen = new HashSet<string>();
        bool poor = false;
        // Eight means four rules, each with and without the below-10 mark.
        while (seen.Count < 8)
        {
            StartGame();
            // The first game draws every card at $20; later ones spend below 10 first.
            while (poor && Stat("yourMoney") >= 10 && Stat("yourTime") > 0)
            {
                CheckMoneyRules(Card, seen);
                Click(-Cards.tempOption2Money <= Stat("yourMoney") && Cards.tempOption2Money < 0 ? "Option2Button" : "Option1Button");
            }
            // A game that runs out of time before money drops below 10 is restarted.
            if (Stat("yourTime") <= 0)
                continue;
            CheckMoneyRules(Card, seen);
            // Drawing without choosing keeps money fixed while every remaining card is checked.
            while (Cards.AreThereCardsLeft())
                CheckMoneyRules(Cards.SetNewCard(), seen);
            poor = true;
        }
    }

    private static void CheckMoneyRules(int card, HashSet<string> seen)
    {
        Cards cards = Cards;
        int money = Stat("yourMoney");
        string rule;
        switch (card)
        {
            case 16:
            case 20:
                rule = "gamble";
                // The small gamble turns to a win of 10 when money is below a loss of 10.
                Assert.Equal(10, money < 10 ? cards.tempOption2Money : Math.Abs(cards.tempOption2Money));
                // Option 3 risks or wins exactly the money in hand.
                Assert.Equal(money, Math.Abs(cards.tempOption3Money));
                break;
            case 17:
            case 21:
                rule = "bet";
                Assert.Equal(15, money < 15 ? cards.tempOption2Money : Math.Abs(cards.tempOption2Money));
                break;
            case 29:
                rule = "resell";
                // Resale pays 40, but costs 20 below 10.
                Assert.Equal(money < 10 ? -20 : 40, cards.tempOption2Money);
                break;
            case 44:
            case 46:
                rule = "donate all";
                Assert.Equal((-money, money), (cards.tempOption3Money, cards.tempOption3Karma));
                break;
            default:
                return;
        }
        // Cards with no money rule return early and are never recorded.
        seen.Add(rule + (money < 10 ? " below 10" : ""));
    }
}
