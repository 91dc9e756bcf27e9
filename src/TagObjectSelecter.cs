/*
 * Static searches over active GameObjects with a given tag, filtered by name. One keeps names that
 * start with a prefix, one drops names that start with either of two prefixes, and one returns the
 * first exact name match. Results follow the order FindGameObjectsWithTag returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class TagObjectSelecter 
{
	public static GameObject[] SelectTagObjByPrefix(string tag, string prefix)
	{
		GameObject[] objects = GameObject.FindGameObjectsWithTag (tag);
		List<GameObject> resObjs = new List<GameObject> ();
		if (null != objects) {
			for(int i=0; i<objects.Length; ++i) {
				GameObject target = objects[i];
				// A null prefix keeps every tagged object. The prefix test uses culture-sensitive
				// StartsWith.
				if (null == prefix || target.name.StartsWith (prefix)) {
					resObjs.Add (target);
				}
			}
		}
		return resObjs.ToArray ();
	}

	public static GameObject[] SelectTagObjExcludePrefix(string tag, string prefix1, string prefix2)
	{
		GameObject[] objects = GameObject.FindGameObjectsWithTag (tag);
		List<GameObject> resObjs = new List<GameObject> ();
		if (null != objects) {
			for (int i=0; i<objects.Length; ++i) {
				GameObject target = objects [i];
				string name = target.name;
				// Both prefixes are needed, since StartsWith throws ArgumentNullException for a
				// null argument.
				if (!name.StartsWith (prefix1) && !name.StartsWith (prefix2)) {
					resObjs.Add (target);
				}
			}
		}
		return resObjs.ToArray ();
	}

	public static GameObject SelectTagObjByName(string tag, string name)
	{
		GameObject[] objects = GameObject.FindGameObjectsWithTag (tag);
		if (null != objects) {
			for(int i=0;i<objects.Length;++i) {
				// Exact, case-sensitive match. Returns the first hit, or null when nothing
				// matches.
				if(objects[i].name == name) {
					return objects[i];
				}
			}
		}
		return null;
	}
}
