using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chat's bubbles: each is a child object with a Text, the boy's or the girl's.
/// </summary>
public class ChatTextManager : MonoBehaviour
{
    private List<GameObject> bubbles = new List<GameObject>();

    public void Init(string girlWord)
    {
        AddChatBubble(girlWord, false);
    }

    public void AddChatBubble(string text, bool boy)
    {
        var bubble = new GameObject(boy ? "boyBubble" : "girlBubble");
        bubble.transform.SetParent(transform);
        bubble.AddComponent<Text>().text = text;
        bubbles.Add(bubble);
    }

    public void ClearAllChatBubble()
    {
        foreach (var bubble in bubbles)
        {
            Destroy(bubble);
        }
        bubbles.Clear();
    }
}
