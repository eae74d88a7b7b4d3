using UnityEngine;

/// <summary>
/// A dragon. Unless the player is chatting with it, it turns to a new random heading now and then
/// and walks slowly along it, and it falls until it stands on a solid block of the world.
/// </summary>
public class AVAIController : MonoBehaviour
{
    public Creature creature = new Creature();
    public GameManager gameManager;
    public GameObject RenderTextureCamera;
    public bool Chatting;

    public float walkSpeed = 0.5f;
    public float fallSpeed = 5f;

    private float timeToTurn;

    public void OnUpdate(float deltaTime)
    {
        if (Chatting)
            return;

        timeToTurn -= deltaTime;
        if (timeToTurn <= 0f)
        {
            timeToTurn = Random.Range(2f, 6f);
            transform.rotation = Quaternion.Euler(0f, Random.Range(0f, 360f), 0f);
        }
    }

    /// <summary>
    /// The dragon's position is at its feet. Nothing holds it up before the ground under it is
    /// meshed, so until then it waits.
    /// </summary>
    public void OnFixedUpdate(float deltaFixedTime)
    {
        World world = gameManager.world;
        Vector3 position = transform.position;
        AVVoxel.Chunk chunk = world.GetChunk(Mathf.RoundToInt(position.x), 0, Mathf.RoundToInt(position.z));
        if (Chatting || chunk == null || chunk.GetComponent<MeshCollider>().sharedMesh == null)
            return;

        Vector3 ahead = position + transform.forward * (walkSpeed * deltaFixedTime);
        if (!IsSolid(world, ahead, 0.5f))
            position = ahead;

        if (IsSolid(world, position, -0.5f))
            position.y = Mathf.FloorToInt(position.y - 0.5f) + 0.5f;
        else
            position.y -= fallSpeed * deltaFixedTime;

        transform.position = position;
    }

    private static bool IsSolid(World world, Vector3 position, float height)
    {
        return world.GetBlock(Mathf.RoundToInt(position.x), Mathf.FloorToInt(position.y + height), Mathf.RoundToInt(position.z)).IsSolid(Direction.up);
    }
}
