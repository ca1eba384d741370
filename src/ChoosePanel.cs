/*
 * Slides a two-button reply panel into view and reports the clicked text through the callback
 * given to Init. It then hides the panel and resets it to its resting position for the next
 * Resume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChoosePanel : MonoBehaviour
{
    public Text upText;
    public Text downText;
    private Action<string> buttonAction;
    Vector3 targetPos = new Vector3(0, -685, 0);
    private Vector2 startPos;

    public void Init(string up, string down, Action<string> action)
    {
        // buttonAction is null only before the first Init, so the resting position is taken once,
        // before any slide has moved the panel.
        if (buttonAction == null)
            startPos = transform.localPosition;
        Resume(up, down);
        buttonAction = action;
    }


    public void MoveShow(int time)
    {
        StartCoroutine(MoveShowEnumerator(time));
    }

    IEnumerator MoveShowEnumerator(int time)
    {
        while (time > 0)
        {
            time--;
            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, 0.1f);
            yield return new WaitForEndOfFrame();
        }
        transform.localPosition = targetPos;
    }

    public void UpButtonClick()
    {
        transform.gameObject.SetActive(false);
        buttonAction(upText.text);
        // Restoring startPos after the callback lets the next Resume slide in from the same place.
        transform.localPosition = startPos;
    }

    public void DownButtonClick()
    {
        transform.gameObject.SetActive(false);
        buttonAction(downText.text);
        transform.localPosition = startPos;
    }

    public void Resume(string up, string down)
    {
        upText.text = up;
        downText.text = down;
        transform.gameObject.SetActive(true);
        MoveShow(60);
    }

}
