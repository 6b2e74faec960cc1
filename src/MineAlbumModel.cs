/*
 * Holds PersonPhoto rows plus an int hasNext; MySpaceModel reuses PersonPhoto for its photo list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MineAlbumModel : ResultModel{
	public int hasNext;
	public List<PersonPhoto> rows;
}


public class PersonPhoto{
	public long id;
	public long personId;
	public string img;
	public string scaleimg;
	public Nullable<long>	time;
}
