using UnityEngine;

public class shopLeftRight : MonoBehaviour {

	private bool isRight;

	public GameObject[] objToSell;

	/// <summary>
	/// The index is static, so both arrow buttons share one current item and it survives reloading
	/// the scene.
	/// </summary>
	private static int id=0;

	private void Start () {
		if(gameObject.name=="BRight"){
			isRight=true;
		}

		for(int i=0;i<objToSell.Length;i++){
			if(i==id){
				objToSell[i].SetActive(true);
			}
			else{
				objToSell[i].SetActive(false);
			}
		}
	}

	public GameObject bombSprite;
	private void Hide(){
			objToSell[id].SetActive(false);
	}
	private void Show(){
			objToSell[id].SetActive(true);
	}

	private void OnClick(){
		Hide();

		// The item was just hidden, so this check passes unless Hide had no effect.
		if(!objToSell[id].gameObject.activeSelf)
		{
			if(isRight){
				id++;
				// Moving right wraps from 7 to 0 and moving left from 0 to 7, so objToSell needs at
				// least 8 items.
				if(id==8){
					id=0;
				}
			}
			else{
				id--;
				if(id==-1){
					id=7;
				}
			}
			Show();
		}
	}
}
