/*
 * Lists Profession rows, each with id, parentId, an isLeaf byte, sort and icon.
 */
using System.Collections.Generic;

public class Profession{
	public int id;
	public int parentId;
	public string name;
	public byte isLeaf;
	public int sort;
	public string icon;
}

public class ProfessionModel:ResultModel{
	public List<Profession> rows;
}
