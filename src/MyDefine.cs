using UnityEngine;

/// <summary>
/// Globals shared by every scene. Statics survive scene loads, so the menu's choices reach the battle.
/// </summary>
public static class MyDefine {

	public static float volumn;

	public static int nowLevel;
	public static int mapID;
	public static int panelID;

	public static bool isStoped;
	public static bool isBack;
	public static bool isBackToWelcome;
	public static bool isFightStart;
	public static bool isMapBlocksShowed;
	public static bool menuPanelIsMoving;
	public static bool sceneMusicOn;

	public static bool AS50equipped;
	public static bool AW50equipped;
	public static bool AWPequipped;
	public static bool Bazookaequipped;
	public static bool M4A1equipped;
	public static bool M134equipped;
	public static bool MP7A1equipped;

	public static void Init(){
		volumn=PlayerPrefs.GetFloat("Volum",1);
		isStoped=false;
	}

	/// <summary>
	/// AWP and M4A1 are always carried; every other gun is equipped when its bit of the saved
	/// "gunType" is set (bit 1 MP7A1, 2 AW50, 3 AS50, 4 Bazooka, 5 M134).
	/// </summary>
	public static void InitEquip(){
		int gunType=PlayerPrefs.GetInt("gunType",0);
		AWPequipped=true;
		M4A1equipped=true;
		MP7A1equipped=((gunType>>1)&1)==1;
		AW50equipped=((gunType>>2)&1)==1;
		AS50equipped=((gunType>>3)&1)==1;
		Bazookaequipped=((gunType>>4)&1)==1;
		M134equipped=((gunType>>5)&1)==1;
	}
}
