/*
 * Holds VoteInfo rows plus a list-level order and count; each row repeats count and order for one
 * player, with isVote nullable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Vote info.投票版块数据
/// </summary>
public class VoteInfoModel : ResultModel{
	public List<VoteInfo> rows;
	public Nullable<long> order;
	public Nullable<long> count;
}

public class VoteInfo{
	public string img;
	public string name;
	public Nullable<long> count;
	public Nullable<long> order;
	public Nullable<long> playerId;
	public Nullable<int> isVote;
}
