/*
 * Assembles the game's scene in code, wires its references together and steps the player loop for
 * it. Build creates the player, the world, both managers, one dragon object per creature type and
 * the chat interface, and fills their private fields through Set. Start must follow Build: it runs
 * frames until the cloud and every chunk have a mesh, then puts the player on the ground. Run then
 * advances a number of seconds frame by frame, with an optional callback after each frame, which
 * Program uses to print new chat lines.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the scene Unity would load, with the game's own classes. Private [SerializeField]
/// fields are set as Unity's scene loader would: by name, through reflection.
/// </summary>
public class Scene {
    /// <summary>
    /// Run converts seconds to frames at this rate, e.g. 0.5 s is 30 frames.
    /// </summary>
    public const float frameTime = 1f / 60f;

    public AVFirstPersonController player;
    public World world;
    public GameManager gameManager;
    public CreatureManager creatureManager;
    public Chat chat;
    public GameObject chatScreen, controlsUI, ponyInteract, inventory, popupVideo;
    public Transform chatHolder;
    public ScrollRect scrollRect;
    public InputField inputField;
    public TMP_InputField creatureInputField;
    public Text ponyName;

    public static Scene Build(string worldName) {
        Engine.Clear();
        Scene scene = new Scene();
        scene.player = new GameObject("Player").AddComponent<AVFirstPersonController>();
        scene.world = new GameObject("World").AddComponent<World>();
        scene.world.worldName = worldName;
        scene.gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        scene.creatureManager = new GameObject("CreatureManager").AddComponent<CreatureManager>();
        // GameManager's links are public and set directly; CreatureManager's are not, so they go
        // through Set by field name.
        scene.gameManager.creatureManager = scene.creatureManager;
        scene.gameManager.world = scene.world;
        Set(scene.creatureManager, "world", scene.world);
        Set(scene.creatureManager, "gameManager", scene.gameManager);

        // One dragon object per CreatureType value, stored in the CreatureManager field named
        // exactly like the value, e.g. GreenDragon, whose creature is named Green.
        foreach (Creature.CreatureType type in Enum.GetValues(typeof(Creature.CreatureType))) {
            AVAIController dragon = new GameObject(type.ToString()).AddComponent<AVAIController>();
            dragon.creature.Type = type;
            dragon.creature.CreatureName = type.ToString().Replace("Dragon", "");
            dragon.RenderTextureCamera = Child(dragon.transform, "RenderTextureCamera");
            dragon.RenderTextureCamera.AddComponent<Camera>();
            // The camera child exists but starts inactive.
            dragon.RenderTextureCamera.SetActive(false);
            Set(scene.creatureManager, type.ToString(), dragon.gameObject);
        }

        new GameObject("EventSystem").AddComponent<EventSystem>();
        Chat chat = scene.chat = new GameObject("Chat").AddComponent<Chat>();
        scene.chatScreen = Child(chat.transform, "ChatScreen");
        // The chat screen starts hidden; Program reports its activeSelf after each toggle.
        scene.chatScreen.SetActive(false);
        GameObject holder = Child(scene.chatScreen.transform, "ChatHolder");
        scene.chatHolder = holder.transform;
        scene.scrollRect = holder.AddComponent<ScrollRect>();
        Scroller scroller = holder.AddComponent<Scroller>();
        Set(scroller, "scrollRect", scene.scrollRect);
        scene.controlsUI = Child(chat.transform, "ControlsUI");
        scene.ponyInteract = Child(chat.transform, "PonyInteract");
        scene.inventory = Child(chat.transform, "Inventory");
        scene.popupVideo = Child(chat.transform, "PopupVideo");
        scene.ponyName = chat.PonyName = Child(scene.chatScreen.transform, "PonyName").AddComponent<Text>();
        scene.inputField = Child(scene.chatScreen.transform, "InputField").AddComponent<InputField>();
        scene.creatureInputField = Child(scene.chatScreen.transform, "CreatureInputField").AddComponent<TMP_InputField>();

        // The panel prefabs are plain scene objects built by ChatPanelPrefab, holding the Title
        // and Text children that Program prints.
        Set(chat, "PlayerChatPanelPrefab", ChatPanelPrefab("PlayerChatPanel"));
        Set(chat, "PonyChatPanelPrefab", ChatPanelPrefab("PonyChatPanel"));
        Set(chat, "chatHolder", scene.chatHolder);
        Set(chat, "scroll", scroller);
        Set(chat, "chatScreen", scene.chatScreen);
        Set(chat, "ControlsUI", scene.controlsUI);
        Set(chat, "PonyInteract", scene.ponyInteract);
        Set(chat, "Inventory", scene.inventory);
        Set(chat, "inputField", scene.inputField);
        Set(chat, "popupVideo", scene.popupVideo);
        Set(chat, "creatureInputField", scene.creatureInputField);
        Set(chat, "player", scene.player.gameObject);
        Set(chat, "badWordsFile", Resources.Load("badwords"));
        return scene;
    }

    static GameObject Child(Transform parent, string name) {
        GameObject child = new GameObject(name);
        // Passing false for worldPositionStays keeps the new object's local transform, so each
        // child sits at its parent's origin.
        child.transform.SetParent(parent, false);
        return child;
    }

    static GameObject ChatPanelPrefab(string name) {
        ChatPanel panel = new GameObject(name).AddComponent<ChatPanel>();
        panel.Title = Child(panel.transform, "Title").AddComponent<Text>();
        panel.Text = Child(panel.transform, "Text").AddComponent<Text>();
        return panel.gameObject;
    }

    public static void Set(object target, string field, object value) {
        // The lookup covers public and non-public instance fields of the runtime type; when no
        // field has that name, GetField returns null and SetValue throws, so a misspelt name fails
        // during Build.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Runs frames of the player loop until the world is generated and meshed, then stands the
    /// player on the ground in the middle chunk.
    /// </summary>
    public void Start() {
        // There is no frame limit: Start returns only once Meshed reports the cloud and every
        // chunk meshed.
        while (!Meshed()) {
            Engine.Frame(frameTime);
        }

        // Searches world column (8, 8) from the top for the first block solid on its up face; y
        // stops at 0 even if none is found.
        int y = AVVoxel.Chunk.chunkSizeY - 1;
        while (y > 0 && !world.GetBlock(8, y, 8).IsSolid(Direction.up)) {
            y--;
        }
        // Stands the player on top of that block, e.g. a solid block at y 30 gives (8, 31, 8).
        player.transform.position = new Vector3(8, y + 1, 8);
    }

    bool Meshed() {
        // The cloud must exist and carry a mesh before any chunk is checked; a chunk's mesh is
        // assigned by its own Update.
        if (world.cloud == null || world.cloud.GetComponent<MeshFilter>().mesh == null) {
            return false;
        }
        foreach (AVVoxel.Chunk chunk in world.chunks.Values) {
            if (chunk.GetComponent<MeshFilter>().mesh == null) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Runs the frames of so many seconds, at least one, calling afterFrame after each.
    /// </summary>
    public void Run(float seconds, Action afterFrame = null) {
        // Rounds seconds to frames with a floor of one, so 0 and 0.001 run one frame and 0.5 runs
        // 30; afterFrame follows each frame.
        for (int frame = Math.Max(1, Mathf.RoundToInt(seconds / frameTime)); frame > 0; frame--) {
            Engine.Frame(frameTime);
            afterFrame?.Invoke();
        }
    }
}
