/*
 * Builds the game's object tree by hand in place of a loaded scene: a GameController root holding
 * the home panel, two round panels and the chat panel, plus a separate SDK object. As Load creates
 * the children with Child, Label and Button, it fills the controller's and each panel's references
 * with them, and Host later finds those objects by name. Both roots stay inactive until every
 * reference is set, so the scripts that start on activation find their fields filled.
 */
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, as Unity would load it: every object the scripts look up is laid out
/// inactive, the inspector's fields are set, then it is activated.
/// </summary>
public static class Scene
{
    public static GameObject Load()
    {
        var root = new GameObject("GameController");
        // Kept inactive while building, because GameController's Start calls ShowState, which
        // reads homePanel and the three managers; activating the root first would meet those
        // fields unset.
        root.SetActive(false);
        var controller = root.AddComponent<GameController>();
        controller.homePanel = Child(root, "home");
        Button(controller.homePanel, "start", "开始游戏", controller.StartClick);
        // The first round gets three girls under "girls", while null gives the second round a
        // single "girl" instead.
        controller.oneManager = Round<OneManager>(root, "one", "girls");
        controller.twoManager = Round<TwoManager>(root, "two", null);

        var chat = Child(root, "chat");
        controller.chatManager = chat.AddComponent<ChatManager>();
        Result(chat);
        Child(chat, "mask").AddComponent<Image>();
        Child(chat, "goalGuidance").AddComponent<Image>().transform.localPosition = new Vector3(-600, 200);
        Child(chat, "chatText").AddComponent<ChatTextManager>();
        var choose = Child(chat, "choosePanel");
        // Placed far below the chat and left inactive, so its buttons can't be clicked by name
        // until something activates the panel.
        choose.transform.localPosition = new Vector3(0, -1400);
        var choosePanel = choose.AddComponent<ChoosePanel>();
        // The panel keeps the label Texts that Button returns, not the buttons, so their empty
        // text can be filled in later.
        choosePanel.upText = Button(choose, "upButton", "", choosePanel.UpButtonClick);
        choosePanel.downText = Button(choose, "downButton", "", choosePanel.DownButtonClick);
        choose.SetActive(false);

        var sdk = new GameObject("OhayooSDK");
        sdk.SetActive(false);
        // Set while the object is still inactive, like the controller's fields, so the value is in
        // place when the object is activated.
        sdk.AddComponent<OhayooSdkUtils>().AutoInitSdk = false;
        sdk.AddComponent<OhayooSDK>();

        root.SetActive(true);
        sdk.SetActive(true);
        return root;
    }

    /// <summary>
    /// A round's panel: the result first, then the heart, the mask, the goal banner, three boys,
    /// the girls (three under girlsName, or one named "girl") and two drinks.
    /// </summary>
    private static T Round<T>(GameObject root, string name, string girlsName) where T : MonoBehaviour, new()
    {
        var panel = Child(root, name);
        var round = panel.AddComponent<T>();
        Result(panel);
        Child(panel, "love").AddComponent<Image>();
        Child(panel, "mask").AddComponent<Image>();
        Child(panel, "goalGuidance").AddComponent<Image>().transform.localPosition = new Vector3(-600, 200);
        var boys = Child(panel, "boys");
        for (int i = 0; i < 3; i++)
        {
            Role(boys, "boy" + i);
        }
        if (girlsName == null)
        {
            // The lone girl sits to the right, at (350, 200).
            Role(panel, "girl").transform.localPosition = new Vector3(350, 200);
        }
        else
        {
            var girls = Child(panel, girlsName);
            for (int i = 0; i < 3; i++)
            {
                Role(girls, "girl" + i);
            }
        }
        var wines = Child(panel, "wines");
        for (int i = 0; i < 2; i++)
        {
            var wine = Child(wines, "wine" + i);
            // The drinks sit side by side at y -700: wine0 at x 0 and wine1 at x 150.
            wine.transform.localPosition = new Vector3(150 * i, -700);
            wine.AddComponent<Wine>();
            wine.AddComponent<Image>();
            // Having a collider is what makes Host.Screen print this object's position and scale.
            wine.AddComponent<BoxCollider2D>().size = new Vector2(100, 150);
            Label(wine, "num", "");
        }
        return round;
    }

    private static GameObject Role(GameObject parent, string name)
    {
        var go = Child(parent, name);
        // Every role is drawn at 1.5 times size, so the screen shows "scale 1.5" for it.
        go.transform.localScale = Vector3.one * 1.5f;
        var role = go.AddComponent<Role>();
        go.AddComponent<Image>();
        // The group starts at alpha 1, and Screen prints an alpha only once something lowers it
        // below 1.
        go.AddComponent<CanvasGroup>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(200, 300);
        role.roleAnimation = go.AddComponent<SkeletonGraphic>();
        var image = Child(go, "Image");
        image.AddComponent<Image>();
        Label(image, "num", "");
        role.starImage = Child(go, "star").AddComponent<Image>();
        role.nameText = Label(go, "name", "目标");
        return go;
    }

    /// <summary>
    /// The result panel and the objects ShowResult finds by name.
    /// </summary>
    private static void Result(GameObject panel)
    {
        var go = Child(panel, "result");
        var result = go.AddComponent<ShowResult>();
        go.AddComponent<Image>();
        Child(go, "other").AddComponent<Image>();
        var up = Child(go, "up");
        up.AddComponent<Image>();
        Label(up, "title", "");
        Child(go, "middle").AddComponent<Image>();
        Child(go, "love").AddComponent<Image>();
        Button(go, "Button", "", result.ButtonClick);
        Button(go, "back", "返回", result.BackClick);
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    private static Text Label(GameObject parent, string name, string text)
    {
        var label = Child(parent, name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A button wired to its click method as the inspector would; returns its label.
    /// </summary>
    private static Text Button(GameObject parent, string name, string text, Action click)
    {
        var go = Child(parent, name);
        // Host.Click invokes onClick, which runs this listener.
        go.AddComponent<Button>().onClick.AddListener(click);
        // Returns the label rather than the button, so callers can change the text.
        return Label(go, "label", text);
    }
}
