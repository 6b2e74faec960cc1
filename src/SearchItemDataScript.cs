/*
 * Fills one list item in search results or "my" lists from one of several data models: it sets the
 * name, view-count, price or time labels and the three badge objects. It also stores the item's id
 * and a "coordinates,name" map string. The public Init methods all record the map string and id
 * first, attach ClickItem once, and then fill labels through SetChildLabelTextInOneItem, which
 * truncates long text. ClickItem opens a detail page chosen by itemType, passing the id and map
 * string. ShowMap plays a button sound and 0.2 s later hands the map string to the native openMap
 * call.
 */
using System.ComponentModel.Design;
using UnityEngine;
using System.Collections.Generic;

public class SearchItemDataScript : MonoBehaviour {
    /// <summary>
    /// Decides which layout InitOneItemUI fills and which detail page ClickItem opens.
    /// </summary>
    public SearchTypeEnum itemType;
    public GameObject renzheng;
    public GameObject youhui;
    public GameObject pinji;
    /// <summary>
    /// "coordinates,name" text built by SetMapParam; also sent as jwd to the detail page.
    /// </summary>
    private string openMapParam;
    /// <summary>
    /// Default cut-off for label text; longer text is shortened and gets "..." appended.
    /// </summary>
    private const int textShowMaxLength = 14;
    private long? id = 0;

    public void InitData(SearchHotOrgModel.SearchOneData oneItemData) {

        // For this model the map string is "latitude,longitude,name".
        SetMapParam(oneItemData.latitude + "," + oneItemData.longitude, oneItemData.name);

        SetId(oneItemData.id);

        double jl = 0;

        ObletroTool.GetOrgDistance(oneItemData.longitude, oneItemData.latitude, out jl); //计算当前机构距离
        // The distance comes back from GetOrgDistance and is divided by 1000 before being shown
        // with "km": 2360 becomes 2.36 and shows as "2.4km".
        jl = jl / 1000;

        InitOneOrgUI(oneItemData.name, oneItemData.click, oneItemData.countPre, oneItemData.countStar, oneItemData.labelVip, oneItemData.addr,
            jl);

        // Assigns ClickItem only when no handler is set, so re-initialising a reused item keeps
        // its existing handler.
        if (UIEventListener.Get(this.gameObject).onClick == null) {
            UIEventListener.Get(this.gameObject).onClick = ClickItem;
        }
    }
    public void InitData(SearchRequestModel.SearchOneData oneItemData) {

        // latlng is used as delivered, so its format decides the first part of the map string.
        SetMapParam(oneItemData.latlng, oneItemData.orgName);

        SetId(oneItemData.id);
        InitOneItemUI(oneItemData);

        if (UIEventListener.Get(this.gameObject).onClick == null) {
            UIEventListener.Get(this.gameObject).onClick = ClickItem;
        }
    }

