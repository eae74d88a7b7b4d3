/*
 * Runs the chat screen for the targeted dragon. A submitted line appears as a user panel. A
 * coroutine then chooses a reply from keyword matches or random tables and shows it one second
 * later, in a panel titled with the creature's name. After each new panel, the view scrolls once
 * the frame has ended. ToggleChat switches between the chat screen and the other UI, the preview
 * camera and the player's controls. Renaming is gated by a substring check against a word list
 * that Start loads from a text asset, so Start must run before ProfanityCheck or
 * ChangeCreatureName.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Chat : MonoBehaviour
{
    [SerializeField] private GameObject PlayerChatPanelPrefab;
    [SerializeField] private GameObject PonyChatPanelPrefab;
    [SerializeField] private Transform chatHolder;
    [SerializeField] private Scroller scroll;
    [SerializeField] private GameObject chatScreen;
    [SerializeField] private GameObject ControlsUI;
    [SerializeField] private GameObject PonyInteract;
    [SerializeField] private GameObject Inventory;
    [SerializeField] public Text PonyName;
    /// <summary>
    /// Never assigned in this class. Null means no dragon is chatting: replies are dropped,
    /// happiness is not raised, and ToggleChat skips the camera, label and Chatting flag.
    /// </summary>
    [HideInInspector] public AVAIController TargetPony;

    [SerializeField] private InputField inputField;
    [SerializeField] private GameObject popupVideo;
    [SerializeField] private TMPro.TMP_InputField creatureInputField;

    [SerializeField] private GameObject player;

    /// <summary>
    /// Filled once in Start. Entries are compared against lower-cased text, so an entry containing
    /// capitals can never match.
    /// </summary>
    private List<string> badWords;
    [SerializeField] private TextAsset badWordsFile;

    void Start()
    {
        badWords = new List<string>();
        // One entry per non-empty line of the asset, so a final line ending or a CRLF adds no
        // empty entry, which every name would contain.
        var splitData = badWordsFile.text.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (var Word in splitData)
        {
            badWords.Add(Word);
        }
    }


    /// <summary>
    /// The input field is cleared before the empty check, so it always ends up empty, even when
    /// nothing else happens.
    /// </summary>
    public void ChatReceived(string chat)
    {
        inputField.text = string.Empty;

        // An empty line shows no panel, starts no reply and leaves happiness unchanged.
        if (chat == string.Empty)
            return;

        // Create and do initial config
        var chatObject = Instantiate(PlayerChatPanelPrefab, chatHolder, false);

        var chatPanel = chatObject.GetComponentInChildren<ChatPanel>();

        chatPanel.Title.text = "USER";
        chatPanel.Text.text = chat;

        chatObject.transform.parent = chatHolder;

        // Both coroutines run on this component, so deactivating its GameObject stops a pending
        // reply and scroll.
        StartCoroutine(PonyReply(chat));
        StartCoroutine(WaitForScroll());
        if (TargetPony != null)
        {
            // Each message adds 0.05, capped at 1. For example, 0.98 becomes 1 rather than 1.03.
            TargetPony.creature.Happiness = Mathf.Min(TargetPony.creature.Happiness + 0.05f, 1f);            
        }
    }

    IEnumerator WaitForScroll()
    {
        // Scroll is called after the frame in which the panel was added, not in the same step.
        yield return new WaitForEndOfFrame();
        scroll.Scroll();
    }

    IEnumerator PonyReply(string chat)
    {
        // Default reply, kept when no branch below matches.
        string reply = PonyReplies.RandomReplies[Random.Range(0, PonyReplies.RandomReplies.Length)];

        // Matching is case-insensitive and by substring, so short keys also fire inside longer
        // words.
        var ponyChat = chat.ToLower();

        if (ponyChat.Contains("wubba"))
        {
            reply = "I too am in great pain.";
        }
        else if (ponyChat.Contains("cut my life into pieces"))
        {
            reply = "Realises it's their last resort.";
        }
        else if (ponyChat.Contains("sex") || ponyChat.Contains("fuk"))
        {
            reply = "*Thinks you should be ashamed of yourself*";
        }
        else if (ponyChat.Contains("my lovely dragon"))
        {
            reply = "Continues running through the fields with their warlocks blowing in the wind.";
        }
        else if (ponyChat.Contains("love"))
        {
            reply = "*Loves you platonically*";
        }
        else if (ponyChat.Contains("robin"))
        {
            reply = "*Thinks about how awesome Robin is*";
        }
        else if (ponyChat.Contains("quinn"))
        {
            reply = "*Looks at you as if you were elderly*";
        }
        else if (ponyChat.Contains("ponycraft") && ponyChat.Contains("?"))
        {
            reply = "It's good. Could be 20% cooler.";
        }
        else if (ponyChat.Contains("friendship") && ponyChat.Contains("?"))
        {
            reply = "It is magic.";
        }
        else if (ponyChat.Contains("hello") || ponyChat.Contains("hi "))
        {
            reply = "*Roars in greeting*";
        }
        else if (ponyChat.Contains("race") || ponyChat.Contains("run") || ponyChat.Contains("gallop"))
        {
            reply = "*Roars in excitement!*";
        }
        else if (ponyChat.Contains("pat") || ponyChat.Contains("pet") || ponyChat.Contains("stroke"))
        {
            reply = "*Snorts re-assuringly*";
        }
        else if (ponyChat.Contains("shit") || ponyChat.Contains("fuck") || ponyChat.Contains("cunt") || ponyChat.Contains("bastard")  || ponyChat.Contains("twat"))
        {
            reply = "Backs away disapprovingly.";
        }
        else if (ponyChat.Contains("hit") || ponyChat.Contains("punch") || ponyChat.Contains("kick") || ponyChat.Contains("slap"))
        {
            reply = "They back away. Why are you being so mean?";
        }
        else if (ponyChat.Contains("discord"))
        {
            reply = "Looks around nervously";
        }
        else if (ponyChat.Contains("nay") || ponyChat.Contains("no ") || ponyChat.Contains("never"))
        {
            reply = "Looks disappointed with your response.";
        }
        else if (ponyChat.Contains("how are you?"))
        {
            reply = "Blasts fire in joy!";
        }
        else if (ponyChat.Contains("joke"))
        {
            reply = "Appears to be dragon their feet again.";
        }
        else if (ponyChat.Contains("friend"))
        {
            reply = "Licks you on your cheek!";
        }
        else if (ponyChat.Contains("hate") || ponyChat.Contains("dislike"))
        {
            reply = "Steps away nervously...";
        }
        else if (ponyChat.Contains("sad") || ponyChat.Contains("worried") || ponyChat.Contains("concerned"))
        {
            reply = "*Warms your hand re-assuringly*";
        }
        else if (ponyChat.Contains("sugar") || ponyChat.Contains("food") || ponyChat.Contains("hay") || ponyChat.Contains("carrot"))
        {
            reply = "Gets excited for food!";
        }
        else if (ponyChat.Contains("dressage"))
        {
            reply = "Breaks out into an elaborate dance routine.";
        }
        else if (ponyChat.Contains("adventure") || ponyChat.Contains("walk") || ponyChat.Contains("explore"))
        {
            reply = "Can't wait to explore!";
        }
        else if (ponyChat.Contains("sleep") || ponyChat.Contains("tired") || ponyChat.Contains("bored"))
        {
            reply = "Slowly lowers its head to the ground.";
        }
        else if (ponyChat.Contains("build") || ponyChat.Contains("building") || ponyChat.Contains("builder") || ponyChat.Contains("craft"))
        {
            reply = "Sprints around excitedly at the thought of building things.";
        }
        
        else if (ponyChat.Contains("?"))
        {
            int rand = Random.Range(0, 100);
            if (rand < 70)
            {
                reply = PonyReplies.PositiveReplies[Random.Range(0, PonyReplies.PositiveReplies.Length)];
            }
            else
            {
                reply = PonyReplies.NegativeReplies[Random.Range(0, PonyReplies.NegativeReplies.Length)];
            }
        }

        // The reply text is fixed before the wait, but the title is read after it, from whichever
        // TargetPony is set by then.
        yield return new WaitForSeconds(1f);

        // With no target by then there is no dragon to reply.
        if (TargetPony == null)
            yield break;

        // Create and do initial config
        var chatObject = Instantiate(PonyChatPanelPrefab, chatHolder, false);

        var chatPanel = chatObject.GetComponentInChildren<ChatPanel>();

        chatPanel.Title.text = TargetPony.creature.CreatureName.ToUpper();
        chatPanel.Text.text = reply;

        chatObject.transform.parent = chatHolder;

        yield return new WaitForEndOfFrame();

        scroll.Scroll();
    }

    public void ToggleChat()
    {
        // With no target the screen still toggles; only the preview camera, name label and
        // Chatting flag are skipped.
        if (TargetPony != null)
        {
            // These lines read chatScreen before it flips, so they get the state it is about to
            // take. When opening, the camera turns on and Chatting becomes true.
            TargetPony.RenderTextureCamera.SetActive(!chatScreen.activeSelf);
            PonyName.text = TargetPony.creature.CreatureName.ToUpper();
            TargetPony.Chatting = !chatScreen.activeSelf;
        }

        chatScreen.SetActive(!chatScreen.activeSelf);
        // These lines read chatScreen after it flips, so each panel gets the opposite of the chat
        // screen and is hidden while chatting.
        ControlsUI.SetActive(!chatScreen.activeSelf);
        Inventory.SetActive(!chatScreen.activeSelf);
        PonyInteract.SetActive(!chatScreen.activeSelf);
        popupVideo.SetActive(!chatScreen.activeSelf);
        // This flag is inverted from its own value rather than set from chatScreen, so it stays in
        // step only if it starts opposite to the screen.
        player.GetComponent<AVFirstPersonController>().controlsEnabled = !player.GetComponent<AVFirstPersonController>().controlsEnabled;
    }

    /// <summary>
    /// The name is accepted only when it is non-empty and contains no listed word. An accepted name
    /// is stored on the creature without refreshing the label. Both paths read TargetPony, so it
    /// must be set.
    /// </summary>
    public void ChangeCreatureName()
    {
        if (ProfanityCheck(creatureInputField.text) && creatureInputField.text != string.Empty)
            TargetPony.creature.CreatureName = creatureInputField.text;
        else
            ResetCreatureText();
    }

    public void ResetCreatureText()
    {
        PonyName.text = TargetPony.creature.CreatureName.ToUpper();
        Debug.Log("Reset creature text " + PonyName.text);
    }

    /// <summary>
    /// Returns true when the text contains no list entry. For example, an entry "ab" rejects "CAB",
    /// because the text is lower-cased first. With an empty list every string passes.
    /// </summary>
    public bool ProfanityCheck(string str)
    {
        return !badWords.Any(v => str.ToLower().Contains(v));
    }
}
