/*
 * Keeps track of the dragons in the scene. It instantiates the prefab matching a creature's type,
 * attaches saved or new creature data, and adds each controller to ActiveAIControllers, which
 * OnUpdate and OnFixedUpdate pass the tick to. Start loads saved creatures and records them as
 * unlocked, and SaveCreatures writes current positions back through Serialization. PlaceCreature
 * moves existing dragons of a type near the player or spawns a new one. CreateMenuIcon renders a
 * temporary dragon into a texture for a menu item.
 */
using AVVoxel;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreatureManager : MonoBehaviour
{
    /// <summary>
    /// One prefab per creature type, chosen by the switch in CreateCreature.
    /// </summary>
    [SerializeField] private GameObject SpyroDragon;

    [SerializeField] private GameObject AquaDragon;
    [SerializeField] private GameObject BananaDragon;
    [SerializeField] private GameObject BlueDragon;
    [SerializeField] private GameObject BlueOrangeDragon;
    [SerializeField] private GameObject DarkPurpleDragon;
    [SerializeField] private GameObject DarkRedDragon;
    [SerializeField] private GameObject GreenDragon;
    [SerializeField] private GameObject LightBlueDragon;
    [SerializeField] private GameObject LightPinkDragon;
    [SerializeField] private GameObject LimeDragon;
    [SerializeField] private GameObject OrangeDragon;
    [SerializeField] private GameObject PeachDragon;
    [SerializeField] private GameObject PinkDragon;
    [SerializeField] private GameObject PurpleDragon;
    [SerializeField] private GameObject RainbowDragon;
    [SerializeField] private GameObject RedDragon;
    [SerializeField] private GameObject RedBlackDragon;
    [SerializeField] private GameObject VioletDragon;
    [SerializeField] private GameObject WhiteDragon;
    [SerializeField] private GameObject YellowDragon;

    [SerializeField] private World world;
    [SerializeField] private GameManager gameManager;

    /// <summary>
    /// Entries are added only by SpawnCreature.
    /// </summary>
    public List<AVAIController> ActiveAIControllers = new List<AVAIController>();

    private RenderTexture rt;

    //Creates an instance of a creature, gives it creature data from the creature and adds it to our spawned creatures list
    public void SpawnCreature(Vector3 position, Creature creature)
    {
        GameObject newDragon = CreateCreature(position, creature);
        AVAIController pony = newDragon.GetComponent<AVAIController>();
        pony.gameManager = gameManager;
        // The prefab's name is copied onto the incoming data before that data replaces the
        // component's creature, so the result carries the prefab's name even if the data had its
        // own.
        creature.CreatureName = pony.creature.CreatureName;
        pony.creature = creature;
        ActiveAIControllers.Add(pony);
    }

    /// <summary>
    /// Returns null for a type with no case, so callers must pass a type listed in the switch.
    /// </summary>
    public GameObject CreateCreature(Vector3 position, Creature creature)
    {
        GameObject newDragon = null;

        switch (creature.Type)
        {
            case Creature.CreatureType.SpyroDragon:
                newDragon = Instantiate(SpyroDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.AquaDragon:
                newDragon = Instantiate(AquaDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.BananaDragon:
                newDragon = Instantiate(BananaDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.BlueDragon:
                newDragon = Instantiate(BlueDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.BlueOrangeDragon:
                newDragon = Instantiate(BlueOrangeDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.DarkPurpleDragon:
                newDragon = Instantiate(DarkPurpleDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.DarkRedDragon:
                newDragon = Instantiate(DarkRedDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.GreenDragon:
                newDragon = Instantiate(GreenDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.LightBlueDragon:
                newDragon = Instantiate(LightBlueDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.LightPinkDragon:
                newDragon = Instantiate(LightPinkDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.LimeDragon:
                newDragon = Instantiate(LimeDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.OrangeDragon:
                newDragon = Instantiate(OrangeDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.PeachDragon:
                newDragon = Instantiate(PeachDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.PinkDragon:
                newDragon = Instantiate(PinkDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.PurpleDragon:
                newDragon = Instantiate(PurpleDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.RainbowDragon:
                newDragon = Instantiate(RainbowDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.RedDragon:
                newDragon = Instantiate(RedDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.RedBlackDragon:
                newDragon = Instantiate(RedBlackDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.VioletDragon:
                newDragon = Instantiate(VioletDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.WhiteDragon:
                newDragon = Instantiate(WhiteDragon, position, Quaternion.identity);
                break;
            case Creature.CreatureType.YellowDragon:
                newDragon = Instantiate(YellowDragon, position, Quaternion.identity);
                break;
        }

        return newDragon;
    }

    public RawImage CreateMenuIcon(Camera lookCamera, RawImage menuItem, Creature creature)
    {

        GameObject newDragon = CreateCreature(Vector3.zero, creature);

        // A new 256x256 ARGB32 texture with a 16-bit depth buffer is made on every call. rt keeps
        // only the latest one, and each stays assigned to its menuItem until the item is given a
        // new one, when the old one is released.
        if (menuItem.texture is RenderTexture oldTexture)
            oldTexture.Release();
        rt = new RenderTexture(256, 256, 16, RenderTextureFormat.ARGB32);
        rt.Create();
        lookCamera.targetTexture = rt;

        // The copy is moved 2000 units up before rendering, so lookCamera must already be aimed at
        // that spot to capture it.
        newDragon.transform.position = Vector3.up * 2000;
        newDragon.transform.rotation = Quaternion.Euler(new Vector3(0, 150, 0));
        lookCamera.Render();
        // DestroyImmediate removes the copy within this call, so it is never seen in a later
        // frame. It is never added to ActiveAIControllers.
        DestroyImmediate(newDragon);
        menuItem.texture = rt;
        return menuItem;
    }
    void Start()
    {
        LoadCreatures();
    }

    void LoadCreatures()
    {
        // Null means nothing was loaded, and the unlocked count is then set to 0.
        List<Creature> creatures = Serialization.LoadCreatures(world);

        if (creatures != null)
        {
            foreach (Creature creature in creatures)
            {
                // Each creature is placed half a unit above its saved position, which holds
                // integer coordinates written by SaveCreatures.
                SpawnCreature(new Vector3(creature.worldPos.x, creature.worldPos.y + 0.5f, creature.worldPos.z), creature);
                Serialization.SetCreatureUnlocked(creature.Type, true);
            }
        }
        // The count is the number of loaded creatures, so two saved creatures of one type count
        // twice.
        Serialization.SetNumberCreaturedUnlocked(creatures != null ? creatures.Count : 0);
    }

    /// <summary>
    /// Every active dragon of the requested type is moved 5 units along world z from the player,
    /// regardless of facing. A new one is spawned only when none is found.
    /// </summary>
    public void PlaceCreature(Transform playerTransform, Creature.CreatureType creatureToSpawnType)
    {
        bool creatureFound = false;

        //Look to see if this creature is active in the world
        foreach (AVAIController controller in ActiveAIControllers)
        {
            if (controller.creature.Type == creatureToSpawnType)
            {
                creatureFound = true;
                controller.gameObject.transform.position = new Vector3(playerTransform.position.x, playerTransform.position.y, playerTransform.position.z + 5);
            }
        }

        //Spawn in a new instance if it's not
        if (!creatureFound)
        {
            Creature newCreature = new Creature();
            newCreature.Type = creatureToSpawnType;

            // Integer Random.Range excludes 5, so each offset is -5 to 4. Vector3.left flips the
            // sign, so with draws of -2 forward and -3 left, a player at the origin gives (3, 10,
            // -2).
            SpawnCreature(playerTransform.position
                      + Vector3.up * 10
                      + Vector3.forward * Random.Range(-5, 5)
                      + Vector3.left * Random.Range(-5, 5), newCreature);
        }
    }

    public void SaveCreatures()
    {
        // check all active creatures
        List<Creature> CreaturesToSave = new List<Creature>();

        for (int i = 0; i < ActiveAIControllers.Count; i++)
        {
            // The int cast truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
            ActiveAIControllers[i].creature.worldPos = new WorldPos((int)ActiveAIControllers[i].transform.position.x, (int)ActiveAIControllers[i].transform.position.y, (int)ActiveAIControllers[i].transform.position.z);
            // The live creature object is added, so its updated worldPos is what gets saved.
            CreaturesToSave.Add(ActiveAIControllers[i].creature);
        }

        Serialization.SaveCreatures(CreaturesToSave, world);
    }

    public void OnUpdate(float deltaTime)
    {
        // Adding to or removing from the list during this loop would make the List enumerator
        // throw.
        foreach (AVAIController controller in ActiveAIControllers)
        {
            controller.OnUpdate(deltaTime);
        }
    }

    public void OnFixedUpdate(float deltaFixedTime)
    {
        foreach (AVAIController controller in ActiveAIControllers)
        {
            controller.OnFixedUpdate(deltaFixedTime);
        }
    }

    /// <summary>
    /// Returns the first match in spawn order.
    /// </summary>
    public AVAIController GetCreature(Creature.CreatureType CT)
    {
        foreach (var pony in ActiveAIControllers)
        {
            if (pony.creature.Type == CT)
                return pony;
        }

        // Null when no active creature has this type.
        return null;
    }
}
