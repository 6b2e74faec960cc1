/*
 * Fills pooled VotePageItem rows from VoteInfo records for a scrolling UIList. The base list calls
 * these overrides to count the rows on screen, decide when to fetch more, fill each row and find
 * each row's photo texture. Start copies the page's activityId so that every filled row votes and
 * opens details for that activity.
 */
using UnityEngine;

public class VoteUIList : UIList
{
	private VoteInfo info;

	private long activityId;

	protected override int GetScreenCanShowRowCount()
	{
		YXPageInfo pageInfo = GetComponentInParent<YXPageInfo>();
		float y = panel.transform.localPosition.y;
		float visibleHeight = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight;
		// When the panel sits below its start position, the negative offset shrinks the visible
		// height.
		if (y - panelStartY < 0f)
		{
			visibleHeight = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight + (y - panelStartY);
		}
		// The cast happens before the division, so this is integer division. For example, with a
		// height of 1100, an item of 180 and a gap of 20, this gives 5 rows; the leftover 100 is
		// more than 15, so a partial sixth row is counted.
		int rowCount = (int)visibleHeight / (oneItemHeight + oneItemVDistance);
		if (Mathf.Abs(visibleHeight - rowCount * (oneItemHeight + oneItemVDistance)) > 15f)
		{
			rowCount++;
		}
		return rowCount;
	}

	private void Start()
	{
		activityId = GetComponentInParent<VotePage>().activityId;
	}

	protected override bool PreRefreshCondition(int screenShowStartIndex)
	{
		// This asks for more data once fewer than half of searchRows items remain past the first
		// visible row. For example, with 40 items, a start row of 15 and 2 items per line, 9
		// remain, and 9 < 10 when searchRows is 20.
		return requestDatas.Count - 1 - screenShowStartIndex * lineItemCount < searchRows / 2;
	}

	protected override void InitItemData(GameObject itemFrefab, object data)
	{
		info = (VoteInfo)data;
		VotePageItem voteItem = itemFrefab.GetComponent<VotePageItem>();
		if (voteItem != null)
		{
			voteItem.activityId = activityId;
			voteItem.playerId = info.playerId;
			voteItem.lab_name.text = info.name;
			// Ranks 1 to 3 get the large highlighted style, and the child labels are recoloured to
			// match.
			if (info.order.HasValue && info.order > 0 && info.order < 4)
			{
				voteItem.lab_ranking.fontSize = 48;
				voteItem.lab_ranking.color = new Color32(48, 171, 152, 255);
				for (int i = 0; i < voteItem.lab_ranking.transform.childCount; i++)
				{
					voteItem.lab_ranking.transform.GetChild(i).GetComponent<UILabel>().color = new Color32(48, 171, 152, 255);

				}

			}
			else
			{
				voteItem.lab_ranking.fontSize = 24;
				voteItem.lab_ranking.color = new Color32(77, 77, 77, 255);
				for (int i = 0; i < voteItem.lab_ranking.transform.childCount; i++)
				{
					voteItem.lab_ranking.transform.GetChild(i).GetComponent<UILabel>().color = new Color32(77, 77, 77, 255);
				}
			}
			voteItem.lab_ranking.text = info.order.ToString();
			voteItem.lab_voteNum.text = "票数：" + info.count;
			// A missing flag counts as already voted, so only an explicit 0 leaves the button
			// tappable.
			if (!info.isVote.HasValue)
			{
				info.isVote = 1;
			}
			voteItem.isVote = info.isVote.Value;
			if (voteItem.isVote != 0)
			{
				voteItem.btn_vote.GetComponent<BoxCollider>().enabled = false;
				voteItem.btn_vote.GetComponent<UISprite>().color = new Color32(82, 82, 82, 110);
			}
			else
			{
				voteItem.btn_vote.GetComponent<BoxCollider>().enabled = enabled;
				voteItem.btn_vote.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
			}
		}
	}

	protected override UITexture ItemPrefabGetTexture(GameObject itemPrefab)
	{
		// The base list loads the row's image into this texture.
		return itemPrefab.GetComponentInChildren<VotePageItem>().Photo;
	}
}
