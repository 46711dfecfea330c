using System;
using UnityEngine;

[Serializable]
public class RemoveTags : MonoBehaviour
{
	public Transform myT;

	public void Start()
	{
		// Iterates over the direct children of this transform only and clears the tag on each
		// one; grandchildren keep their tags.
		foreach (Transform child in transform)
		{
			child.tag = "Untagged";
		}
	}
}
