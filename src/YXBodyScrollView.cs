/*
 * Adds pull-down elastic and hold-to-load-more behaviour to a vertical NGUI scroll panel.
 * SetOffsetY places the panel, Start captures that position and loads indicator prefabs, and
 * Update checks the panel's displacement each frame. While the user is dragging it only tracks how
 * long the list has been held at its bottom. After release it damps downward pulls, and it raises
 * the static OnDragUpForRefresh event once the bottom has been held for half a second. The events
 * are static, so every instance raises the same handlers.
 */
using UnityEngine;

public class YXBodyScrollView : MonoBehaviour 
{

	public delegate void DelDragDownForRefresh();
	public delegate void DelDragUpForRefresh(UIScrollBar scb);
	public static event DelDragDownForRefresh OnDragDownForRefresh;
	public static event DelDragUpForRefresh OnDragUpForRefresh;
	
	private const float oneStepMoveY = 20f;
	private const float MoveYLimit = 100f;
	private float offsetY;
	private bool draging;
	private UIPanel panel;
	private GameObject updateWhenRelease;
	private GameObject updateWhenReleaseInstance;
	private GameObject dragUpWhenRelease;
	private GameObject dragUpWhenReleaseInstance;
	
	public bool canDrag;
	private UIRect yxTopbar;
	private UIRect yxBottombar;
	
	[HideInInspector]
	public bool isRefreshing = false;
	private  UIScrollBar scrollBar;
	
	private Vector3 initPos;
	
	private YXPage yxPage;

    private const float HoldTime = 0.5f;
    private float holdTimeForRefreshing = HoldTime;

    private SpringPanel springPanel;

    private UIScrollView uiScrollView;

	/// <summary>
	/// Must run before Start, which reads panel (assigned only here) to capture initPos. Raising
	/// the panel by offsetY and lowering the clip offset by the same amount keeps content in view:
	/// offset 549 moves y from 0 to 549 and clipOffset.y from 0 to −549.
	/// </summary>
	public void SetOffsetY(float offsetY)
	{
		this.offsetY = offsetY;
		this.panel = this.gameObject.GetComponent<UIPanel>();
		//move panel
		this.panel.transform.localPosition = new Vector3(0, panel.transform.localPosition.y + offsetY, 0);
		//resize clipregion
		this.panel.clipOffset = new Vector2(0, panel.clipOffset.y - offsetY );
	}
	
	public void SetDraging(bool value)
	{
		this.draging = value;
	}
	
	void Start()
	{
		// Overwrites the inspector value with the first child YXPage's setting.
		this.canDrag =  base.GetComponentInChildren<YXPage>().canDrag;
		
		scrollBar = (UIScrollBar)gameObject.GetComponent<UIScrollView>().verticalScrollBar;

		// Assumes the frame's current page root owns this scroll view.
		yxPage = YXFrame.Instanse().GetCurrentYXPageRoot().GetComponent<YXPageRoot>().GetYXBodyScript().page.GetComponent<YXPage>();

		initPos = panel.transform.localPosition;

		if(!canDrag)
		{

            //对该物体添加scrollview的动力类型为动量类型
            gameObject.GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.Momentum;
            updateWhenRelease = (GameObject)Resources.Load("CommonPrefabs/CannotDragDown");
			dragUpWhenRelease = (GameObject)Resources.Load("CommonPrefabs/CannotDragUp");
		}
		else 
		{
			updateWhenRelease = (GameObject)Resources.Load("CommonPrefabs/UpdateWhenRelease");
			dragUpWhenRelease = (GameObject)Resources.Load("CommonPrefabs/UpdateDragUp");
		}

        springPanel = gameObject.GetComponent<SpringPanel>();
        uiScrollView = gameObject.GetComponent<UIScrollView>();
		
	}

    
	
	private void Update()
	{

        //根據SpringPanel物體的彈力判斷，使得垂直位置物體的彈力方向永遠向下.
        if (offsetY - panel.transform.localPosition.y > ((!canDrag) ? 0 : MoveYLimit))
        {
            springPanel.enabled = false;
            panel.transform.localPosition = initPos;
        }

      
        // Measured after the possible snap, so a snapped panel gives 0 here.
        float dragDownDeltaValue = offsetY - panel.transform.localPosition.y;

		//拖动状态不处理
		if (draging)
        {
            if (scrollBar != null && scrollBar.value >= 1 && !isRefreshing)
            {
                holdTimeForRefreshing -= Time.deltaTime;
            }
            else
			{	
                holdTimeForRefreshing = HoldTime;
            }

            // On non-draggable pages, leaving the bottom (scroll value below 0.995) removes the
            // drag-up indicator.
            if (!canDrag && !(scrollBar != null && scrollBar.value >= 0.995))
            {
                if (dragUpWhenReleaseInstance != null)
                {
                    Destroy(dragUpWhenReleaseInstance);
                }
            }

            return;
        }
		
		
		
		
		//拉伸效果
		if(dragDownDeltaValue > 0)
		{
			// Pulls up to 20 units move back in full; beyond that, each extra 20 units adds only
			// 4. A delta of 60 gives 20 + (3 − 1) × 4 = 28.
			float moveY = dragDownDeltaValue > oneStepMoveY ? oneStepMoveY + (dragDownDeltaValue/oneStepMoveY - 1 )*4 : dragDownDeltaValue;
            springPanel.enabled = false;

			this.panel.transform.localPosition = new Vector3(0, panel.transform.localPosition.y + moveY , 0); 
			
			// The clip offset shifts by the full delta, not by moveY.
			this.panel.clipOffset = new Vector2(0, panel.clipOffset.y - dragDownDeltaValue);
		}
		
		
		//底部拖拽刷新部分
		
		//下拉回弹刷新
		if(this.updateWhenReleaseInstance != null)
		{
			if(!isRefreshing  &&  OnDragDownForRefresh != null)
            {
                OnDragDownForRefresh();
			}
			
			Destroy(updateWhenReleaseInstance);
		}
		
		//上拉拖拽刷新
		if(scrollBar != null && scrollBar.value >= 1 && !isRefreshing)
		{
            holdTimeForRefreshing -= Time.deltaTime;

            // Fires only after 0.5 s held at the bottom, with a subscriber present and the page
            // not yet at its end.
            if (holdTimeForRefreshing <= 0 && OnDragUpForRefresh != null 
                && !yxPage.isEnd())
            {
                // Nudging the value below 1 stops the condition from matching on the next frame.
                scrollBar.value = 0.99f;

				OnDragUpForRefresh(scrollBar);
				// Nothing in this class sets this back to false, so another class must reset it
				// before another drag-up refresh can fire.
				isRefreshing = true;
                holdTimeForRefreshing = HoldTime;
			}
		}
        else
        {
            // Any frame away from the bottom, or with a refresh pending, restarts the full 0.5 s
            // wait.
            holdTimeForRefreshing = HoldTime;
        }

		if(this.dragUpWhenReleaseInstance != null)
		{
			Destroy(dragUpWhenReleaseInstance);
		}
		
	}
	
	
}
