/*
 * Tab bar for the user's collections. Start places the bar from the screen height and stretches
 * the background by the height beyond 1280. select turns on exactly the toggle for the chosen
 * MenuItem and clears the other three, so toggles needs four entries.
 */
using UnityEngine;

public class MyCellction : MonoBehaviour
{
    public enum MenuItem
    {
        /// <summary>
        /// Values start at 1, so MyClass reaches toggles[0] through the switch, not by its value.
        /// </summary>
        MyClass=1,
        MySchool,
        MyChance,
		MyFreelisten,
    }
    private UnityEngine.Transform m_transform;
    public UIToggle[] toggles;    
    public UISprite BG;

    void Start()
    {        
        m_transform = this.transform;
		float SacleHeight = FrameConst.screenHeight/1280f; 
		// y uses the background height before it is stretched on the next line.
		m_transform.localPosition = new Vector3(-239f,FrameConst.screenHeight-BG.height-130f,0f);
		// Example: a 1920 screen with a background of 300 gives 940.
		BG.height = BG.height-1280+(int)FrameConst.screenHeight;
    }

    public void select(MenuItem item)
    {
        switch (item)
        {
            case MenuItem.MyClass:
                this.toggles[0].value = true;
                this.toggles[1].value = false;
                this.toggles[2].value = false;
				this.toggles[3].value = false;
                break;
            case MenuItem.MySchool:
                this.toggles[0].value = false;
                this.toggles[1].value = true;
                this.toggles[2].value = false;
				this.toggles[3].value = false;
                break;
            case MenuItem.MyChance:
                this.toggles[0].value = false;
                this.toggles[1].value = false;
                this.toggles[2].value = true;
				this.toggles[3].value = false;
                break;
			case MenuItem.MyFreelisten:
				this.toggles[0].value = false;
				this.toggles[1].value = false;
				this.toggles[2].value = false;
				this.toggles[3].value = true;
				break;
		}
    }
}
