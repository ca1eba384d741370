/*
 * Makes a numbered drink draggable in the UI, snaps it back to its resting position a set time
 * after release, and enlarges the role it overlaps. Init and Resume set the value, label and
 * sprite. The trigger callbacks use touch and touchName to track one touched role at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Wine : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public int num;
    private Text text;
    private Vector3 firstPos;
    private Vector3 offsetPos;
    public bool beSendOut;
    private Image wineImage;
    public bool mouseUp;

    [SerializeField]
    private Sprite[] WineSprites;

    public bool touch;
    private string touchName;

    private RectTransform rt;
    //返回计时
    private float timer;

    public void Init(int num)
    {
        this.num = num;
        text = GetComponentInChildren<Text>(true);
        text.text = num.ToString();
        text.raycastTarget = false;
        wineImage = GetComponent<Image>();
        // Values below 5 and values above 8 each get their own sprite, and values from 5 to 8
        // share a third.
        if (num < 5)
        {
            wineImage.sprite = GameController.Instance.GetSprite("ui_drink02");
        }
        else if (num > 8)
        {
            wineImage.sprite = GameController.Instance.GetSprite("ui_drink01");
        }
        else
        {
            wineImage.sprite = GameController.Instance.GetSprite("ui_drink03");
        }

        firstPos = transform.localPosition;
        touch = false;
        beSendOut = false;
        mouseUp = false;

        rt = GetComponent<RectTransform>();
    }

    private void Update()
    {
        if (mouseUp)
        {
            timer += Time.deltaTime;
            // Setting.Instance.backTime seconds after release, the drink snaps back to firstPos,
            // and timer restarts from 0 for the next release.
            if (timer > Setting.Instance.backTime)
            {
                timer = 0;
                transform.localPosition = firstPos;
                mouseUp = false;
            }
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 v3;
        // Projects the pointer onto the drink's rect plane in world space using the press camera.
        // Subtracting the offset recorded in OnPointerDown keeps the grab point under the pointer
        // instead of jumping to the pivot.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out v3))
        {
            rt.position = v3 - offsetPos;
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        Vector3 v3;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out v3))
        {
            offsetPos = v3 - rt.position;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        mouseUp = true;
    }

    public void BeSendOut()
    {
        beSendOut = true;
        wineImage.gameObject.SetActive(false);
    }

    public void Resume(Vector3 pos, int num)
    {
        beSendOut = false;
        touch = false;
        transform.localPosition = pos;
        firstPos = pos;
        wineImage.gameObject.SetActive(true);
        this.num = num;
        text.text = num.ToString();
        // Init picks the sprite for the new value.
        Init(num);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (touch == false)
        {
            return;
        }
        Role role = collision.gameObject.GetComponent<Role>();
        // Only the role that set touchName is shrunk back, so any other role overlapped while one
        // is touched is ignored.
        if (touchName.Equals(collision.name) == false)
        {
            return;
        }
        if (role.drunken)
        {
            return;
        }

        // Shrinks the role from the 1.7 set on enter to 1.5 and frees touch for the next role.
        role.gameObject.transform.localScale = Vector3.one * 1.5f;
        touch = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // While a role is already enlarged, entering another role is ignored.
        if (touch == true)
        {
            return;
        }
        Role role = collision.gameObject.GetComponent<Role>();
        if (role.drunken)
        {
            return;
        }


        role.gameObject.transform.localScale = Vector3.one * 1.7f;
        touchName = collision.name;
        touch = true;
    }

}
