/*
 * ParticUser keeps every field, id included, as a string; UploadWorkModel holds a path and a long
 * id.
 */
using System.Collections.Generic;
using Ionic.Zlib;

public class ParticipantUserModel:ResultModel{
	public List<ParticUser> rows;

}

public class ParticUser{
	public string img;
	public string name;
	public string phase;
	public string id;
}

public class UploadWorkModel:ResultModel{
	public string path;
	public long id;
}
