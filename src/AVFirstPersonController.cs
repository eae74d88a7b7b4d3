using UnityEngine;

/// <summary>
/// The player: while its controls are on, it turns with the mouse and walks with the movement
/// axes.
/// </summary>
public class AVFirstPersonController : MonoBehaviour
{
    public static AVFirstPersonController Instance;

    public bool controlsEnabled = true;
    public float walkSpeed = 4f;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (!controlsEnabled)
            return;

        transform.localRotation = transform.localRotation * Quaternion.Euler(0f, Input.GetAxis("Mouse X"), 0f);
        Vector3 move = transform.forward * Input.GetAxis("Vertical") + transform.right * Input.GetAxis("Horizontal");
        transform.position = transform.position + move * (walkSpeed * Time.deltaTime);
    }
}
