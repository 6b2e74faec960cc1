/*
 * Plain data shapes: a result listing places with coordinates, distance and a VIP label, and a
 * smaller place record with id, name and address.
 */
using System.Collections.Generic;

public class OrgPlace {
    public long id;
    public string NAME;
    public string img;
    public double longitude;
    public double latitude;
    public int labelVip;
    public string addr;
    public double distance;
}

public class ActivityPlaceModel : ResultModel {
    public List<OrgPlace> rows;
}

public class ActivityPlace {
    public long id;
    public string NAME;
    public string addr;
}
