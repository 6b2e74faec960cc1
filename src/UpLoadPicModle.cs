/*
 * Adds a single ImgUrl string to the ResultModel members.
 */
using UnityEngine;

public class UpLoadPicModle : ResultModel
{
	public string ImgUrl;
}
