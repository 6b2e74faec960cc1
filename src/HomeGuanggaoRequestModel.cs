/*
 * Lists HomeGuanggaoItem rows, each pairing an id and image with an int position.
 */
using System.Collections.Generic;


// 主页的 首页/广告页
public class HomeGuanggaoRequestModel : ResultModel{
	public List<HomeGuanggaoItem> rows;
	public class HomeGuanggaoItem{
		public long id;
		public string img;
		public int position;
	}
}