    public void InitMyOrgData(OrgModel.Org oneItemData) {

        SetMapParam(oneItemData.latitude + "," + oneItemData.longitude, oneItemData.name);

        SetId(oneItemData.id);
        if (UIEventListener.Get(this.gameObject).onClick == null) {
            UIEventListener.Get(this.gameObject).onClick = ClickItem;
        }

        SetChildLabelTextInOneItem("LabelOrgName", oneItemData.name, 12);
        SetChildLabelTextInOneItem("LabelNumSee", oneItemData.click + "人浏览", textShowMaxLength);
        SetChildLabelTextInOneItem("LabelOrgAddress", oneItemData.addr, textShowMaxLength);
        // A null value always hides a badge. Here the certified badge shows when labelVip is 0,
        // and the offer and rating badges show when their counts are above 0.
        renzheng.SetActive((oneItemData.labelVip != null && oneItemData.labelVip == 0));
        youhui.SetActive(oneItemData.countPre != null && oneItemData.countPre > 0);
        pinji.SetActive(oneItemData.countStar != null && oneItemData.countStar > 0);
        // This overload returns the display string directly, so no km conversion happens here.
        var distance = ObletroTool.GetOrgDistance(oneItemData.longitude,oneItemData.latitude);
        SetChildLabelTextInOneItem("LabelDistance", distance, textShowMaxLength);
    }
    public void InitMyKechenData(KechenModel.Kechen oneItemData) {

        SetMapParam(oneItemData.latitude + "," + oneItemData.longitude, oneItemData.orgName);
        
        SetId(oneItemData.id);
        if (UIEventListener.Get(this.gameObject).onClick == null) {
            UIEventListener.Get(this.gameObject).onClick = ClickItem;
        }

        SetChildLabelTextInOneItem("LabelKechenName", oneItemData.name, 12);
        SetChildLabelTextInOneItem("LabelOrgName", oneItemData.orgName, 12);
        string priceType = null;
        // A null tier shows the zero-price text, and tiers 0–3 map to yearly price bands. Any
        // other value leaves priceType null, so the label keeps whatever text it had.
        if (oneItemData.priceInt == null) {
            priceType = "0元/年";
        } else {
            switch (oneItemData.priceInt) {

                case 0:
                    priceType = "5000元以下/年";
                    break;
                case 1:
                    priceType = "5001-10000元/年";
                    break;
                case 2:
                    priceType = "10001-20000元/年";
                    break;
                case 3:
                    priceType = "20000元以上/年";
                    break;
                default:
                    break;
            }
        }
        SetChildLabelTextInOneItem("LabelKechenPrice", priceType, textShowMaxLength);
        SetChildLabelTextInOneItem("LabelNumSee", oneItemData.click + "人浏览", textShowMaxLength);
        renzheng.SetActive((oneItemData.labelVip != null && oneItemData.labelVip == 0));
        // In this model the offer badge keys off labelPre being 0, not a count.
        youhui.SetActive((oneItemData.labelPre != null && oneItemData.labelPre == 0));
        var distance = ObletroTool.GetOrgDistance(oneItemData.longitude, oneItemData.latitude);
        SetChildLabelTextInOneItem("LabelDistance", distance, textShowMaxLength);
    }
    public void InitMyMianfeitiyanData(MianfeitiyanModel.Mianfeitiyan oneItemData)
    {
        SetMapParam(oneItemData.latitude + "," + oneItemData.longitude, oneItemData.orgName);
       
        SetId(oneItemData.id);
        if (UIEventListener.Get(this.gameObject).onClick == null)
        {
            UIEventListener.Get(this.gameObject).onClick = ClickItem;
        }

        SetChildLabelTextInOneItem("LabelShitingName", oneItemData.title, 12);
        SetChildLabelTextInOneItem("LabelOrgName","所属机构:"+oneItemData.orgName, 17);
        // "yyy" gives at least three year digits, so four-digit years print in full; the start and
        // end are joined with "-".
        SetChildLabelTextInOneItem("LabelKechenTime", "体验时间:" + TimeUtil.GetDateTime(oneItemData.startTime).ToString("yyy/MM/dd") + "-" + TimeUtil.GetDateTime(oneItemData.endTime).ToString("yyy/MM/dd"), 30);
        SetChildLabelTextInOneItem("LabelNumSee", oneItemData.click + "人浏览", textShowMaxLength);
        renzheng.SetActive((oneItemData.labelVip != null && oneItemData.labelVip == 0));
        // The rating badge shows when labelStar is 0.
        pinji.SetActive((oneItemData.labelStar != null && oneItemData.labelStar == 0));
        var distance = ObletroTool.GetOrgDistance(oneItemData.longitude, (double)oneItemData.latitude);
        SetChildLabelTextInOneItem("LabelDistance", distance, textShowMaxLength);

    }

