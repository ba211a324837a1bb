/*
 * Keeps its object across scene loads; a context-menu command destroys all objects named "Tree".
 */
using UnityEngine;

public class Dontde : MonoBehaviour {

	void Start () {

		DontDestroyOnLoad(gameObject);
	
	}


	[ContextMenu("fgfgd")]
	void DeleteTrees()
	{
		while(GameObject.Find("Tree")!=null)
		{
			DestroyImmediate(GameObject.Find("Tree"));
		}

	}
}
