/*
 * Feeds Program.Main a scripted console session that places a gem, summons a red dragon and quits,
 * then checks the captured output and that the creatures were saved on quit.
 */
using System;
using System.IO;
using Xunit;

public class StartTests : GameTest {
    [Fact]
    public void TheStartTakesTheUsersActionsAndSavesOnQuit() {
        NewScene("world", false);
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetIn(new StringReader("place BlockGem 10 3\ndragon RedDragon\nquit\n"));
        Console.SetOut(output);
        try {
            Program.Main();
        } finally {
            // Console output is restored even if Main throws, so later tests still write to the
            // real console.
            Console.SetOut(console);
        }

        Assert.Contains("BlockGem at", output.ToString());
        Assert.Contains("RedDragon Red at", output.ToString());
        Assert.NotNull(Serialization.LoadCreatures(scene.world));
    }
}