    public void InitMyTehuiKechenData(KechenModel.Kechen oneItemData)
    {

        SetMapParam(oneItemData.latitude + "," + oneItemData.longitude, oneItemData.orgName);
        SetId(oneItemData.id);


        if (UIEventListener.Get(this.gameObject).onClick == null)
        {
            UIEventListener.Get(this.gameObject).onClick = ClickItem;
        }

        double distance = 0;

        ObletroTool.GetOrgDistance(oneItemData.longitude, oneItemData.latitude, out distance); //计算课程距离

        // Null discount fields fall back to 0 before being passed on.
        int discountType = 0;
        if (oneItemData.discountType != null)
        {
            discountType = (int)oneItemData.discountType;
        }
        float discount = 0;
        if (oneItemData.discount != null)
        {
            discount = (float)oneItemData.discount;
        }
        InitOneTehuiKechenUI(oneItemData.name, oneItemData.oldAmount, discountType, discount, 
            oneItemData.click, oneItemData.labelVip, distance / 1000);

    }

    #region 初始化所有类型元素UI

    /// <summary>
    /// The default branch is written before tehuikechen, but C# matches cases by value, so
    /// tehuikechen still gets its own layout. Any type other than org, kechen or tehuikechen is
    /// drawn as a trial-class item. The dist value is passed unchanged in every branch.
    /// </summary>
    void InitOneItemUI(SearchRequestModel.SearchOneData oneItemData) {
        switch (itemType) {
            case SearchTypeEnum.org:
                InitOneOrgUI(oneItemData.orgName, oneItemData.click, oneItemData.cpre, oneItemData.cstar, oneItemData.vip, oneItemData.address,
                    oneItemData.dist);
                break;
            case SearchTypeEnum.kechen:
                InitOneKechenUI(oneItemData.img, oneItemData.name, oneItemData.orgName, oneItemData.priceInt, oneItemData.click,
                    oneItemData.latlng, oneItemData.pre, oneItemData.vip,
                    oneItemData.dist);
                break;
            default:
                InitOneShitingUI(oneItemData.img, oneItemData.name, oneItemData.orgName, oneItemData.start_time, oneItemData.end_time,
                    oneItemData.click, oneItemData.latlng,
                    oneItemData.vip, oneItemData.star, oneItemData.dist);
                break;
            case SearchTypeEnum.tehuikechen:

                int discountType = 0;
                if (oneItemData.discountType != null)
                {
                    discountType = (int)oneItemData.discountType;
                }
                float discount = 0;
                if(oneItemData.discount != null)
                {
                    discount = (float)oneItemData.discount;
                }
                InitOneTehuiKechenUI(oneItemData.name, oneItemData.amount,
                    discountType, discount,
                    oneItemData.click, 
                     oneItemData.vip,
                    oneItemData.dist);
                break;
        }
    }


    /// <summary>
    ///  机构列表中内容初始化
    /// </summary>
    /// <param name="orgName">机构名</param>
    /// <param name="numSee">浏览人数</param>
    /// <param name="hui">优惠标签</param>
    /// <param name="star">评级标签</param>
    /// <param name="vip">认证标签</param>
    /// <param name="address">地址</param>
    /// <param name="dist">距离</param>

