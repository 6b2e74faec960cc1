/*
 * Holds a state code and comment rows; each row has a floor number, author fields, a time and four
 * float scores.
 */
using System.Collections.Generic;

public class ActivityPinlunModel : ResultModel
{
	public int state;
	public List<ActivityPinLunItemData> rows;
	public class ActivityPinLunItemData {
public int floor;
	public int id;
	public string title;
	public string content;
	public long commentTime;
	public float orgEnv;
	public float service;
	public float quality;
	public float cost;
	public long personId;
	public string img;
	public string name;

	}
}
