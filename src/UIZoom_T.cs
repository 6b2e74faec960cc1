/*
 * Like UIZoom, but only the neighbours one step either side of the child on Target are restyled,
 * and every inactive child's label is reset to a light grey each frame.
 */
using UnityEngine;

public class UIZoom_T : MonoBehaviour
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
		// j is the child count captured in Start; with 4 children and i = 3, the next neighbour
		// wraps to childs[0], and with i = 0 the previous one wraps to childs[3].
		for(int j = childs.Length,i = 0; i < j;i++){
			if(childs[i].gameObject.activeInHierarchy){
				float dis = Vector3.Distance(Target.transform.position, childs[i].transform.position)*10;
				if(dis >= 0 && dis < 0.5){
					lable0 = childs[i].FindChild("Label").GetComponent<UILabel>();
					lable0.fontSize = 35;
					lable0.color = new Color32(253,90,51,255);
					UILabel lable1;
					
					if(i+1 >= j){
						lable1 = childs[i-j+1].FindChild("Label").GetComponent<UILabel>();
					}else{
						lable1 = childs[i+1].FindChild("Label").GetComponent<UILabel>();
					}
					lable1.fontSize = 23;
					lable1.color = new Color32(190,190,190,255);
					
					UILabel lable2;
					if(i-1 < 0){
						lable2 = childs[i+j-1].FindChild("Label").GetComponent<UILabel>();
					}else{
						lable2 = childs[i-1].FindChild("Label").GetComponent<UILabel>();
					}
					lable2.fontSize = 23;
					lable2.color = new Color32(190,190,190,255);
				}
			}else{
				childs[i].FindChild("Label").GetComponent<UILabel>().color = new Color32(216,215,215,255);
			}
		}
	}
}
