/*
 * Person is the shared profile record; PersonModel lists it, and three result shapes each wrap a
 * single Person. Nullable sex, height, weight, birth and counts keep null apart from zero.
 */
using System;
using System.Collections.Generic;

public class Person{
	public long id;
	public string name;
	public Nullable<byte>sex;
	public string contact;
	public string place;
	public string speciality;
	public Nullable<float> height;
	public Nullable<float> weight;
	
	public Nullable<long>birth;
	public string yiAge;
	public string img;
	public Nullable<long> fansCount ;
	public Nullable<long> attentionCount;
}

public class PersonModel : ResultModel{
	public List<Person> rows;
}


public class PersionAccountHttpPostModel:ResultModel{
	public Person person;
}

public class UploadHeadPhotoHttpPostModel:ResultModel{
	public Person person;
}

public class EditHeadPhotoHttpPostModel:ResultModel{
	public Person person;
}
