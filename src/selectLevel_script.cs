using UnityEngine;

/// <summary>
/// The level select: a button per level, ten to a row; in the demo those past MaxFreeLevel stay
/// locked.
/// </summary>
public class selectLevel_script : MonoBehaviour {

	void Start () {
		for(int i = 1; i<=100; i++){
			UIButtonMaxi levelBut = Instantiate(Resources.Load("select-level/levelBut", typeof(UIButtonMaxi)), new Vector3(-450 + (i-1)%10*100, 300 - (i-1)/10*65, 850), Quaternion.identity) as UIButtonMaxi;
			levelBut.name = "level" + i;
			if(SaveValue.Instance.IN_DEMO && i > GlobalInstance.Instance.MaxFreeLevel){
				levelBut.gotoAndStop(2);
			}else{
				levelBut.SetValueChangedDelegate(klikLevel);
			}
		}
	}

	void klikLevel(IUIObject obj){
		GlobalInstance.Instance.LEVELSELECTED = int.Parse(obj.name.Substring(5));
		GlobalInstance.Instance.SCENEBEFORE = Application.loadedLevelName;
		GlobalInstance.Instance.ChangeScene("PushTheBox - Game");
	}
}
