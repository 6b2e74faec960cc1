/*
 * Gathers one Person with organization, activity, course, photo and study-rank data, reusing types
 * declared beside the organization and index models, such as MyIndexModel's nested records.
 */
using System.Collections.Generic;
using UnityEngine;
using Ionic.Zlib;


/// <summary>
/// 登录过的使用的模型
/// </summary>
public class MySpaceModel : ResultModel
{

	public MyIndexModel.StudyTimeInfo step ;
	public MyIndexModel.WeekRank last;
	public Person person;
	public List<Organization> rowsOrg;
	public List<ActivityList> rowsOA;
	public List<RowsAct> rowsAct;
	public List<CourseBrief> rowsCB;
	public List<PersonPhoto> rowsPhoto;
	public bool isAtt;
}
//───────────────────────
public class RowsAct{
	public long id;
	public string title;
	public string img;
}
