/*
 * Tests the chat between the player and one dragon: opening and closing the chat screen, posting
 * lines and their delayed replies, replies chosen by keywords, and renaming with a word list. Each
 * test first calls NewChat, which places a single AquaDragon, makes it the chat's target and runs
 * one frame before it optionally opens the chat. Line reads posted panels by their order under the
 * chat holder, so index 0 is the user's line and index 1 the dragon's reply.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChatTests : GameTest {
    /// <summary>
    /// The dragon that NewChat placed and made the chat target.
    /// </summary>
    AVAIController dragon;

    /// <summary>
    /// A scene with one dragon that the chat targets, past the chat's Start, with the word list
    /// given or else the shipped one.
    /// </summary>
    void NewChat(bool open = true, string badWords = null) {
        NewScene("chat", false);
        if (badWords != null) {
            // This is set before the frame below, so the list is already in place when that frame
            // runs the chat's Start.
            Scene.Set(scene.chat, "badWordsFile", new TextAsset { text = badWords });
        }
        scene.creatureManager.PlaceCreature(scene.player.transform, Creature.CreatureType.AquaDragon);
        // Index 0 is the dragon just placed, because NewScene removed any saves and nothing else
        // has spawned yet.
        dragon = scene.creatureManager.ActiveAIControllers[0];
        scene.chat.TargetPony = dragon;
        Engine.Frame(Scene.frameTime);
        if (open) {
            scene.chat.ToggleChat();
        }
    }

    ChatPanel Line(int index) {
        return scene.chatHolder.GetChild(index).gameObject.GetComponent<ChatPanel>();
    }

    [Fact]
    public void ToggleChatOpensTheScreenForTheDragonAndClosesIt() {
        NewChat(false);

        scene.chat.ToggleChat();
        Assert.True(scene.chatScreen.activeSelf);
        // These four panels are hidden while the chat is open and shown again when it closes.
        Assert.All(new[] { scene.controlsUI, scene.inventory, scene.ponyInteract, scene.popupVideo }, panel => Assert.False(panel.activeSelf));
        Assert.True(dragon.RenderTextureCamera.activeSelf);
        Assert.Equal("AQUA", scene.ponyName.text);
        Assert.True(dragon.Chatting);
        Assert.False(scene.player.controlsEnabled);

        scene.chat.ToggleChat();
        Assert.False(scene.chatScreen.activeSelf);
        Assert.All(new[] { scene.controlsUI, scene.inventory, scene.ponyInteract, scene.popupVideo }, panel => Assert.True(panel.activeSelf));
        Assert.False(dragon.RenderTextureCamera.activeSelf);
        Assert.False(dragon.Chatting);
        Assert.True(scene.player.controlsEnabled);
    }

    [Fact]
    public void ALinePostsAtOnceAndTheReplyASecondLater() {
        NewChat();
        // This starts just under 1, so the check below shows that a posted line raises happiness
        // and stops at exactly 1.
        dragon.creature.Happiness = 0.98f;
        scene.inputField.text = "hello there";

        scene.chat.ChatReceived("hello there");
        Assert.Equal("", scene.inputField.text);
        Assert.Equal(1, scene.chatHolder.childCount);
        Assert.Equal("USER", Line(0).Title.text);
        Assert.Equal("hello there", Line(0).Text.text);
        Assert.Equal(1f, dragon.creature.Happiness);

        // After 0.9 s only the user's line is posted; 0.2 s more gives 1.1 s, past the one-second
        // delay, and the reply appears.
        scene.Run(0.9f);
        Assert.Equal(1, scene.chatHolder.childCount);
        scene.Run(0.2f);
        Assert.Equal("AQUA", Line(1).Title.text);
        Assert.Equal("*Roars in greeting*", Line(1).Text.text);
        // In Unity, 0 scrolls the list to its bottom, so the newest line is in view.
        Assert.Equal(0f, scene.scrollRect.verticalNormalizedPosition);
    }

    [Fact]
    public void NoReplyIsPostedWhenTheTargetIsGoneByThen() {
        NewChat();

        scene.chat.ChatReceived("hello there");
        // The target is cleared before the delay runs out, so no reply is posted.
        scene.chat.TargetPony = null;
        scene.Run(1.1f);

        Assert.Equal(1, scene.chatHolder.childCount);
    }

    [Fact]
    public void AnEmptyLinePostsNothing() {
        NewChat();
        scene.inputField.text = "x";

        // An empty line still clears the input field, but it posts no panel and leaves happiness
        // at its starting 0.
        scene.chat.ChatReceived("");
        scene.Run(1.1f);

        Assert.Equal("", scene.inputField.text);
        Assert.Equal(0, scene.chatHolder.childCount);
        Assert.Equal(0f, dragon.creature.Happiness);
    }

    [Theory]
    [InlineData("Oh my lovely dragon", "Continues running through the fields with their warlocks blowing in the wind.")]
    [InlineData("I love you", "*Loves you platonically*")]
    [InlineData("Shit!", "Backs away disapprovingly.")]
    [InlineData("I will hit you", "They back away. Why are you being so mean?")]
    [InlineData("what about friendship?", "It is magic.")]
    public void KeywordsPickTheReply(string line, string reply) {
        // Each line must get the reply given with it, read from Line(1) after the delay.
        NewChat();

        scene.chat.ChatReceived(line);
        scene.Run(1.1f);

        Assert.Equal(reply, Line(1).Text.text);
    }

    [Fact]
    public void AQuestionWithoutAKeywordGetsAPositiveOrNegativeReply() {
        NewChat();

        scene.chat.ChatReceived("is it blue?");
        scene.Run(1.1f);

        // The reply is random, so the test only checks that it is one of the listed replies.
        Assert.Contains(Line(1).Text.text, PonyReplies.PositiveReplies.Concat(PonyReplies.NegativeReplies));
    }

    [Fact]
    public void ANameIsTakenUnlessEmptyOrHoldingAListedWord() {
        // The words are separated by CRLF, and "Bastardo" is rejected for holding "bastard", which
        // shows the match ignores case and finds a listed word inside a longer name.
        NewChat(true, "shit\r\nbastard\r\n");

        scene.creatureInputField.text = "Sparky";
        scene.chat.ChangeCreatureName();
        Assert.Equal("Sparky", dragon.creature.CreatureName);

        foreach (string rejected in new[] { "", "Bastardo" }) {
            // The label is set to the rejected text first, so the check below shows that a
            // rejection writes the current name back in capitals.
            scene.ponyName.text = rejected;
            scene.creatureInputField.text = rejected;
            scene.chat.ChangeCreatureName();
            Assert.Equal("Sparky", dragon.creature.CreatureName);
            Assert.Equal("SPARKY", scene.ponyName.text);
        }
    }
}