    void InitOneOrgUI(string orgName, long? numSee, int? hui, int? star, int? vip, string address, double? dist = null) {
        SetChildLabelTextInOneItem("LabelOrgName", orgName, 12);
        SetChildLabelTextInOneItem("LabelNumSee", numSee + "人浏览", textShowMaxLength);
        SetChildLabelTextInOneItem("LabelOrgAddress", address, textShowMaxLength);
        renzheng.SetActive((vip != null && vip == 0));
        youhui.SetActive((hui != null && hui > 0));
        pinji.SetActive((star != null && star > 0));
        // String.Format turns a null dist into an empty string, so the label reads just "km";
        // 3.14159 gives "3.1km".
        var distance = System.String.Format("{0:F1}", dist) + "km";
        SetChildLabelTextInOneItem("LabelDistance", distance, textShowMaxLength);
    }
    /// <summary>
    /// 试听课列表中内容初始化
    /// </summary>
    /// <param name="imgPath">课程图片路径</param>
    /// <param name="shitingName">体验课名字</param>
    /// <param name="orgName">机构名字</param>
    /// <param name="statTime">开始时间</param>
    /// <param name="endTime">结束时间</param>
    /// <param name="numSee">浏览人数</param>
    /// <param name="jwd">经度,纬度</param>
    /// <param name="vip">是否认证</param>
    /// <param name="star">是否有评级</param>
    /// <param name="dist">距离</param>
    void InitOneShitingUI(string imgPath, string shitingName, string orgName, long? statTime, long? endTime, long? numSee, string jwd, int? vip, int? star, double? dist) {
        SetChildLabelTextInOneItem("LabelShitingName", shitingName, 12);
        SetChildLabelTextInOneItem("LabelOrgName", "所属机构:" + orgName, 17);
        // Both times must be non-null here, because the (long) cast of a null nullable throws
        // InvalidOperationException.
        SetChildLabelTextInOneItem("LabelKechenTime", "体验时间:" + TimeUtil.GetDateTime((long)statTime).ToString("yyy/MM/dd") + "-" + TimeUtil.GetDateTime((long)endTime).ToString("yyy/MM/dd"), 30);
        SetChildLabelTextInOneItem("LabelNumSee", numSee + "人浏览", textShowMaxLength);
        renzheng.SetActive((vip != null && vip == 0));
        pinji.SetActive((star != null && star == 0));
        var distance =  System.String.Format("{0:F1}", dist)+"km";
        SetChildLabelTextInOneItem("LabelDistance", distance, textShowMaxLength);
    }

    /// <summary>
    /// 课程列表中内容初始化
    /// </summary>
    /// <param name="imgPath">课程图片路径</param>
    /// <param name="kechenName">课程名字</param>
    /// <param name="orgName">机构名字</param>
    /// <param name="price">价格</param>
    /// <param name="numSee">浏览人数</param>
    /// <param name="jwd">经度,纬度</param>
    /// <param name="hui">是否有惠</param>
    /// <param name="vip">是否认证</param>
    /// <param name="dist">距离</param>
    void InitOneKechenUI(string imgPath, string kechenName, string orgName, int? price, long? numSee, string jwd, int? hui, int? vip, double? dist) {
        SetChildLabelTextInOneItem("LabelKechenName", kechenName, 12);
        SetChildLabelTextInOneItem("LabelOrgName", orgName, 12);
        string priceType = null;
        if (price == null) {
            priceType = "0元/年";
        } else {
            switch (price) {
                
                case 0:
                    priceType = "5000元以下/年";
                    break;
                case 1:
                    priceType = "5001-10000元/年";
                    break;
                case 2:
                    priceType = "10001-20000元/年";
                    break;
                case 3:
                    priceType = "20000元以上/年";
                    break;
                default:
                    break;
            }
        }
        SetChildLabelTextInOneItem("LabelKechenPrice", priceType, textShowMaxLength);
        SetChildLabelTextInOneItem("LabelNumSee", numSee + "人浏览", textShowMaxLength);
        renzheng.SetActive((vip != null && vip == 0));
        // The offer badge shows when hui is 0, unlike the org layout, which needs a value above 0.
        youhui.SetActive((hui != null && hui == 0));
        var distance = System.String.Format("{0:F1}", dist) + "km";
        SetChildLabelTextInOneItem("LabelDistance", distance, textShowMaxLength);
    }

