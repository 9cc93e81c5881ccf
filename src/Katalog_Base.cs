using UnityEngine;

public class Katalog_Base {
	public static bool doUpdateNews = true, newsUpdate = false, showTipsDialog = true;

	// The news products lead the list; one whose date is not the stored one is new.
	public static bool isAnyNewsUpdate(){
		Katalog_DataStructure.ProductData[] list = Katalog_GameSaveLoad._StoreAppData.productList;
		for(int i = 0; i < list.Length && list[i].productNews; i++){
			if(list[i].productDate != PlayerPrefs.GetString("ProductDate["+i+"]")){
				newsUpdate = true;
				return true;
			}
		}
		return false;
	}

	public static void hideConProblem(bool hide){
		GameObject conProblem = GameObject.Find("conProblem");
		if(conProblem != null) conProblem.GetComponent<SpriteText>().Hide(hide);
	}
}
