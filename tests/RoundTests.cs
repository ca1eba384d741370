using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class RoundTests : SceneTest
{
    public RoundTests()
    {
        Load();
    }

    private static void Reply(string text)
    {
        // Which of the two buttons carries a given reply is not fixed, so the button is found by
        // its label.
        var button = new[] { "upButton", "downButton" }.First(name => GameObject.Find(name)?.GetComponentInChildren<Text>().text == text);
        Assert.True(Host.Click(button));
        Host.Wait(3);
    }

    private static void WinChat()
    {
        foreach (var right in Resources.Load<Dialogue>("dialogue").rightAnswers)
        {
            Reply(right);
        }
    }

    [Fact]
    public void StartOpensHomeThenThePairingRound()
    {
        Assert.Contains("home", Screen);
        Assert.DoesNotContain("boys", Screen);
        Assert.True(Host.Click("start"));
        Host.Wait(3);
        Assert.DoesNotContain("home", Screen);
        Assert.All(Roles("boys"), boy => Assert.InRange(boy.num, 2, 8));
        Assert.All(Roles("girls"), girl => Assert.InRange(girl.num, 6, 10));
        // The girls' numbers take three distinct values.
        Assert.Equal(3, Roles("girls").Select(girl => girl.num).Distinct().Count());
        Assert.Equal(Setting.Instance.wines[0], CurrentWine.num);
        Assert.Contains("name \"目标\"\n", Screen.Replace("\r", ""));
    }

    [Fact]
    public void PairingRoundIsWonByTheStarsPairAndLostPastEveryMatch()
    {
        Host.Click("start");
        Host.Wait(3);
        var boy = Roles("boys").First(role => !role.starImage.enabled);
        var girls = Roles("girls");
        // Give brings a role's number to the value given, so boy and girl sum to 21. A pair
        // without the star gets drunk and fades but leaves the round open.
        Give(boy, 21 - girls[1].num);
        Host.Wait(2);
        Assert.True(girls[1].drunken && boy.drunken);
        Assert.True(boy.GetComponent<CanvasGroup>().alpha < 0.01f);
        Assert.DoesNotContain("title", Screen);

        var girl = girls[0];
        Give(Star, 21 - girl.num);
        Assert.Contains("title \"配对成功\"", Screen);
        Assert.Equal("idle2", girl.roleAnimation.AnimationState.current);

        EnterRound(GameController.GameState.OneBoy);
        // At 16 the star passes 21 with any girl, whose numbers run 6 to 10 (16 + 6 = 22), so no
        // match is left and the round is lost.
        Give(Star, 16);
        Assert.Contains("title \"配对失败\"", Screen);
    }

    [Fact]
    public void DrinkRoundIsWonAboveTheGirlAndLostPast21()
    {
        EnterRound(GameController.GameState.OneGirl);
        var girl = GameObject.Find("girl").GetComponent<Role>();
        Assert.InRange(girl.num, 16, 20);
        // The girl holds 16 to 20. One above her wins, and 22 passes 21 and loses.
        Give(Star, girl.num + 1);
        Assert.Contains("title \"配对成功\"", Screen);

        EnterRound(GameController.GameState.OneGirl);
        Give(Star, 22);
        Assert.Contains("title \"配对失败\"", Screen);
    }

    [Fact]
    public void ChatIsWonByEveryRightReplyAndLostByAWrongOne()
    {
        EnterRound(GameController.GameState.ChatUp);
        var dialogue = Resources.Load<Dialogue>("dialogue");
        Reply(dialogue.wrongAnswers[0]);
        Assert.Contains("title \"搭讪失败\"", Screen);

        // The result panel's button retries the chat from its first line.
        Host.Click("Button");
        Host.Wait(3);
        for (int i = 0; i < dialogue.girlWords.Count; i++)
        {
            Assert.Contains(dialogue.girlWords[i], Screen);
            Assert.DoesNotContain("title", Screen);
            Reply(dialogue.rightAnswers[i]);
        }
        Assert.Contains("title \"搭讪成功\"", Screen);
    }

    [Fact]
    public void ResultPanelRetriesGoesOnToTheChatThenTheRoundsInTurnAndBack()
    {
        Host.Click("start");
        Host.Wait(3);
        Give(Star, 16);
        // After a loss the same button retries the round. The panel closes and the star gets a
        // fresh number from 2 to 8.
        Assert.True(Host.Click("Button"));
        Host.Wait(3);
        Assert.DoesNotContain("result", Screen);
        Assert.InRange(Star.num, 2, 8);

        Give(Star, 21 - Roles("girls")[0].num);
        Host.Click("Button");
        Host.Wait(3);
        Assert.Contains("  chat", Screen);
        WinChat();
        Host.Click("Button");
        Host.Wait(3);
        // Rounds run pairing, chat, two, chat, one, and each is found on screen by its indented
        // name.
        Assert.Contains("  two", Screen);

        Give(Star, GameObject.Find("girl").GetComponent<Role>().num + 1);
        Host.Click("Button");
        Host.Wait(3);
        WinChat();
        Host.Click("Button");
        Host.Wait(3);
        Assert.Contains("  one", Screen);

        Give(Star, 16);
        // Back leaves a round midway and the round's screen goes.
        Assert.True(Host.Click("back"));
        Host.Wait(3);
        Assert.Contains("home", Screen);
        Assert.DoesNotContain("  one", Screen);
    }

    [Fact]
    public void DrinksHighlightGoHomeAndMakeRolesDrunk()
    {
        Host.Click("start");
        Host.Wait(3);
        var wine = CurrentWine;
        var home = wine.transform.localPosition;
        var girl = Roles("girls")[0];
        var finger = new PointerEventData { position = wine.transform.position };
        wine.OnPointerDown(finger);
        finger.position = girl.transform.position;
        wine.OnDrag(finger);
        Host.Wait(0.1f);
        // A drink held over a role enlarges it from 1.5 to 1.7, and moving away shrinks it back.
        Assert.Equal(1.7f, girl.transform.localScale.x);
        finger.position = Vector2.zero;
        wine.OnDrag(finger);
        Host.Wait(0.1f);
        Assert.Equal(1.5f, girl.transform.localScale.x);
        wine.OnPointerUp(finger);
        // Once let go, the drink is at the local origin after one second and back at its start
        // spot after two.
        Host.Wait(1);
        Assert.Equal(Vector3.zero, wine.transform.localPosition);
        Host.Wait(1);
        Assert.Equal(home, wine.transform.localPosition);

        foreach (var role in new[] { Roles("boys").First(boy => !boy.starImage.enabled), girl })
        {
            var drink = CurrentWine;
            Give(role, 22);
            Assert.True(role.drunken);
            Assert.Equal(22, role.num);
            Assert.Equal("xuanyun", role.roleAnimation.AnimationState.current);
            // Each pour replaces the current wine with a new one.
            Assert.NotSame(drink, CurrentWine);
        }

        // A refill is poured only once let go, not while the finger passes over a role.
        Assert.True(Host.Drag(CurrentWine.name, Roles("girls")[1].name));
        Host.Wait(0.1f);
        var refill = CurrentWine;
        var passed = Roles("girls")[2];
        var before = passed.num;
        finger = new PointerEventData { position = refill.transform.position };
        refill.OnPointerDown(finger);
        finger.position = passed.transform.position;
        refill.OnDrag(finger);
        Host.Wait(0.1f);
        // Passing over a role leaves its number unchanged until release.
        Assert.Equal(before, passed.num);
    }
}
