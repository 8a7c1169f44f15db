/*
 * Holds a list of sprites and finds them by name. SetSprite fills the list from a Resources path
 * and drops the lookup table. GetSprite rebuilds the table on first use and logs an error and
 * returns null for unknown names.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteManager : MonoBehaviour
{
	public Texture2D					texture;
	public Sprite[]						spriteList = new Sprite[0];

	Dictionary<string,int>	spriteKey;

	public void SetSprite(string setPath)
	{
		// Converts an asset path into a Resources path. Example:
		// "Assets/Resources/Sprites/Item.png" becomes "Sprites/Item", and every sprite under it is
		// loaded.
		setPath = setPath.Replace(".png", "");
		setPath = setPath.Replace("Assets/Resources/", "");
		Sprite[] tempSpriteList = Resources.LoadAll<Sprite>(setPath);

		spriteList = new Sprite[tempSpriteList.Length];
		int i = -1;
		foreach(Sprite elem in tempSpriteList)
		{
			i ++;
			spriteList[i] = elem;
		}
		spriteKey = null;
	}

	public Sprite GetSprite(string spriteName)
	{
		//まだ読み込んでない場合は生成する
		if (spriteKey == null) {
			spriteKey = new Dictionary<string, int> ();
			for (int i = 0, max = spriteList.Length; i < max; i++) {
				// With duplicate sprite names, the last index wins.
				spriteKey [spriteList [i].name] = i;
			}
		}

		if (!spriteKey.ContainsKey (spriteName)) {
			Escape_Debug.LogError("「" + spriteName + "」が見つかりません");
			return null;
		}


		return spriteList [spriteKey [spriteName]];
	}
}
