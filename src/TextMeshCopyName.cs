/*
 * Each frame, sets this object's TextMesh text to the source object's name.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class TextMeshCopyName : MonoBehaviour {
    [SerializeField]
    private GameObject source;

    void Update() {
        GetComponent<TextMesh>().text = source.name;
    }
}
