/*
 * Fills one ranking row from a Fan record and opens that person's space page when the photo is
 * tapped. Init writes name, years, level and speciality, then, when a rank is present, picks one
 * TopRankFlag marker through SetFlag, colours the rank label and wires the photo click.
 * JumpToSpace needs a logged-in user; otherwise it shows a message and opens the login page after
 * 0.2 s.
 */
using UnityEngine;
using System.Collections.Generic;


public class RankListItemClick : MonoBehaviour {

	public UITexture Photo;

	public UILabel Name;

	public UILabel YiAge;

	public UILabel Lv;

	public UILabel Rank;

	public UILabel Advantage;

	public List<GameObject> TopRankFlag;

	private long id;
	
	public void Init (Fan info)
	{
		id = info.Id;
		Name.text = info.name;
		YiAge.text = info.yiAge + "年";
		// duration is divided by 1000 and then 3600, milliseconds to whole hours; 25,200,000 gives
		// 7 hours, which GetLv turns into level 3.
		Lv.text = "Lv" + this.GetLv (((int)info.duration) / 1000 / 3600);
		Advantage.text = info.speciality;
		if (info.rank != null) {
			Rank.text = "趣学本周排名" + info.rank;
			switch (info.rank) {
			case 1:
				this.SetFlag(0);
				this.Rank.color = new Color32(255,0,0,255);
				break;
			case 2:
				this.SetFlag(1);
				this.Rank.color = new Color32(255,150,0,255);
				break;
			case 3:
				this.SetFlag(2);
				this.Rank.color = new Color32(255,150,0,255);
				break;
			// Ranks other than 1 to 3 share marker 3 and show their number on that marker's first
			// child label.
			default:
				this.SetFlag(3);
				this.Rank.color = new Color32(255,150,0,255);
				this.TopRankFlag[3].transform.GetChild(0).GetComponent<UILabel>().text = info.rank.ToString();
				break;
			}
			//监听点击事件，跳转页面
			UIEventListener.Get(this.Photo.gameObject).onClick = JumpToSpace;
		}

	}

	/// <summary>
	/// Activates only the marker at index and hides the others; an index beyond the list hides them
	/// all.
	/// </summary>
	private void SetFlag(int index)
	{
		for (int i = 0;i < this.TopRankFlag.Count;i ++)
		{
			if (i == index)
			{
				this.TopRankFlag[i].SetActive(true);
			}else if (this.TopRankFlag[i].activeInHierarchy)
			{
				this.TopRankFlag[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// 前去对方主页
	/// </summary>
	/// <param name="go">Go.</param>
	private void JumpToSpace(GameObject go)
	{
		if(UserAccountInformation.isLogin){
			Dictionary<string,object> data = new Dictionary<string, object>();
			data.Add("id", id);
			PageJump.ToPage("Mine/MySpace",data);
		}else{
			YXFrame.Instanse().ShowMsgBox("请先登录");
			SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
			this.Invoke("LevelInvoking",0.2f);
			return;
		}

	}
	
	void LevelInvoking(){
		ObletroTool.ShowLoginpage();
	}

	/// <summary>
	/// 获取等级
	/// </summary>
	private string GetLv(int Hours)
	{
		// Returns the largest n with 1+2+...+n <= Hours by subtracting 0,1,2,... in turn: for 7
		// hours h runs 7,6,4,1,-3 and stops at j=4, giving 3; for 6 hours h reaches 0 at j=3, also
		// 3; negative hours skip the loop and give 0.
		int i = 0;
		int h = Hours;
		for (int j = 0; j <= Hours; j++) {
			h = h - j;
			if(h < 0)
			{
				i = j - 1;
				break;
			}else if (h == 0)
			{
				i = j - 0;
				break;
			}
		}
		return i.ToString();
	}
	
}
