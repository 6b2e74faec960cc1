/*
 * Drives a five-tab bottom menu. A click on a toggle is mapped by the clicked object's name to a
 * MenuItem, stored in currentState, and broadcast through the static changeToggleEvent as a
 * dictionary with a Title and a MenuItem entry. select sets the toggles and currentState from code
 * without raising the event. Start places the menu and stretches its background to the screen
 * height.
 */
using UnityEngine;
using System.Collections.Generic;

public class BottomMyMenu : MonoBehaviour {

    public enum MenuItem
    {
        MyClass = 1,
        MySchool = 2,
        MyChance = 3,
        MyFreelisten = 4,
        MyActivity = 5
    }
    public delegate void DelToggleChangerd(Dictionary<string,object> dic);
    public static event DelToggleChangerd changeToggleEvent;

    private Transform m_transform;
    public UIToggle[] toggles;
    public UISprite BG;
    private Dictionary<string, object> param;

    [HideInInspector]
    public MenuItem currentState;

	void Start () {
        m_transform = this.transform;

        float rate = FrameConst.screenHeight / 1280f;
        // The y offset uses BG.height before the next line resizes it. Example: screenHeight 1400
        // and BG.height 100 give y = 1400 - 100 - 130 = 1170.
        m_transform.localPosition = new Vector3(-239  , FrameConst.screenHeight - BG.height - 130, 0);

        // Grows or shrinks the background by the screen's difference from 1280, so 100 becomes 100
        // - 1280 + 1400 = 220 on a 1400-high screen.
        BG.height = BG.height - 1280 + (int)FrameConst.screenHeight;

        for (int i = 0; i < toggles.Length; i++)
        {
            // All toggles share one handler, and ChangeState tells them apart by GameObject name,
            // so each toggle object must be named exactly as its MenuItem value.
            UIEventListener.Get(toggles[i].gameObject).onClick = ChangeState;
        }
	}
    private void ChangeState(GameObject go)
    {
        // A new dictionary is built on each click. If the name matches none of the five branches,
        // the event still fires with an empty dictionary and currentState keeps its old value.
        param = new Dictionary<string, object>();
        if (go.name == "MyClass")
        {
            param.Add("Title", string.Empty);
            param.Add("MenuItem", MenuItem.MyClass);
            currentState = MenuItem.MyClass;
        }
        else if (go.name == "MySchool")
        {
            param.Add("Title", "我的机构");
            param.Add("MenuItem", MenuItem.MySchool);
            currentState = MenuItem.MySchool;
        }
        else if (go.name == "MyChance")
        {
            param.Add("Title", string.Empty);
            param.Add("MenuItem", MenuItem.MyChance);
            currentState = MenuItem.MyChance;
        }
        else if (go.name == "MyFreelisten")
        {
            param.Add("Title", "我的免费试听");
            param.Add("MenuItem", MenuItem.MyFreelisten);
            currentState = MenuItem.MyFreelisten;
        }
        else if (go.name == "MyActivity")
        {
            param.Add("Title", string.Empty);
            param.Add("MenuItem", MenuItem.MyActivity);
            currentState = MenuItem.MyActivity;
        }
        changeToggleEvent(param);
    }

    /// <summary>
    /// Checks exactly one toggle by index 0 to 4 in MenuItem order, so toggles needs at least five
    /// entries from MyClass to MyActivity. A value outside the enum matches no case and changes
    /// nothing.
    /// </summary>
    public void select(MenuItem item)
    {
        switch (item)
        {
            case MenuItem.MyClass:
                toggles[0].value = true;
                toggles[1].value = false;
                toggles[2].value = false;
                toggles[3].value = false;
                toggles[4].value = false;
                currentState = MenuItem.MyClass;
                break;
            case MenuItem.MySchool:
                toggles[0].value = false;
                toggles[1].value = true;
                toggles[2].value = false;
                toggles[3].value = false;
                toggles[4].value = false;
                currentState = MenuItem.MySchool;
                break;
            case MenuItem.MyChance:
                toggles[0].value = false;
                toggles[1].value = false;
                toggles[2].value = true;
                toggles[3].value = false;
                toggles[4].value = false;
                currentState = MenuItem.MyChance;
                break;
            case MenuItem.MyFreelisten:
                toggles[0].value = false;
                toggles[1].value = false;
                toggles[2].value = false;
                toggles[3].value = true;
                toggles[4].value = false;
                currentState = MenuItem.MyFreelisten;
                break;
            case MenuItem.MyActivity:
                toggles[0].value = false;
                toggles[1].value = false;
                toggles[2].value = false;
                toggles[3].value = false;
                toggles[4].value = true;
                currentState = MenuItem.MyActivity;
                break;
        }
    }
}
