/*
 * Lists Kechen course rows with price, label, click and location fields; OrganizationModel also
 * reuses the nested Kechen type for its disCourseBriefList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KechenModel : ResultModel{
	
	public List<Kechen>rows;
	#region 子item

	public class Kechen{
		public long	id;
		public string name;
		public string img;
		public Nullable<float> oldAmount;
		public string addr;
		public Nullable<int> labelPre;
		/// <summary>
		/// Longitude and latitude are non-nullable doubles, so a missing location reads as 0.
		/// </summary>
		public double longitude;
		public double latitude;
		public Nullable<long> priceInt;
		public Nullable<long> click;
		public string orgName;
		public Nullable<int> labelVip;

		public Nullable<float>amount;			//现价
		public Nullable<int>  discountType;     //字段废弃（无折无扣
		public Nullable<float>discount;			//折扣率 
		
	}
	#endregion
}
