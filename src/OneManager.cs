/*
 * Runs one round of a sum-to-21 pairing game. Boys and girls get distinct random numbers, and two
 * wine objects take turns being offered. A role that takes a wine adds its value and calls
 * ShowNextWine, which swaps the wines and runs TryMatch. TryMatch fades ordinary pairs whose
 * numbers total 21, wins when the starred boy is paired, and loses once he can no longer reach a
 * free girl. Init must run first, and the again flag makes a replay reuse the cached UI references
 * and skip the intro animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class OneManager : MonoBehaviour
{
    private List<Role> boys = new List<Role>();
    private List<Role> girls = new List<Role>();
    private List<Wine> wines = new List<Wine>();

    /// <summary>
    /// Index into boys of the starred boy whose pairing wins the round; RoleInit picks it at
    /// random.
    /// </summary>
    public int starBoyIndex;

    private Vector2 leftCenterPos = new Vector2(-100, 70);
    private Vector2 rightCenterPos = new Vector2(100, 70);
    /// <summary>
    /// Y of the first role in each column; each later role sits 420 lower, so rows land at 620, 200
    /// and -220.
    /// </summary>
    private float startY = 620f;

    public static bool nextWine;

    /// <summary>
    /// Which of the first two wines is on offer; ShowNextWine toggles it between 0 and 1, and
    /// WineInit does not reset it.
    /// </summary>
    private int curWine;
    /// <summary>
    /// Local positions from the wines' first layout, kept across replays: slot 0 is the offer spot
    /// and the last slot is where a taken wine is parked.
    /// </summary>
    private Vector3[] winesPos;

    private Image loveImage;
    private Image maskImage;

    /// <summary>
    /// Largest number the starred boy can hold and still total 21 with some free girl, which is 21
    /// minus the smallest free girl number; girls 6 and 9 give 15.
    /// </summary>
    private int starBoyMaxNum;

    public void Init()
    {
        RoleInit();
        WineInit();
        // On a replay the cached references and the intro animation are kept; only the first Init
        // looks them up.
        if (!again)
        {
            loveImage = transform.Find("love").GetComponent<Image>();
            result = transform.Find("result").GetComponent<ShowResult>();
            result.Init(PlayAgain);
            result.gameObject.SetActive(false);
            maskImage = transform.Find("mask")?.GetComponent<Image>();
            goalImage = transform.Find("goalGuidance").GetComponent<Image>();
            // Mirror of the guidance image's starting x, used as the second target of
            // GoalImageShowMove.
            endPos = new Vector2(-goalImage.transform.localPosition.x, goalImage.transform.localPosition.y);
            StartCoroutine(GoalImageShowMove(60));
        }

        again = false;

        loveImage.enabled = false;
    }

    /// <summary>
    /// Slides the guidance image toward (0, 200), waits a second, hides the mask, then slides it
    /// toward endPos. Each frame covers 10% of the remaining gap, so after 60 frames about 0.9^60 ≈
    /// 0.2% is left and the snap after each loop is barely visible.
    /// </summary>
    IEnumerator GoalImageShowMove(int time)
    {
        var fromPos = new Vector3(0, 200, 0);
        var curTime = time;

        while (time > 0)
        {
            time--;
            goalImage.transform.localPosition = Vector3.Lerp(goalImage.transform.localPosition, fromPos, 0.1f);
            yield return new WaitForEndOfFrame();
        }

        goalImage.transform.localPosition = fromPos;

        yield return new WaitForSeconds(1);

        maskImage?.gameObject.SetActive(false);
        
        while (curTime > 0)
        {
            curTime--;
            goalImage.transform.localPosition = Vector3.Lerp(goalImage.transform.localPosition, endPos, 0.1f);
            yield return new WaitForEndOfFrame();
        }

        goalImage.transform.localPosition = endPos;
        // Ends at (-endPos.x, endPos.y), which is the position the image had when Init read it.
        goalImage.transform.localPosition = new Vector3(-endPos.x, endPos.y, 0);
    }
    
    /// <summary>
    /// Boys get distinct numbers from 2 to 8 and girls from 6 to 10, placed in two columns, and one
    /// random boy is starred. At most 7 boys and 5 girls fit, otherwise DifferentRandom returns
    /// null.
    /// </summary>
    public void RoleInit()
    {
        var boyList = GameObject.Find("boys").GetComponentsInChildren<Role>();
        var nums = DifferentRandom(2, 8, boyList.Length);
        boys.Clear();
        for (int i = 0; i < boyList.Length; i++)
        {
            boyList[i].Init(nums[i], ShowNextWine);
            boys.Add(boyList[i]);
            // Only boys report overdrinking into drunkenNum; this method leaves girls'
            // drunkenAction unset.
            boyList[i].drunkenAction = GetRoleDrunken;
            boyList[i].drunken = false;
            boyList[i].transform.localPosition = new Vector3(-350f, startY - i * 420f, 0);
        }

        var girlList = GameObject.Find("girls").GetComponentsInChildren<Role>();
        nums = DifferentRandom(6, 10, girlList.Length);
        girls.Clear();
        starBoyMaxNum = 0;
        for (int i = 0; i < girlList.Length; i++)
        {
            girlList[i].Init(nums[i], ShowNextWine);
            girls.Add(girlList[i]);
            if (21 - nums[i] > starBoyMaxNum)
            {
                starBoyMaxNum = 21 - nums[i];
            }

            girlList[i].drunken = false;
            girlList[i].transform.localPosition = new Vector3(350f, startY - i * 420f, 0);
        }

        starBoyIndex = Random.Range(0, boys.Count);
        boys[starBoyIndex].SetStar();
        
    }

    private int curWineIndex = 0;
    
    /// <summary>
    /// Gives each wine the next value from Setting's cycling list, hides them all, shows only the
    /// current one and resets drunkenNum for a new round.
    /// </summary>
    public void WineInit()
    {
        curWineIndex = 0;
        
        // true includes inactive wines, since all but the current one are left hidden.
        var wineList = GameObject.Find("wines").GetComponentsInChildren<Wine>(true);

        if (winesPos == null)
        {
            winesPos = new Vector3[wineList.Length];
        }

        wines.Clear();
        for (int i = 0; i < wineList.Length; i++)
        {
            wineList[i].Init(Setting.Instance.wines[curWineIndex]);
            NextIndex();
            wines.Add(wineList[i]);
            // Zero marks a slot not yet recorded, so later moves of the wines do not overwrite the
            // stored positions.
            if (winesPos[i] == Vector3.zero)
            {
                winesPos[i] = wineList[i].transform.localPosition;
            }

            wines[i].gameObject.SetActive(false);
        }

        wines[curWine].gameObject.SetActive(true);
        drunkenNum = 0;
    }

    /// <summary>
    /// Steps through Setting.Instance.wines and wraps; with three entries it yields 0, 1, 2, 0.
    /// </summary>
    public void NextIndex()
    {
        curWineIndex++;
        
        if (curWineIndex > Setting.Instance.wines.Count - 1)
        {
            curWineIndex = 0;
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// A Role calls this after taking the offered wine. The wine is parked at the last slot, and
    /// the other of the first two wines returns to the offer slot with the next configured value.
    /// Then pairs are checked.
    /// </summary>
    public void ShowNextWine()
    {
        wines[curWine].transform.localPosition = winesPos[wines.Count - 1];
        curWine++;
        if (curWine > 1) curWine = 0;
        wines[curWine].Resume(winesPos[0], Setting.Instance.wines[curWineIndex]);
        NextIndex();
        nextWine = false;
        TryMatch();
    }

    private int drunkenNum;

    /// <summary>
    /// Order matters: early loss check, then pairing, then recomputing starBoyMaxNum over the
    /// still-free girls, then the end check that uses the new bound.
    /// </summary>
    private void TryMatch()
    {
        // No free girl can make 21 with the starred boy any more, so the round is lost at once.
        if (boys[starBoyIndex].num > starBoyMaxNum)
        {
            result.SendResult(false);
            return;
        }
        
        for (int i = 0; i < boys.Count; i++)
        {
            if (boys[i].drunken)
            {
                continue;
            }

            for (int j = 0; j < girls.Count; j++)
            {
                // A paired girl is marked drunken so later boys and later calls skip her.
                if(girls[j].drunken) continue;
                
                if (boys[i].num + girls[j].num == 21)
                {
                    if (i == starBoyIndex)
                    {
                        Victory(i, j, 60);
                        return;
                    }
                    else
                    {
                        drunkenNum++;
                        girls[j].drunken = true;
                        // The boy is not flagged here; Role.Fade marks him drunken when its
                        // animation ends, so drunkenNum counts him now.
                        Fade(i, j, 60);
                    }
                    // A boy pairs with at most one girl per call.
                    break;
                }
            }
        }
        
        starBoyMaxNum = 0;
        for (int i = 0; i < girls.Count; ++i)
        {
            if(girls[i].drunken) continue;
            
            if (21 - girls[i].num > starBoyMaxNum)
            {
                starBoyMaxNum = 21 - girls[i].num;
            }
        }

        // All other boys are out and the offered wine would push the starred boy past the bound,
        // so no win remains. One girl left at 7 gives a bound of 14, and a starred 10 facing a 5
        // reaches 15.
        if (drunkenNum == boys.Count - 1 && boys[starBoyIndex].num + wines[curWine].num > starBoyMaxNum)
        {
            result.SendResult(false);
        }
    }

    /// <summary>
    /// Partial Fisher–Yates shuffle: the first count entries of the full min..max array are
    /// distinct random picks, and callers read only those. For min 2 and max 8 the array holds 7
    /// values.
    /// </summary>
    public int[] DifferentRandom(int min, int max, int count)
    {
        if (max - min + 1 < count|| max < min)
        {
            return null;
        }
        int[] resultArray = new int[max - min + 1];
        int value = min;
        for (int i = 0; i < resultArray.Length; i++)
        {
            resultArray[i] = value;
            value++;
        }
        for(int i=0; i < count; i++)
        {
            int randomNum = UnityEngine.Random.Range(i, max - min + 1);
            int temp = resultArray[randomNum];
            resultArray[randomNum] = resultArray[i];
            resultArray[i] = temp;
        }
        return resultArray;
    }

    public void Fade(int boy,  int girl, int time)
    {
        // The boy ends 300 units left of the girl.
        boys[boy].Move(girls[girl].transform.localPosition - new Vector3(300, 0), time);
        girls[girl].FadeAway();
        boys[boy].FadeAway();
    }

    private void Victory(int boy, int girl, int time)
    {
        boys[boy].Move(girls[girl].transform.localPosition - new Vector3(300, 0), time);
        // The heart waits the same frame count as the move, so it appears once the boy has
        // arrived.
        StartCoroutine(ShowLoveImage(time, girls[girl].transform.localPosition, girl));
    }

    IEnumerator ShowLoveImage(int time, Vector2 girlPos,int girl)
    {
        while (time > 0)
        {
            time--;
            yield return new WaitForEndOfFrame();
        }

        loveImage.transform.localPosition = girlPos - new Vector2(150, 0);
        loveImage.enabled = true;
        
        boys[starBoyIndex].roleAnimation.AnimationState.SetAnimation(0, "idle2", true);
        girls[girl].roleAnimation.AnimationState.SetAnimation(0, "idle2", true);

        yield return new WaitForSeconds(1.5f);
        
        result.SendResult(true);
    }

    private ShowResult result;

    /// <summary>
    /// Callback for ShowResult: true replays the round with the cached UI, false hands control to
    /// GameController's ChatUp state.
    /// </summary>
    public void PlayAgain(bool again)
    {
        if (again)
        {
            // Set before Init so it skips the one-time setup; Init clears it again.
            this.again = true;
            Init();
            result.gameObject.SetActive(false);
        }
        else
        {
            GameController.Instance.curState = GameController.GameState.ChatUp;
            GameController.Instance.nextState = true;
        }
    }

    private bool again;
    
    public void GetRoleDrunken()
    {
        drunkenNum++;
    }

    private Image goalImage;
    private Vector2 endPos;
}