    /// <summary>
    /// 特惠课程列表中内容初始化
    /// </summary>
    /// <param name="kechenName">课程名字</param>
    /// <param name="price">价格</param>
    /// <param name="discountType">优惠类型</param>
    /// <param name="discount">优惠额度</param>
    /// <param name="numSee">浏览人数</param>
    /// <param name="vip">是否认证</param>
    /// <param name="dist">距离</param>
    void InitOneTehuiKechenUI(string kechenName, float? price, int discountType, float discount, long? numSee, int? vip, double? dist)
    {
        SetChildLabelTextInOneItem("LabelKechenName", kechenName, 12);
        // A null price concatenates as empty text between the two fixed parts.
        SetChildLabelTextInOneItem("LabelPrice", "价格："+ price +"元", 16);
        // The discount text comes from ObletroTool.GetPriceYouhuiDescription for the given type
        // and amount, followed by a fixed suffix.
        SetChildLabelTextInOneItem("LabelYouhuiDescription", ObletroTool.GetPriceYouhuiDescription(discountType,discount) + "（在线报名特惠）", textShowMaxLength);
        SetChildLabelTextInOneItem("LabelNumSee",numSee + "人浏览", textShowMaxLength);
        renzheng.SetActive((vip != null && vip == 0));
        var distance = System.String.Format("{0:F1}", dist) + "km";
        SetChildLabelTextInOneItem("LabelDistance", distance, textShowMaxLength);
    }


    //最大长度14 超出则.. 处理
    GameObject SetChildLabelTextInOneItem(string childLabelName, string labelText, int showMaxLength = textShowMaxLength) {

        // A null text leaves the label untouched and returns null.
        if(labelText == null)
        {
            return null;
        }

        //长出则.. 处理
        if (labelText.Length > showMaxLength) {
            // Example: a 20-character name with a limit of 12 becomes its first 12 characters plus
            // "...", 15 characters in all.
            labelText = labelText.Substring(0, showMaxLength);
            labelText += "...";
            
        }
        // A limit of 0 overrides the truncation above and always blanks the label.
        if(showMaxLength == 0)
        {
            labelText = string.Empty;
        }

        //添加内容
        Transform labelTran = gameObject.transform.FindChild(childLabelName);
        if (labelTran != null) {
            UILabel mLabel = labelTran.GetComponent<UILabel>();
            mLabel.text = string.Empty;//顺便清除原有html
            mLabel.text = labelText;
            // Returns the label's object so callers can adjust it further.
            return mLabel.gameObject;
        }
        return null;

    }
    #endregion
    void SetId(long? id) {
        this.id = id;
    }
    //查看地图x
    void SetMapParam(string jwd, string name) {
        // Joins the coordinates and the name with a comma.
        openMapParam = jwd + "," + name;
    }
    //查看地图x
    public void ShowMap() {
        // The sound plays at once, and the native call follows 0.2 s later through MapInvoking.
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        Invoke("MapInvoking", 0.2f);
    }
    void MapInvoking() {
        // Does nothing without a map string or a root instance to forward the call.
        if (openMapParam != null && UIRootInit.rootInstance != null) {
            P.LogGreen( openMapParam);
            UIRootInit.rootInstance.CallAndroidFunction("openMap",openMapParam);
        }
    }
    //查看详情
    public void ClickItem(GameObject obj) {
        Dictionary<string, object> goParam = new Dictionary<string, object>();
        goParam.Add("id", id);
        goParam.Add("jwd", openMapParam);
        // Any item type without its own case, such as trial classes, opens this page.
        string pageString="Org/OrgFree/OrgFree";
        switch (itemType) {
            case SearchTypeEnum.org:
                pageString = "Org/OrgDetail2.0/OrgDetail2.0";
                break;
            case SearchTypeEnum.kechen:
                pageString = "Org/CourseDetail2.0/CourseDetail2.0";
                break;
            case SearchTypeEnum.tehuikechen:
                pageString = "TehuiKechenXiangqin_Page";
                break;
            default:
                break;
        }

        // The id is passed as the nullable long set in the Init method, and jwd carries the whole
        // map string, including the name.
        YXFrame.Instanse().ToPage(pageString, goParam, false);
    }
}
