/*
 * Runs a drinking round. Each boy and the girl get a starting number, one boy is randomly starred,
 * and draggable drinks carry values taken from Setting. Each Role receives ShowNextWine as a
 * callback; that method swaps the two drink objects and runs TryMatch to decide the round, while
 * roles report drunkenness through GetRoleDrunken. The starred boy wins by passing the girl's
 * number without going over 21, which triggers a walk-over and a heart before the win result.
 * ShowResult calls PlayAgain to replay or to move to the ChatUp state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TwoManager : MonoBehaviour
{
    private List<Role> boys = new List<Role>();
    private List<Wine> wines = new List<Wine>();
    private Vector2 leftCenterPos = new Vector2(-100, 70);
    private Vector2 rightCenterPos = new Vector2(100, 70);
    private float startY = 620;
    private Vector3[] winesPos;
    private int starBoyIndex;
    private Role girl;
    /// <summary>
    /// Count of drunk reports received through GetRoleDrunken; WineInit resets it to 0.
    /// </summary>
    private int drunkenNum;
    /// <summary>
    /// Index of the drink currently on offer; ShowNextWine toggles it between 0 and 1.
    /// </summary>
    private int curWine = 0;
    private Image loveImage;
    private Image maskImage;
    private ShowResult result;
    private bool again = false;
    private Image goalImage;
    private Vector2 endPos;

    /// <summary>
    /// Position in Setting.Instance.wines of the next value to hand out; NextIndex advances it and
    /// wraps it to 0.
    /// </summary>
    private int curWineIndex = 0;
    public void Init()
    {
        RoleInit();
        WineInit();

        if (!again)
        {
            //爱心心
            loveImage = transform.Find("love").GetComponent<Image>();
            result = transform.Find("result").GetComponent<ShowResult>();
            result.Init(PlayAgain);
            result.gameObject.SetActive(false);
            maskImage = transform.Find("mask")?.GetComponent<Image>();
            goalImage = transform.Find("goalGuidance").GetComponent<Image>();
            endPos = new Vector2(-goalImage.transform.localPosition.x, goalImage.transform.localPosition.y);
            StartCoroutine(GoalImageShowMove(60));
        }
        again = false;
        loveImage.enabled = false;
    }

    IEnumerator GoalImageShowMove(int time)
    {
        var curTime = time;
        while (time > 0)
        {
            time--;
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
        goalImage.transform.localPosition = new Vector3(-endPos.x, endPos.y, 0);

    }

    public void RoleInit()
    {

        Role[] boyList = GameObject.Find("boys").GetComponentsInChildren<Role>();
        // Distinct starting numbers from 2 to 8, one per boy.
        int[] nums = DifferentRandom(2, 8, boyList.Length);
        boys.Clear();

        for (int i = 0; i < boyList.Length; i++)
        {
            boyList[i].Init(nums[i], ShowNextWine);
            boys.Add(boyList[i]);
            boyList[i].drunkenAction = GetRoleDrunken;
            boyList[i].drunken = false;
            // Stacks the boys in a column 420 units apart: y is 620, 200 and -220 for the first
            // three.
            boyList[i].transform.localPosition = new Vector3(-350, startY - i * 420, 0);
        }

        girl = GameObject.Find("girl").GetComponent<Role>();

        // Random.Range with ints excludes the upper bound, so the girl starts between 16 and 20.
        girl.Init(Random.Range(16, 21), ShowNextWine);
        girl.drunken = false;


        // Any boy can be starred, and the index stays fixed for the whole round.
        starBoyIndex = Random.Range(0, boys.Count);
        boys[starBoyIndex].SetStar();
    }

    public void WineInit()
    {
        curWineIndex = 0;
        Wine[] wineList = GameObject.Find("wines").GetComponentsInChildren<Wine>(true);
        // Slot positions are captured only the first time, from the layout before any drink has
        // moved, so replays reuse them.
        if (winesPos == null)
        {
            winesPos = new Vector3[wineList.Length];
        }


        wines.Clear();
        for (int i = 0; i < wineList.Length; i++)
        {
            // Drinks take consecutive Setting values; with three values, four drinks get the
            // values at indices 0, 1, 2 and 0.
            wineList[i].Init(Setting.Instance.wines[curWineIndex]);
            NextIndex();
            wines.Add(wineList[i]);
            if (winesPos[i] == Vector3.zero)
            {
                winesPos[i] = wineList[i].transform.localPosition;
            }
            wines[i].gameObject.SetActive(false);
        }
        wines[curWine].gameObject.SetActive(true);

        drunkenNum = 0;
    }

    public void NextIndex()
    {
        curWineIndex++;
        if (curWineIndex > Setting.Instance.wines.Count - 1)
        {
            curWineIndex = 0;
        }
    }

    public int[] DifferentRandom(int min, int max, int count)
    {
        // Returns null when the range holds fewer than count values or when max is below min.
        if (max - min + 1 < count || max < min)
        {
            return null;
        }
        int[] res = new int[max - min + 1];
        int v = min;
        for (int i = 0; i < res.Length; i++)
        {
            res[i] = v;
            v++;
        }

        int temp;
        int index;
        // A partial Fisher–Yates shuffle: each step swaps a random value from slot c onward into
        // slot c, so the first count entries are distinct. For example, 2 to 8 gives 7 values, and
        // for three boys only slots 0 to 2 are shuffled and used.
        for (int c = 0; c < count; c++)
        {
            index = Random.Range(c, max - min + 1);
            temp = res[index];
            res[index] = res[c];
            res[c] = temp;
        }
        return res;
    }


    public void ShowNextWine()
    {
        // The outgoing drink parks at the last slot's position while the other one resumes at the
        // first slot.
        wines[curWine].transform.localPosition = winesPos[wines.Count - 1];
        curWine++;
        // Only the first two drinks alternate, in the order 0, 1, 0.
        if (curWine > 1)
        {
            curWine = 0;
        }
        wines[curWine].Resume(winesPos[0], Setting.Instance.wines[curWineIndex]);
        NextIndex();
        TryMatch();
    }


    private void TryMatch()
    {
        //爆掉
        if (boys[starBoyIndex].num > 21)
        {
            result.SendResult(false, false);
            return;
        }
        // This check runs after the bust test, so a win needs the starred boy above the girl yet
        // at most 21; for example, girl 18 and boy 19 wins.
        if (boys[starBoyIndex].num > girl.num)
        {
            Victory(60);
            return;
        }

        // Once the drunk count reaches one less than the number of boys, a loss is declared if the
        // drink on offer would push the starred boy past 21; for example, 17 plus 6 gives 23.
        if (drunkenNum == boys.Count - 1 && boys[starBoyIndex].num + wines[curWine].num > 21)
        {
            result.SendResult(false, false);
            return;
        }
    }

    private void Victory(int time)
    {
        // The boy walks to a point 300 units left of the girl over time frames. ShowLoveImage
        // waits the same frame count before showing the heart 150 units left of her.
        boys[starBoyIndex].Move(girl.transform.localPosition - new Vector3(300, 0, 0), time);
        StartCoroutine(ShowLoveImage(time, girl.transform.localPosition));
    }

    IEnumerator ShowLoveImage(int time, Vector2 girlPos)
    {
        while (time > 0)
        {
            time--;
            yield return new WaitForEndOfFrame();
        }
        loveImage.transform.localPosition = girlPos - new Vector2(150, 0);
        loveImage.enabled = true;
        // Both roles loop the idle2 animation on track 0 for 1.5 seconds before the win result is
        // sent.
        boys[starBoyIndex].roleAnimation.AnimationState.SetAnimation(0, "idle2", true);
        girl.roleAnimation.AnimationState.SetAnimation(0, "idle2", true);
        yield return new WaitForSeconds(1.5f);
        result.SendResult(true, false);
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
            // Declining a replay always moves on to the ChatUp state.
            GameController.Instance.curState = GameController.GameState.ChatUp;
            GameController.Instance.nextState = true;
        }
    }

    public void GetRoleDrunken()
    {
        drunkenNum++;
    }

}
