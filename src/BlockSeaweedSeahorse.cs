/*
 * Seaweed whose creature prefab, placed by BlockSeaweed's FaceDataUp, is Objects/Seahorse.
 */
using System;

[Serializable]
public class BlockSeaweedSeahorse : BlockSeaweed
{
	protected override string CreaturePath
	{
		get { return "Objects/Seahorse"; }
	}
}
