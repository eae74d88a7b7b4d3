/*
 * Lowers this TextMesh's alpha at a steady rate, starting delay seconds after Start.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class TextMeshFadeAlpha : MonoBehaviour {    
    [SerializeField]
    private float duration = 1.0f;

    [SerializeField]
    private float delay;

    private float perSecond;
    private float startTime;

    void Start() {
        // The rate is the starting alpha over duration: alpha 1 over 2 seconds drops by 0.5 per
        // second.
        perSecond = GetComponent<TextMesh>().color.a / duration;
        startTime = Time.time + delay;
    }

    void Update() {
        if (Time.time >= startTime) {
            Color color = GetComponent<TextMesh>().color;
            color.a -= perSecond * Time.deltaTime;
            GetComponent<TextMesh>().color = color;
        }
    }
}
