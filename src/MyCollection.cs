/*
 * Positions a four-entry menu panel to fit the current screen height, and lets callers mark
 * exactly one of its toggles as selected.
 */
using UnityEngine;

public class MyCollection : MonoBehaviour 
{
	public enum MenuItem
	{
		MyOrg = 1,
		MyChance = 2,
		MyFreelisten = 3,
		MyActivity = 4
	}
	
	private Transform m_transform;
	public UIToggle[] toggles;
	public UISprite BG;

	void Start()
	{
		m_transform = transform;
		float scale = FrameConst.screenHeight / 1280f;
		// The y position uses BG's height before the resize below: with screenHeight 1480 and
		// BG.height 300 it is 1480 - 300 - 130 = 1050.
		m_transform.localPosition = new Vector3(-239f, FrameConst.screenHeight - BG.height - 130f, 0f);
		// BG grows by the screen height beyond 1280, so in that example 300 becomes 500.
		BG.height = BG.height - 1280 + (int)FrameConst.screenHeight;
	}
	
	/// <summary>
	/// Needs at least four toggles; an item outside the four enum values changes nothing.
	/// </summary>
	public void select(MenuItem item)
	{
        switch (item)
        {
            case MenuItem.MyOrg:
                toggles[0].value = true;
                toggles[1].value = false;
                toggles[2].value = false;
                toggles[3].value = false;
                break;
            case MenuItem.MyChance:
                toggles[0].value = false;
                toggles[1].value = true;
                toggles[2].value = false;
                toggles[3].value = false;
                break;
            case MenuItem.MyFreelisten:
                toggles[0].value = false;
                toggles[1].value = false;
                toggles[2].value = true;
                toggles[3].value = false;
                break;

            case MenuItem.MyActivity:
                toggles[0].value = false;
                toggles[1].value = false;
                toggles[2].value = false;
                toggles[3].value = true;
                break;
        }
	}
}
