using UnityEngine;
using UnityEngine.UI;

public class Scroller : MonoBehaviour
{
    [SerializeField] private ScrollRect scrollRect;

    /// <summary>
    /// Puts the view at the bottom, where the newest line is.
    /// </summary>
    public void Scroll()
    {
        scrollRect.verticalNormalizedPosition = 0f;
    }
}
