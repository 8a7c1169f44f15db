using System.Collections.Generic;
using UnityEngine;


public class Utils
{
	#region
	/// <summary>
	/// Gets the all children game object.
	/// </summary>
	/// <returns>The all children game object.</returns>
	/// <param name="TF">T.</param>
	public static Dictionary<string,GameObject> FindAllChildrenGameObject (Transform TF)
	{
		return FindAllChildrenGameObject (TF.gameObject);
	}


	/// <summary>
	/// Gets the all children game object.
	/// </summary>
	/// <returns>The all children game object.</returns>
	/// <param name="GO">Go.</param>
	public static Dictionary<string,GameObject> FindAllChildrenGameObject (GameObject GO)
	{
		Dictionary<string,GameObject> tempDic = new Dictionary<string,GameObject> ();

		// Only direct children are read. Deeper descendants are not included.
		for (int i = 0; i < GO.transform.childCount; i ++) {
			Transform tempTF = GO.transform.GetChild (i);
			// Children sharing a name overwrite each other, and the later child is kept.
			tempDic [tempTF.name] = tempTF.gameObject;
		}

		return tempDic;
	}
	#endregion
}
