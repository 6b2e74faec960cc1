/*
 * Mine tab page. On open it adds the menu and message buttons to the top bar, selects Mine in the
 * bottom menu and stacks 18 copies of the cell prefab 150 units apart. Any body scroll opens the
 * message center.
 */
using UnityEngine;
using System.Collections.Generic;
public class MineMain : YXPage {
    public GameObject srcollContainer;
    public GameObject mineMainCell;
    public override void OnOpen(Dictionary<string, object> data = null) {
        AddTopBarChild("TopBtnMenu");
        AddTopBarChild("TopBtnMsg");
        AddBottomBarChild("BottomMenu").GetComponent<BottomMenu>().select(BottomMenu.MenuItem.Mine);
        for (int i = 0; i < 18; i++ )
        {
            GameObject cell = (GameObject)Object.Instantiate(mineMainCell, Vector3.zero, Quaternion.identity); 
            cell.transform.parent = srcollContainer.transform;
            cell.transform.localScale = Vector3.one;
            // Cell i sits at y = -150 × i, so the last cell is at -2550.
            cell.transform.localPosition += new Vector3(0, i * -150, 0);	            
        }
    }

    public override void FrameBodyScroll(ScrollDirection sd)
    {
        YXFrame.Instanse().ShowMsgCenter(null);        
    }

	void Start () {
	
	}
	
	void Update () {
	
	}

}
