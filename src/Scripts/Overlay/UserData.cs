/*
 * Global game state kept in static fields. flags, itemBag and setting are named savable stores.
 * ResetAllData empties those three, clears the selected item and sets the room to 1, but leaves
 * nowStage and IsDetail unchanged.
 */
using UnityEngine;

public class UserData
{
	public static int nowStage;
	public static int nowRoom;

	#region セーブ可能な値
	public static bool IsDetail = false;
	public static int selectedItem = 0;

	public static Globals.SavableBool flags = Globals.SavableBool.GetInstance ("flags");
	public static Globals.SavableInt itemBag = Globals.SavableInt.GetInstance ("itemBag");
	public static Globals.SavableInt setting = Globals.SavableInt.GetInstance ("setting");
	#endregion


	public static void ResetAllData ()
	{
		flags.deleteAll ();
		itemBag.deleteAll ();
		setting.deleteAll ();

		selectedItem = 0;

		nowRoom = 1;
	}
}
