/*
 * Runs a timed chat quiz: the girl's line appears as a bubble, two replies are offered in random
 * order, a correct pick moves on to her next line, and a wrong pick ends the round with a loss.
 * Init loads the Dialogue asset once. Each round then resets the index and, after 60 frames, seeds
 * ChatTextManager and ChoosePanel. ChoosePanel calls AddBoyChatBubble, which chains
 * AddGirlChatBubble and then ShowChoosePanel, each after a one-second delay. ShowResult calls
 * PlayAgain to replay or to hand control to GameController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChatManager : MonoBehaviour
{
    private List<string> girlWords;
    private List<string> wrongAnswers = new List<string>();
    private List<string> rightAnswers = new List<string>();

    private ChoosePanel choosePanel;
    private ChatTextManager chatTextManager;
    private Image goalImage;
    private Vector2 endPos;
    private ShowResult result;
    private Image maskImage;
    private bool again = false;
    private int currentIndex;
    /// <summary>
    /// Alternates the next game state each time PlayAgain leaves the chat: false picks OneGirl,
    /// true picks OneBoy, and the flag then flips.
    /// </summary>
    private bool turn=false;
    public void Init()
    {
        // The asset load and scene lookups run only on the first call; a replay from PlayAgain
        // sets again and reuses the cached references.
        if (!again)
        {
            Dialogue dialogue = Resources.Load<Dialogue>("dialogue");
            girlWords = dialogue.girlWords;
            wrongAnswers = dialogue.wrongAnswers;
            rightAnswers = dialogue.rightAnswers;

            result = transform.Find("result").GetComponent<ShowResult>();
            result.Init(PlayAgain);
            result.gameObject.SetActive(false);
            maskImage = transform.Find("mask")?.GetComponent<Image>();
            goalImage = transform.Find("goalGuidance").GetComponent<Image>();
            // The guidance image's start position mirrored across x; for example, a start of (300,
            // 50) gives (-300, 50).
            endPos = new Vector2(-goalImage.transform.localPosition.x, goalImage.transform.localPosition.y);
            StartCoroutine(GoalImageShowMove(60));




            chatTextManager = GetComponentInChildren<ChatTextManager>();
            choosePanel = GetComponentInChildren<ChoosePanel>(true);
        }
        currentIndex = 0;
        again = false;
        chatTextManager.ClearAllChatBubble();
        StartCoroutine(OthersInit(60));
    }

    IEnumerator GoalImageShowMove(int time)
    {
        var curTime = time;
        while (time > 0)
        {
            time--;
            // Each frame covers 10% of the remaining distance, so after 60 frames about 0.9^60,
            // roughly 0.2%, is left before the snap below.
            goalImage.transform.localPosition = Vector3.Lerp(goalImage.transform.localPosition, new Vector3(0, 200, 0), 0.1f);
            yield return new WaitForEndOfFrame();
        }
        goalImage.transform.localPosition = new Vector3(0, 200, 0);
        yield return new WaitForSeconds(1);
        if (maskImage != null)
        {
            maskImage.gameObject.SetActive(false);
        }
        while (curTime > 0)
        {
            curTime--;
            goalImage.transform.localPosition = Vector3.Lerp(goalImage.transform.localPosition, endPos, 0.1f);
            yield return new WaitForEndOfFrame();
        }
        goalImage.transform.localPosition = endPos;
        // Puts the image back at its starting x, since endPos.x is that value negated.
        goalImage.transform.localPosition = new Vector3(-endPos.x, endPos.y, 0);

    }

    IEnumerator OthersInit(int time)
    {
        while (time > 0)
        {
            time--;
            yield return new WaitForEndOfFrame();
        }
        chatTextManager.Init(girlWords[currentIndex]);
        // Range(0, 2) returns 0 or 1, so the right answer lands on either button with equal odds.
        if (UnityEngine.Random.Range(0, 2) > 0)
        {
            choosePanel.Init(wrongAnswers[currentIndex], rightAnswers[currentIndex], AddBoyChatBubble);
        }
        else
        {
            choosePanel.Init(rightAnswers[currentIndex], wrongAnswers[currentIndex], AddBoyChatBubble);
        }
    }

    public void AddBoyChatBubble(string str)
    {
        chatTextManager.AddChatBubble(str, true);
        StartCoroutine(AddGirlChatBubble(str));
    }

    IEnumerator AddGirlChatBubble(string str)
    {
        yield return new WaitForSeconds(1);
        // Compares the picked text with the right answer for the line that is still current, so
        // the index must not advance before this check.
        if (str.Equals(rightAnswers[currentIndex]))
        {
            // After the last line is answered correctly, the win result is sent and play stops.
            if (currentIndex == girlWords.Count - 1)
            {
                result.SendResult(true, true);
                yield break;
            }
        }
        else
        {
            result.SendResult(false, true);
            yield break;
        }


        AddIndex();



        // Shows her next line one second after the reply, and ShowChoosePanel waits another second
        // before offering the next pair.
        chatTextManager.AddChatBubble(girlWords[currentIndex], false);
        StartCoroutine(ShowChoosePanel());
    }

    IEnumerator ShowChoosePanel()
    {
        yield return new WaitForSeconds(1);

        if (UnityEngine.Random.Range(0, 2) > 0)
        {
            choosePanel.Resume(rightAnswers[currentIndex], wrongAnswers[currentIndex]);
        }
        else
        {
            choosePanel.Resume(wrongAnswers[currentIndex], rightAnswers[currentIndex]);
        }
    }
    public void PlayAgain(bool again)
    {
        if (again)
        {
            this.again = true;
            Init();
            result.gameObject.SetActive(false);
        }
        else
        {
            GameController.Instance.curState = turn ? GameController.GameState.OneBoy : GameController.GameState.OneGirl;
            turn = !turn;
            GameController.Instance.nextState = true;
        }
    }

    /// <summary>
    /// Wraps back to 0 once the index passes the last line.
    /// </summary>
    private void AddIndex()
    {
        currentIndex++;
        if (currentIndex > girlWords.Count - 1)
        {
            currentIndex = 0;
        }
    }
}
