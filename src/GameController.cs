using UnityEngine;

/// <summary>
/// Switches between home and the three rounds. A round sets curState and nextState; on the next
/// frame only that state's panel is shown and its round starts.
/// </summary>
public class GameController : MonoBehaviour
{
    public enum GameState
    {
        None,
        OneBoy,
        OneGirl,
        ChatUp,
    }

    public static GameController Instance;

    public GameState curState;
    public bool nextState;

    public GameObject homePanel;
    public OneManager oneManager;
    public TwoManager twoManager;
    public ChatManager chatManager;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        ShowState();
    }

    private void Update()
    {
        if (nextState)
        {
            nextState = false;
            ShowState();
        }
    }

    /// <summary>
    /// The home panel's start button enters the pairing round.
    /// </summary>
    public void StartClick()
    {
        curState = GameState.OneBoy;
        nextState = true;
    }

    private void ShowState()
    {
        homePanel.SetActive(curState == GameState.None);
        oneManager.gameObject.SetActive(curState == GameState.OneBoy);
        twoManager.gameObject.SetActive(curState == GameState.OneGirl);
        chatManager.gameObject.SetActive(curState == GameState.ChatUp);
        switch (curState)
        {
            case GameState.OneBoy:
                oneManager.Init();
                break;
            case GameState.OneGirl:
                twoManager.Init();
                break;
            case GameState.ChatUp:
                chatManager.Init();
                break;
        }
    }

    public Sprite GetSprite(string name)
    {
        return Resources.Load<Sprite>(name);
    }
}
