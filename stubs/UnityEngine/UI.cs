// Stands in for Unity's UI, its event system and TextMesh Pro's input field.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI {
    /// <summary>
    /// A plain settable field here, while Unity's InputField.isFocused is a read-only property that
    /// the field sets from its own focus handling.
    /// </summary>
    public class Text : Component {
        public string text = "";
    }

    public class RawImage : Component {
        public Texture texture;
    }

    public class ScrollRect : Component {
        public float verticalNormalizedPosition = 1f;
    }

    public class Selectable : Component {
        static readonly List<Selectable> all = new List<Selectable>();

        protected Selectable() {
            all.Add(this);
        }

        public static Selectable[] allSelectables {
            get { return all.Where(s => s != null && s.gameObject.activeInHierarchy).ToArray(); }
        }
    }

    /// <summary>
    /// isFocused is the keyboard focus, set by the host.
    /// </summary>
    public class InputField : Selectable {
        public string text = "";
        public bool isFocused;
    }
}

namespace UnityEngine.EventSystems {
    public class EventSystem : MonoBehaviour {
        public static EventSystem current;

        public GameObject currentSelectedGameObject { get; private set; }

        void Awake() {
            current = this;
        }

        public void SetSelectedGameObject(GameObject selected) {
            currentSelectedGameObject = selected;
        }
    }
}

namespace TMPro {
    public class TMP_InputField : UnityEngine.Component {
        public string text = "";
    }
}
