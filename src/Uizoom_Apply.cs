/*
 * Highlights the picker entry that sits on Target, with the same rules as UIZoom. Start snapshots
 * the children once. Each frame, an active child within 0.05 world units of Target (distance times
 * 10 below 0.5) gets a size-35 label in the highlight colour, neighbours one step away size 23 in
 * one grey, and those two steps away size 23 in a lighter grey.
 */
using UnityEngine;

public class Uizoom_Apply : MonoBehaviour
{
	public GameObject Target;
	
	Transform[] childs;
	public UILabel lable0;
	void Start(){
		childs = new Transform[this.transform.childCount];
		for (int i = 0; i < this.transform.childCount; i++) {
			childs[i] = this.transform.GetChild(i);
		}
	}
	void Update(){
		int len = childs.Length;
		for(int i = 0; i < len;i++){
			if(childs[i].gameObject.activeInHierarchy){
				float dis = Vector3.Distance(Target.transform.position, childs[i].transform.position)*10;
				if(dis >= 0 && dis < 0.5){
					lable0 = childs[i].FindChild("Label").GetComponent<UILabel>();
					lable0.fontSize = 35;
					lable0.color = new Color32(253,90,51,255);
					UILabel lable1;
					
					// Neighbour indices wrap: with 6 children and i = 5, i + 1 maps to childs[0]
					// and i + 2 to childs[1]; with i = 1, i - 2 maps to childs[5].
					if(i+1 >= len){
						lable1 = childs[i-len+1].FindChild("Label").GetComponent<UILabel>();
					}else{
						lable1 = childs[i+1].FindChild("Label").GetComponent<UILabel>();
					}
					lable1.fontSize = 23;
					lable1.color = new Color32(155,153,153,255);
					
					UILabel lable2;
					if(i-1 < 0){
						lable2 = childs[i+len-1].FindChild("Label").GetComponent<UILabel>();
					}else{
						lable2 = childs[i-1].FindChild("Label").GetComponent<UILabel>();
					}
					lable2.fontSize = 23;
					lable2.color = new Color32(155,153,153,255);
					
					UILabel lable3;
					if(i+2 >= len){
						lable3 = childs[i-len+2].FindChild("Label").GetComponent<UILabel>();
					}else{
						lable3 = childs[i+2].FindChild("Label").GetComponent<UILabel>();
					}
					lable3.fontSize = 23;
					lable3.color = new Color32(216,215,215,255);
					
					UILabel lable4;
					if(i-2 < 0){
						lable4 = childs[i+len-2].FindChild("Label").GetComponent<UILabel>();
					}else{
						lable4 = childs[i-2].FindChild("Label").GetComponent<UILabel>();
					}			
					lable4.fontSize = 23;
					lable4.color = new Color32(216,215,215,255);
				}
			}
		}
	}
}
