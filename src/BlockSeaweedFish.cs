/*
 * Seaweed whose creature prefab, placed by BlockSeaweed's FaceDataUp, is Objects/Fish.
 */
using System;

[Serializable]
public class BlockSeaweedFish : BlockSeaweed
{
	protected override string CreaturePath
	{
		get { return "Objects/Fish"; }
	}
}
