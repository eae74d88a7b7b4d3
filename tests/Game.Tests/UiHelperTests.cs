/*
 * Tests small UI helpers: text meshes that copy a name or text from a source, a delayed alpha
 * fade, BalancePrefabs growing and shrinking a list of children, AnyInputActive following the
 * input field's focus, and DeselectCarefully keeping the selection while a mouse button is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UiHelperTests : GameTest {
    [Fact]
    public void TextMeshesMirrorTheirSourceEveryFrame() {
        GameObject source = new GameObject("Source");
        TextMesh sourceText = source.AddComponent<TextMesh>();
        GameObject label = new GameObject("Label");
        TextMesh nameCopy = label.AddComponent<TextMesh>();
        // Scene.Set writes the named field, here the source that the copier reads from.
        Scene.Set(label.AddComponent<TextMeshCopyName>(), "source", source);
        GameObject mirror = new GameObject("Mirror");
        TextMesh textCopy = mirror.AddComponent<TextMesh>();
        Scene.Set(mirror.AddComponent<TextMeshCopyText>(), "source", sourceText);

        sourceText.text = "hello";
        Engine.Frame(0.1f);
        source.name = "Renamed";
        sourceText.text = "bye";
        // The second frame shows that both copies follow changes made after the first frame, not
        // only the first values.
        Engine.Frame(0.1f);

        Assert.Equal("Renamed", nameCopy.text);
        Assert.Equal("bye", textCopy.text);
    }

    [Fact]
    public void TextMeshFadeAlphaWaitsForTheDelayThenFadesOverTheDuration() {
        GameObject label = new GameObject("Label");
        TextMesh text = label.AddComponent<TextMesh>();
        TextMeshFadeAlpha fade = label.AddComponent<TextMeshFadeAlpha>();
        Scene.Set(fade, "duration", 2f);
        Scene.Set(fade, "delay", 0.9f);

        // Four 0.25 s frames make 1.0 s, already past the 0.9 s delay, yet alpha is still 1.
        for (int frame = 0; frame < 4; frame++) {
            Engine.Frame(0.25f);
        }
        Assert.Equal(1f, text.color.a);

        // Four more frames bring the total to 2.0 s; the expected 0.5 is half of the 2-second
        // duration, so one second of fading is counted even though the delay ended at 0.9 s.
        for (int frame = 0; frame < 4; frame++) {
            Engine.Frame(0.25f);
        }
        Assert.Equal(0.5f, text.color.a, 3);
    }

    [Fact]
    public void BalancePrefabsAddsAndRemovesChildren() {
        GameObject prefab = new GameObject("Item");
        Transform parent = new GameObject("List").transform;

        UIUtils.BalancePrefabs(prefab, 3, parent);
        Assert.Equal(3, parent.childCount);

        UIUtils.BalancePrefabs(prefab, 1, parent);
        // Removal shows only after a frame, so extra children are destroyed at the end of a frame
        // rather than at once.
        Engine.Frame(0.1f);
        Assert.Equal(1, parent.childCount);
    }

    [Fact]
    public void AnyInputActiveOnlyWhileAFieldHasFocus() {
        InputField field = new GameObject("Field").AddComponent<InputField>();
        Assert.False(UIUtils.AnyInputActive());

        // Focus is set directly, as the host would set it.
        field.isFocused = true;
        Assert.True(UIUtils.AnyInputActive());
    }

    [Fact]
    public void DeselectCarefullyKeepsTheSelectionWhileAMouseButtonIsDown() {
        EventSystem events = new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject button = new GameObject("Button");
        events.SetSelectedGameObject(button);

        // Holding button 1 makes DeselectCarefully leave the selection alone, and releasing it
        // lets the selection clear to null.
        Input.mouseButtons[1] = true;
        UIUtils.DeselectCarefully();
        Assert.Equal(button, events.currentSelectedGameObject);

        Input.mouseButtons[1] = false;
        UIUtils.DeselectCarefully();
        Assert.Null(events.currentSelectedGameObject);
    }
}
