using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RemoveTags : MonoBehaviour
{
	public Transform myT;

	public void Start()
	{
		Transform transform = base.transform;
		// Iterates over the direct children of this transform only, through the UnityScript
		// runtime enumerator, and clears the tag on each one; grandchildren keep their tags.
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			if (!(obj is Transform))
			{
				obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform));
			}
			Transform child = (Transform)obj;
			child.tag = "Untagged";
			UnityRuntimeServices.Update(enumerator, child);
		}
	}
}
