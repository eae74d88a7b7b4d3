/*
 * Each frame, copies the source TextMesh's text into this object's TextMesh.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class TextMeshCopyText : MonoBehaviour {
    [SerializeField]
    private TextMesh source;

    void Update() {
        GetComponent<TextMesh>().text = source.text;
    }
}
