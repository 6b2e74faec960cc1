using UnityEngine;

public class WidgetPressColor : MonoBehaviour {

		/// <summary>
		/// Colours apply on NGUI press and release; the widget must have a UIWidget component.
		/// </summary>
		public Color32 pressedColor = new Color32(81,219,179,0xff);
		public Color32 unPressedColor = new Color32(0xff,0xff,0xff,0xff);
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
				
		}

		//外部调用设置颜色
		public void SetColor(Color normalColor,Color pressColor){
				unPressedColor=normalColor;
				pressedColor=pressColor;
		}

		//按下与抬起颜色
		void OnPress(bool pressed){
				UIWidget widget=GetComponent<UIWidget>();
				if(pressed){
					widget.color=pressedColor;
				}else{
					widget.color=unPressedColor;
				}
		}
}
