using UnityEngine;

/// <summary>
/// Drives what is not a Unity message: the dragons and the fires each frame, and saves the
/// dragons on quit.
/// </summary>
public class GameManager : MonoBehaviour
{
    public CreatureManager creatureManager;
    public World world;

    void Update()
    {
        creatureManager.OnUpdate(Time.deltaTime);
        BlockFire.OnUpdate(Time.deltaTime);
    }

    void FixedUpdate()
    {
        creatureManager.OnFixedUpdate(Time.fixedDeltaTime);
    }

    void OnApplicationQuit()
    {
        creatureManager.SaveCreatures();
    }
}
