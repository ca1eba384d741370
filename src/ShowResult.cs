/*
 * Result panel for the pairing round. Init caches its parts by global name along with the replay
 * callback. SendResult shows the panel and swaps sprites, captions and the back button for a win
 * or a loss. The main button reports the player's choice to the caller, and the back button
 * returns to GameController's None state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowResult : MonoBehaviour
{
    private System.Action<bool> playAgainAction;

    private Image otherImage;
    private Text buttonText;
    private Image bgImage;
    private Image upImage;
    private Text upText;
    private Image middleImage;
    private Image loveImage;
    private Button back;
    public void Init(System.Action<bool> action)
    {
        playAgainAction = action;
        
        // GameObject.Find sees only active objects, so Init has to run while these are active;
        // OneManager hides the panel only after calling it.
        otherImage = GameObject.Find("other").GetComponent<Image>();
        bgImage = GetComponent<Image>();
        upImage = GameObject.Find("up").GetComponent<Image>();
        upText = upImage.GetComponentInChildren<Text>();
        middleImage = GameObject.Find("middle").GetComponent<Image>();
        loveImage = GameObject.Find("love").GetComponent<Image>();
        buttonText = GameObject.Find("Button").GetComponentInChildren<Text>();

        back = GameObject.Find("back").GetComponent<Button>();
    }

    /// <summary>
    /// next picks the alternate caption set on both branches.
    /// </summary>
    public void SendResult(bool victory, bool next = false)
    {
        gameObject.SetActive(true);
        if (victory)
        {
            otherImage.enabled = false;
            bgImage.sprite = GameController.Instance.GetSprite("ui_win02");
            upImage.sprite = GameController.Instance.GetSprite("ui_title-1");
            upText.text = next? "搭讪成功" : "配对成功";
            middleImage.sprite = GameController.Instance.GetSprite("ui_win01");
            middleImage.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 370);
            loveImage.enabled = true;
            buttonText.text = next ? "下一关" : "去搭讪";
            back.gameObject.SetActive(false);
        }
        else
        {
            otherImage.enabled = true;
            bgImage.sprite = GameController.Instance.GetSprite("ui_lost02");
            upImage.sprite = GameController.Instance.GetSprite("ui_title-2");
            upText.text = next? "搭讪失败" : "配对失败";
            middleImage.sprite = GameController.Instance.GetSprite("ui_lost01");
            middleImage.GetComponent<RectTransform>().sizeDelta = new Vector2(340, 400);
            loveImage.enabled = false;
            buttonText.text = "再试一次";
            back.gameObject.SetActive(true);
        }
    }

    public void ButtonClick()
    {
        // Passes true only when the caption is the one set on the loss branch, so after a win the
        // caller gets false and moves on.
        playAgainAction(buttonText.text.Equals("再试一次"));
        back.gameObject.SetActive(true);
    }

    public void BackClick()
    {
        GameController.Instance.curState = GameController.GameState.None;
        GameController.Instance.nextState = true;
    }
}
