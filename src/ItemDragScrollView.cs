using UnityEngine;

public class ItemDragScrollView : MonoBehaviour {

	/// <summary>
	/// Scroll view that will be dragged by the script.
	/// </summary>
	public UIScrollView scrollView;
	/// <summary>
	/// Old serialized field; its value moves into scrollView on enable and start.
	/// </summary>
	[HideInInspector][SerializeField] private UIScrollView draggablePanel;

	Transform mTrans;
	UIScrollView mScroll;
	bool mAutoFind = false;
	bool mStarted = false;

	#region Initial position
	public Vector3 initPos;
	Transform sv_transform;
	#endregion

	/// <summary>
	/// Find the scroll view.
	/// </summary>
	void OnEnable ()
	{
		mTrans = transform;

		if (scrollView == null && draggablePanel != null) {
			scrollView = draggablePanel;
			draggablePanel = null;
		}

		// No search happens before Start has run once.
		if (mStarted) {
			if (mAutoFind || mScroll == null)
				FindScrollView ();
		}
	}

	void Start ()
	{
		mStarted = true;
		FindScrollView ();
		if (scrollView == null && draggablePanel != null) {
			scrollView = draggablePanel;
			draggablePanel = null;
		}


		#region Initial position
		// initPos is taken once, here. A scroll view must be found by now, or this throws.
		sv_transform = scrollView.transform;
		initPos = sv_transform.localPosition;
		#endregion
	}

	void FindScrollView ()
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView> (mTrans);

		if (scrollView == null) {
			scrollView = sv;
			mAutoFind = true;
		} else if (scrollView == sv) {
			mAutoFind = true;
		}
		mScroll = scrollView;
	}
	/// <summary>
	/// Pass all events to the scroll view.
	/// </summary>
	void OnPress (bool pressed)
	{
		if (mAutoFind && mScroll != scrollView) {
			mScroll = scrollView;
			mAutoFind = false;
		}
		if (scrollView && enabled && NGUITools.GetActive (gameObject)) {

			scrollView.Press (pressed);

			// After release, an auto-found scroll view is looked up again, so a reparented item
			// follows its new parent.
			if (!pressed && mAutoFind) {
				scrollView = NGUITools.FindInParents<UIScrollView> (mTrans);
				mScroll = scrollView;
			}
		}
	}
	/// <summary>
	/// Pass all events to the scroll view.
	/// </summary>
	void OnDrag (Vector2 delta)
	{
		


		if (scrollView && NGUITools.GetActive(this)){
			// Downward drags (negative y) stop while the panel sits at or below its start, unless
			// beyondInitPos is set. Example: initPos.y 99.4 rounds up to 100, so y 99.8 blocks.
			if(delta.y<0&&!mScroll.beyondInitPos)
				if(sv_transform.localPosition.y<=Mathf.CeilToInt(initPos.y))	return;
			scrollView.Drag ();
		}
	}
	/// <summary>
	/// Pass all events to the scroll view.
	/// </summary>
	void OnScroll (float delta)
	{
		if (scrollView && NGUITools.GetActive(this)) scrollView.Scroll(delta);
	}
}
