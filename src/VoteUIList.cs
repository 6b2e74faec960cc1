using UnityEngine;

public class VoteUIList : UIList
{
	private VoteInfo info;

	private long activityId;

	protected override int GetScreenCanShowRowCount()
	{
		YXPageInfo componentInParent = GetComponentInParent<YXPageInfo>();
		float y = panel.transform.localPosition.y;
		float num = FrameConst.screenHeight - componentInParent.topbarHeight - componentInParent.bottombarHeight;
		// When the panel has scrolled above its start position, the offset shrinks the usable
		// height.
		if (y - panelStartY < 0f)
		{
			num = FrameConst.screenHeight - componentInParent.topbarHeight - componentInParent.bottombarHeight + (y - panelStartY);
		}
		// Rows that fit the visible height, counting one more when the leftover exceeds 15 units;
		// e.g. 600 high with 130-unit rows gives 4 rows and 80 left, so 5.
		int num2 = (int)num / (oneItemHeight + oneItemVDistance);
		if (Mathf.Abs(num - (float)(num2 * (oneItemHeight + oneItemVDistance))) > 15f)
		{
			num2++;
		}
		return num2;
	}

	private void Start()
	{
		activityId = GetComponentInParent<VotePage>().activityId;
	}

	protected override bool PreRefreshCondition(int screenShowStartIndex)
	{
		// Asks for more data once fewer than half of searchRows requested items remain past the
		// first visible row.
		return requestDatas.Count - 1 - screenShowStartIndex * lineItemCount < searchRows / 2;
	}

	protected override void InitItemData(GameObject itemFrefab, object data)
	{
		info = (VoteInfo)data;
		VotePageItem component = itemFrefab.GetComponent<VotePageItem>();
		if (component != null)
		{
			component.activityId = activityId;
			component.playerId = info.playerId;
			component.lab_name.text = info.name;
			// Only ranks 1 to 3 get the large highlighted style; a null or out-of-range order
			// falls to the plain style.
			if (info.order.HasValue && info.order > 0L && info.order < 4L)
			{
				component.lab_ranking.fontSize = 48;
				component.lab_ranking.color = new Color32(48, 171, 152, byte.MaxValue);
				for (int i = 0; i < component.lab_ranking.transform.childCount; i++)
				{
					component.lab_ranking.transform.GetChild(i).GetComponent<UILabel>().color = new Color32(48, 171, 152, byte.MaxValue);

				}

			}
			else
			{
				component.lab_ranking.fontSize = 24;
				component.lab_ranking.color = new Color32(77, 77, 77, byte.MaxValue);
				for (int i = 0; i < component.lab_ranking.transform.childCount; i++)
				{
					component.lab_ranking.transform.GetChild(i).GetComponent<UILabel>().color = new Color32(77, 77, 77, byte.MaxValue);
				}
			}
			component.lab_ranking.text = info.order.ToString();
			component.lab_voteNum.text = "票数：" + info.count;
			// A missing isVote counts as already voted, so the button starts disabled.
			if (!info.isVote.HasValue)
			{
				info.isVote = 1;
			}
			component.isVote = info.isVote.Value;
			if (component.isVote != 0)
			{
				component.btn_vote.GetComponent<BoxCollider>().enabled = false;
				component.btn_vote.GetComponent<UISprite>().color = new Color32(82, 82, 82, 110);
			}
			else
			{
				component.btn_vote.GetComponent<BoxCollider>().enabled = enabled;
				component.btn_vote.GetComponent<UISprite>().color = new Color32(255, 255, 255, byte.MaxValue);
			}
		}
	}

	protected override UITexture ItemPrefabGetTexture(GameObject itemPrefab)
	{
		return itemPrefab.GetComponentInChildren<VotePageItem>().Photo;
	}
}
