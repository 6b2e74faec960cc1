/*
 * Closes the message center through YXFrame when go is clicked, and moves itself on short screens.
 */
using UnityEngine;

/// <summary>
/// 关闭消息中心
/// </summary>
public class CloseMsgCenter : MonoBehaviour {

	public GameObject go;
    private YXFrame yxframe;

    private Transform m_transform;

	void Start () {
        m_transform = this.transform;

        float rate = FrameConst.screenHeight / 1280f;
        // A rate below 0.9 means a screen under 1152 high. At 1024, y shifts by -(256 × 0.8) + 80
        // = -124.8.
        if (rate < 0.9)
        {
            m_transform.localPosition = new Vector3(610, m_transform.localPosition.y - (1280 - FrameConst.screenHeight) * rate + 80, 0);
        }

        yxframe = YXFrame.Instanse();
		UIEventListener.Get(go).onClick = HideMsgCenter;
	}
	
	private void HideMsgCenter(GameObject go)
	{
        yxframe.HideMsgCenter();
	}
}
