/*
 * Shows and toggles whether one weapon is equipped. Start picks the weapon from the object's name,
 * hides the object when the weapon's bit in the saved gunType is clear, and draws the state held
 * in the matching MyDefine flag. A click flips that flag and redraws. Equip and NotEquip need
 * child objects named Label, green and gray.
 */
using UnityEngine;

public class WeaponEquipped : MonoBehaviour {

	/// <summary>
	/// Numbers 1 to 7 follow the name branches in Start; any other name leaves 0, and then clicks
	/// do nothing.
	/// </summary>
	private int weaponID;
	private int gunType;

	private void Start () {
		gameObject.GetComponent<UIButtonSound>().volume=MyDefine.volumn;
		gunType=PlayerPrefs.GetInt("gunType",0);
		if(gameObject.name=="AS50equip"){
			// gunType is a bit mask: bit 1 is MP7A1, 2 AW50, 3 AS50, 4 Bazooka and 5 M134. So
			// gunType 24 (binary 11000) shows only AS50 and Bazooka among these. AWP and M4A1 have
			// no bit and are always shown.
			if(((gunType>>3)&1)==0){
				// A hidden weapon still gets its id and its equipped look set below.
				gameObject.SetActive(false);
			}
			weaponID=1;
			if(MyDefine.AS50equipped){
				Equip();
			}
			else{
				NotEquip();
			}
		}
		else if(gameObject.name=="AW50equip"){
			if(((gunType>>2)&1)==0){
				gameObject.SetActive(false);
			}
			weaponID=2;
			if(MyDefine.AW50equipped){
				Equip();
			}
			else{
				NotEquip();
			}
		}
		else if(gameObject.name=="AWPequip"){
			weaponID=3;
			if(MyDefine.AWPequipped){
				Equip();
			}
			else{
				NotEquip();
			}
		}
		else if(gameObject.name=="Bazookaequip"){
			if(((gunType>>4)&1)==0){
				gameObject.SetActive(false);
			}
			weaponID=4;
			if(MyDefine.Bazookaequipped){
				Equip();
			}
			else{
				NotEquip();
			}
		}
		else if(gameObject.name=="M4A1equip"){
			weaponID=5;
			if(MyDefine.M4A1equipped){
				Equip();
			}
			else{
				NotEquip();
			}
		}
		else if(gameObject.name=="M134equip"){
			if(((gunType>>5)&1)==0){
				gameObject.SetActive(false);
			}
			weaponID=6;
			if(MyDefine.M134equipped){
				Equip();
			}
			else{
				NotEquip();
			}
		}
		else if(gameObject.name=="MP7A1equip"){
			if(((gunType>>1)&1)==0){
				gameObject.SetActive(false);
			}
			weaponID=7;
			if(MyDefine.MP7A1equipped){
				Equip();
			}
			else{
				NotEquip();
			}
		}
	}

	private void Equip(){
		gameObject.transform.FindChild("Label").GetComponent<UILabel>().text="equipped";
		gameObject.transform.FindChild("green").GetComponent<UISprite>().enabled=true;
		gameObject.transform.FindChild("gray").GetComponent<UISprite>().enabled=false;
	}

	private void NotEquip(){
		gameObject.transform.FindChild("Label").GetComponent<UILabel>().text="not equipped";
		gameObject.transform.FindChild("green").GetComponent<UISprite>().enabled=false;
		gameObject.transform.FindChild("gray").GetComponent<UISprite>().enabled=true;
	}

	private void OnClick(){
		// Each weapon's flag flips on its own; no other weapon's flag is changed here.
		if(weaponID==1){
			if(MyDefine.AS50equipped){
				MyDefine.AS50equipped=false;
				NotEquip();
			}
			else{
				MyDefine.AS50equipped=true;
				Equip();
			}
		}
		else if(weaponID==2){
			if(MyDefine.AW50equipped){
				MyDefine.AW50equipped=false;
				NotEquip();
			}
			else{
				MyDefine.AW50equipped=true;
				Equip();
			}
		}
		else if(weaponID==3){
			if(MyDefine.AWPequipped){
				MyDefine.AWPequipped=false;
				NotEquip();
			}
			else{
				MyDefine.AWPequipped=true;
				Equip();
			}
		}
		else if(weaponID==4){
			if(MyDefine.Bazookaequipped){
				MyDefine.Bazookaequipped=false;
				NotEquip();
			}
			else{
				MyDefine.Bazookaequipped=true;
				Equip();
			}
		}
		else if(weaponID==5){
			if(MyDefine.M4A1equipped){
				MyDefine.M4A1equipped=false;
				NotEquip();
			}
			else{
				MyDefine.M4A1equipped=true;
				Equip();
			}
		}
		else if(weaponID==6){
			if(MyDefine.M134equipped){
				MyDefine.M134equipped=false;
				NotEquip();
			}
			else{
				MyDefine.M134equipped=true;
				Equip();
			}
		}
		else if(weaponID==7){
			if(MyDefine.MP7A1equipped){
				MyDefine.MP7A1equipped=false;
				NotEquip();
			}
			else{
				MyDefine.MP7A1equipped=true;
				Equip();
			}
		}
	}
}
