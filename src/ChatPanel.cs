using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One line of the chat: who said it and what.
/// </summary>
public class ChatPanel : MonoBehaviour
{
    public Text Title;
    public Text Text;
}
