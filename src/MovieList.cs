/*
 * Lists ActivityVideo rows. It sizes the visible row count from the screen height and binds each
 * row to its MovieItem and to the VideoItemClick on the row's parent.
 */
using UnityEngine;

public class MovieList : UIList 
{
	ActivityVideo info;
	public float posy =739f;

    /// <summary>
    /// Row count is the panel height divided by the row pitch, plus one when the leftover is over
    /// 15; a height of 495 with a pitch of 220 gives 2 rows and 55 left over, so 3.
    /// </summary>
    protected override int GetScreenCanShowRowCount()
    {
		YXPageInfo ypi = gameObject.transform.parent.parent.parent.GetComponent<YXPageInfo> ();
		float panelHeight = FrameConst.screenHeight - posy - ypi.bottombarHeight;
		int number = (int)panelHeight / (oneItemHeight + oneItemVDistance);
		if (Mathf.Abs(panelHeight - (number * (oneItemHeight + oneItemVDistance))) > 15) {
			number += 1;
		}
        return number;
    }

	/// <summary>
	/// True when fewer than half of searchRows loaded items remain after the first visible row,
	/// which asks for the next page early.
	/// </summary>
	protected override bool PreRefreshCondition(int screenShowStartIndex)
	{
		return requestDatas.Count - 1 - screenShowStartIndex * lineItemCount < searchRows/2;
	}

    protected override void InitItemData(GameObject itemFrefab, object data)
    {
		info = (ActivityVideo)data;
		itemFrefab.GetComponent<MovieItem> ().SetInfo (info);
		itemFrefab.transform.parent.GetComponent<VideoItemClick> ().SetUrl (info.title, info.path);
    }
}
