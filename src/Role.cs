/*
 * A player figure that holds a number, adds a dropped wine's value to it and reports back through
 * callbacks. Init resets it for a round. OnTriggerStay2D takes a released wine and marks the role
 * drunken past 21. Move and FadeAway animate a pairing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Role : MonoBehaviour
{
    public int num;
    private int maxNum = 21;
    private Text text;
    public Image starImage;

    private Image roleImage;
    
    public Text nameText;
    public Spine.Unity.SkeletonGraphic roleAnimation;

    public int type;

    public bool starred { get; set; }

    private CanvasGroup canvasGroup;

    public bool drunken;
    public Action drunkenAction;

    private Vector2 initPos;

    /// <summary>
    /// Manager callback run after each wine is taken; Init sets it.
    /// </summary>
    private Action nextWine;
    
    /// <summary>
    /// Resets what a replay may have changed (flags, opacity, label, animation) and records initPos
    /// from the current position.
    /// </summary>
    public void Init(int num, Action nextWine)
    {
        this.num = num;
        text = transform.Find("Image").GetComponentInChildren<Text>();
        text.text = num.ToString();
        canvasGroup = GetComponent<CanvasGroup>();
        text.raycastTarget = false;
        if (starImage)
        {
            starImage.enabled = false;
            starImage.raycastTarget = false;
        }

        if (nameText)
        {
            nameText.enabled = false;
        }
        
        initPos = transform.localPosition;
        
        this.nextWine = nextWine;
        
        drunken = false;
        
        moving = false;
        
        canvasGroup.alpha = 1;
        
        if(roleAnimation)
            roleAnimation.AnimationState.SetAnimation(0, "idle", true);
    }

    public void CalculateNum(int a)
    {
        num += a;
        text.text = num.ToString();
    }

    /// <summary>
    /// Unlike Init, this does not check starImage or nameText for null, so a starred role needs
    /// both assigned.
    /// </summary>
    public void SetStar()
    {
        starImage.enabled = true;
        starred = true;
        nameText.enabled = true;
    }

    private bool moving;

    private void BeInLiquor()
    {
        drunken = true;
        roleAnimation.AnimationState.SetAnimation(0,"xuanyun",true);
        drunkenAction?.Invoke();
        transform.localScale = Vector3.one * 1.5f;
    }

    /// <summary>
    /// Runs each physics step while a wine overlaps. The beSendOut and mouseUp checks make a wine
    /// count once, and only after it is released. Drunken or moving roles ignore wines.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collider)
    {
        if(drunken)  return;
        if (moving)
        {
            return;
        }
        var wine = collider.gameObject.GetComponent<Wine>();
        if (wine && !wine.beSendOut && wine.mouseUp)
        {
            var total = wine.num + num;
            // The sum is kept even past 21: 15 plus an 8 stores 23 and makes the role drunken.
            if (total > maxNum && !drunken)
            {
                BeInLiquor();
            }
            num = total;
            text.text = num.ToString();
            wine.BeSendOut();
            nextWine();
        }
    }

    public void FadeAway()
    {
        StartCoroutine(Fade(60));
    }

    /// <summary>
    /// Waits time*2 frames (120 from FadeAway), then over another 120 frames lowers alpha by 1/120
    /// and rises to y 1300; from y 200 that is about 9.2 units per frame.
    /// </summary>
    IEnumerator Fade(int time)
    {
        var t = time *2;
        time *= 2;
        roleAnimation.AnimationState.SetAnimation(0, "idle2", true);
        while (time > 0)
        {
            time--;
            yield return new WaitForEndOfFrame();
        }
        float fadeSpeed = 1f / t;
        float moveSpeed =( 1300 - transform.localPosition.y) / t;
        while (t > 0)
        {
            t--;
            canvasGroup.alpha -= fadeSpeed;
            transform.localPosition += new Vector3(0, moveSpeed, 0);
            yield return new WaitForEndOfFrame();
        }

        // Marked drunken only at the end, so TryMatch skips the role from then on.
        drunken = true;
    }

    /// <summary>
    /// Sets moving so OnTriggerStay2D ignores wines; only Init clears it.
    /// </summary>
    public void Move(Vector2 targetPos, int time)
    {
        moving = true;
        transform.localScale = Vector3.one * 1.5f;
        StartCoroutine(MoveWithTime(targetPos, time));
    }

    IEnumerator MoveWithTime(Vector2 targetPos, int time)
    {
        while (time > 0)
        {
            transform.localPosition = Vector3.Lerp( transform.localPosition,targetPos, 0.1f);
            time--;
            yield return new WaitForEndOfFrame();   
        }

        transform.localPosition = targetPos;
    }
}
