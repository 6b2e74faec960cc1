/*
 * Builds the alphabetical city picker: a fixed table of city names, keyed by letter index 0–25,
 * becomes one header section per letter with that letter's cities below it, and each section's
 * position is written into the right-hand letter index. Start sets up the top bar. After 0.5 s
 * InvokingData builds the table and the sections, and after 2 s the search box gets its click
 * handler, which passes the same table on. Every frame Update hides city entries far outside the
 * panel's visible window. The city shown at start is kept so BeforeClose can tell whether it
 * changed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SearchCityScript : YXPage {
    public GameObject labelCurrentCity;
    public GameObject hotCityContainer;
    public GameObject AreaPart;
    public GameObject CityListItem;
    public GameObject TopInputSearchCity;
    public GameObject rightCityLine;
    public Transform CityList;
    public UILabel currentCity;
    /// <summary>
    /// Letter index (0 = A … 25 = Z, matching a_z) to the city names for that letter; null until
    /// initdata runs.
    /// </summary>
    public Dictionary<int, string[]> allCity;
    /// <summary>
    /// City name to id, filled by ReadCityLIst; a name already present keeps its first id.
    /// </summary>
    public Dictionary<string, long> cityRealtion;
    public BoxCollider[] bxc;
    public List<Serachcity> _Searchcity;
    public List<UnityEngine.GameObject> AreaGameList;
    public string[] a_z;
    /// <summary>
    /// Extra vertical gap added after each letter section when init stacks them.
    /// </summary>
    public int distance;
    public float startPosition;
    public float startAreaPosition;
    public float AreaHight = 25;
    public int toPage = 1;
    public bool isMenu;

    public void Start() {
        TopInputSearchCity = AddTopBarChild("TopInputSearchCity");
        // The search box gets its click handler only after 2 s, so clicks before then do nothing
        // from this script.
        this.Invoke("InvokingPageJump", 2);

        GameObject TopBtnBack = AddTopBarChild("TopBtnBack");

        GameObject RightCityLineClone = AddTopBarChild("RightCityLine");
        RightCityLineClone.transform.localPosition = new Vector3(335, -140, 0);

        currentCity.text = UserAccountInformation.currentCityName;
        // Remembered once here; OnEnable refreshes the label but never this value.
        LastCity = UserAccountInformation.currentCityName;

        // Data and sections are built 0.5 s later, not in Start.
        this.Invoke("InvokingData", 0.5f);
    }
    public override bool PreOpen(Dictionary<string, object> data = null) {
        // Both keys are optional. A present value of the wrong type makes the cast throw, and the
        // page always agrees to open.
        if (data != null && data.ContainsKey("ToPage")) {
            toPage = (int)data["ToPage"];
        }
        if (data != null && data.ContainsKey("isMenu")) {
            isMenu = (bool)data["isMenu"];
        }
        return true;
    }
    void InvokingData() {
        initdata();
        init();
    }
    void InvokingPageJump() {
        UIEventListener.Get(TopInputSearchCity).onClick = PageJump_searchcity;
    }
    private string LastCity;
    /// <summary>
    /// Every city entry created by init, walked each frame by Update.
    /// </summary>
    private List<GameObject> CityListItemCache = new List<GameObject>();
    /// <summary>
    /// Runs each time the page becomes active again, so a city chosen elsewhere shows up.
    /// </summary>
    void OnEnable() {
        currentCity.text = UserAccountInformation.currentCityName;
    }
    /// <summary>
    /// Hides the base method with new and only forwards to it.
    /// </summary>
    public new void OnDestroy() {
        base.OnDestroy();
    }

    /// <summary>
    /// allCity is built at 0.5 s, before this handler is attached at 2 s.
    /// </summary>
    public void PageJump_searchcity(GameObject go) {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("allCity", allCity);
        PageJump.ToPage("SearchCity/SearchCityInput", dic,false,true);
    }

    #region 数据源
    public void initdata() {
        a_z = new string[]{
            "A","B","C","D","E","F",
            "G","H","I","J","K","L",
            "M","N","O","P","Q","R",
            "S","T","U","V","W","X",
            "Y","Z"
        };

        // Every index from 0 to 25 needs an array, because init reads allCity[i] for all 26
        // letters and a missing key would throw KeyNotFoundException. Letters without cities get a
        // one-entry array, so they still render a section.
        allCity = new Dictionary<int, string[]>();
        allCity[0] = new string[] { "澳门", "安康", "安庆", "鞍山", "安顺", "安阳" };
        allCity[1] = new string[] { "北京", "白银", "保定", "宝鸡", "保山", "包头", "北海", "蚌埠", "本溪", "毕节", "滨州", "百色", "亳州" };
        allCity[2] = new string[] { "重庆", "成都", "长沙", "长春", "沧州", "常德", "昌都", "长治", "常州", "承德", "郴州", "赤峰", "楚雄", "朝阳" };
        allCity[3] = new string[] { "大连", "大同", "大庆", "东莞", "大理", "大兴安岭", "德宏", "德阳", "德州" };
        allCity[4] = new string[] { "恩施", "鄂州" };
        allCity[5] = new string[] { "福州", "佛山", "阜新", "阜阳", "抚顺" };
        allCity[6] = new string[] { "广州", "桂林", "贵阳", "广安", "广元", "贵港", "赣州", "果洛" };
        allCity[7] = new string[] { "杭州", "哈尔滨", "合肥", "海口", "呼和浩特", "惠州", "邯郸", "汉中", "红河", "鹤壁", "衡水", "衡阳", "海西", "海北", "海东", "淮安", "淮北", "怀化", "淮南", "黄冈", "黄山", "黄石", "葫芦岛", "呼伦贝尔" };
        allCity[8] = new string[] { "无" };
        allCity[9] = new string[] { "济南", "焦作", "嘉兴", "吉林", "吉安", "景德镇", "荆门", "荆州", "晋中", "锦州", "九江" };
        allCity[10] = new string[] { "昆明", "开封" };
        allCity[11] = new string[] { "兰州", "拉萨", "廊坊", "连云港", "辽阳", "辽源", "丽江", "丽水", "洛阳", "泸州", "临汾", "六盘水" };
        allCity[12] = new string[] { "马鞍山", "绵阳", "牡丹江" };
        allCity[13] = new string[] { "南京", "南昌", "南宁", "南通", "南充", "宁波", "南阳", "宁德" };
        allCity[14] = new string[] { "无" };
        allCity[15] = new string[] { "攀枝花", "平凉", "萍乡", "莆田", "濮阳" };
        allCity[16] = new string[] { "青岛", "秦皇岛", "钦州", "齐齐哈尔", "庆阳", "泉州", "曲靖", "衢州", "黔东南", "黔南" };
        allCity[17] = new string[] { "日喀则", "日照" };
        allCity[18] = new string[] { "三门峡", "上海", "深圳", "苏州", "沈阳", "石家庄", "三亚", "三沙", "汕头", "韶关", "绍兴", "邵阳","十堰", "随州", "四平", "松原", "绥化" };
        allCity[19] = new string[] { "天津", "天水", "太原", "唐山", "台湾", "台州" };
        allCity[20] = new string[] { "无" };
        allCity[21] = new string[] { "无" };
        allCity[22] = new string[] { "武汉", "潍坊", "乌鲁木齐", "无锡", "威海", "渭南", "温州", "芜湖", "五指山" };
        allCity[23] = new string[] { "厦门", "西安", "西宁", "襄樊", "湘潭", "湘西", "咸宁", "咸阳", "孝感", "西双版纳", "许昌", "香港", "新乡", "徐州" };
        allCity[24] = new string[] { "延安", "扬州", "烟台", "宜昌", "宜宾", "宜春", "岳阳", "运城", "玉树", "玉溪", "益阳" };
        allCity[25] = new string[] { "枣阳", "张家港", "张家界", "张家口", "湛江", "郑州", "镇江", "漳州", "浈江", "枝江", "中山","钟祥", "庄河", "珠海", "株洲", "资阳", "淄博", "遵义" };


    }
    #endregion
    #region 初始化
    public void init() {
        // Looked up by exact name; if no such object exists, rightCityLine is null and the next
        // lines throw.
        rightCityLine = GameObject.Find("RightCityLine(Clone)");
        // The third child's distance from the top, taken as positive, offsets every index entry.
        startAreaPosition = Mathf.Abs(this.transform.GetChild(2).localPosition.y);
        startPosition = this.transform.parent.parent.localPosition.y;
        // Entry 0 is the list top; entries 1–26 are set per letter below, so _RightCityLine needs
        // at least 27 elements.
        rightCityLine.transform.GetComponent<RightCityOnpress>()._RightCityLine[0].position = startPosition;

        List<Action> actionList = new List<Action>();
        // Running y offset shared by all closures: each action places its section at it and then
        // lowers it, so the actions must run in list order.
        int moveY = 0;
        for (int i = 0; i < 26; i++) {
            // Copies i so each closure keeps its own letter; the shared loop variable would be 26
            // by the time the actions run.
            int index_x = i;
            actionList.Add(() => {
                // 生成按区域排列条
                GameObject temp = NGUITools.AddChild(CityList.gameObject, AreaPart);
                // Example with startPosition 0, startAreaPosition 100, AreaHight 25, distance 20:
                // A's entry is 0+100+0-25 = 75; A has 6 cities, so moveY becomes -(68*6+20+1) =
                // -429 and B's entry is 429+100-25 = 504.
                rightCityLine.transform.GetComponent<RightCityOnpress>()._RightCityLine[index_x + 1].position = Mathf.Abs(moveY) + startAreaPosition + startPosition - AreaHight;
                AreaGameList.Add(temp);
                temp.transform.localPosition = new Vector3(0, moveY, 0);
                temp.transform.FindChild("kindHead").FindChild("TopLabelName").GetComponent<UILabel>().text = a_z[index_x];
                UIGrid g = temp.transform.FindChild("kindHead").FindChild("Grid").GetComponent<UIGrid>();
                // 该区域下的城市
                for (int j = 0; j < allCity[index_x].Length; j++) {
                    GameObject c = NGUITools.AddChild(g.gameObject, CityListItem);
                    c.GetComponent<UILabel>().text = allCity[index_x][j];
                    // Lets a drag that starts on a city entry scroll the list body.
                    AddYXBodyScrollViewDrag(c.GetComponent<BoxCollider>());
                    CityListItemCache.Add(c);
                }
                g.repositionNow = true;
                // Each city row takes 68 units, plus the configured gap and one more unit.
                moveY -= 68 * allCity[index_x].Length + distance + 1;
            });
        }

        // Sections are created as this coroutine works through the list, not inside this call.
        StartCoroutine(
            CoroutinesHelper.DelayInActionList(0.005f, actionList)
        );
    }
    #endregion
    #region 读取城市列表
    public void SHSuccCallback(SearcityHttpGetModel result) {
        _Searchcity = result.rows;
        // Rows are saved under the key CityDic before the name map is filled.
        NativeStorage.PutObject("CityDic", result.rows);
        ReadCityLIst();
    }
    public void ReadCityLIst() {
        foreach (Serachcity city in _Searchcity) {
            {
                // A repeated name is logged with both ids and skipped, so the first id for a name
                // wins.
                if (cityRealtion.ContainsKey(city.name)) {
                    Debug.LogError(city.name + " " + city.id);
                    Debug.LogError(cityRealtion[city.name]);
                    continue;
                }
                cityRealtion.Add(city.name, city.id);
            }
        }
    }
    #endregion
    void Update() {
        // 虚拟滚动 判断是否显示元素
        UIPanel panel = transform.parent.parent.gameObject.GetComponent<UIPanel>();
        foreach (GameObject item in CityListItemCache) {
            Vector2 clipOffset = panel.clipOffset;
            Vector4 baseClipRegion = panel.baseClipRegion;
            Vector3 localPosition = item.transform.localPosition;
            // Entry → Grid → kindHead → section, so this is the section's offset in the list;
            // adding the entry's own y gives its position in list space.
            Vector3 parentPosition = item.transform.parent.parent.parent.localPosition;
            // The window runs from half the clip height below the clip centre to half above it
            // plus 500. Example: offset 0, centre 0, height 1000 gives top 1000 and bottom -500,
            // so an entry at -600 is hidden and one at 900 stays active.
            float top = clipOffset.y + baseClipRegion.y + baseClipRegion.w / 2 + 500;
            float bottom = clipOffset.y + baseClipRegion.y - baseClipRegion.w / 2;

            if (localPosition.y + parentPosition.y>top || localPosition.y + parentPosition.y <bottom) {
                item.SetActive(false);
            } else {
                item.SetActive(true);
            }
        }
    }

    public override List<string> BeforeClose() {
        // Returns that single path only when the city differs from the one at page start;
        // otherwise null.
        if (LastCity != UserAccountInformation.currentCityName) {
            return new List<string>() { "organization/hotOrganization.do" };
        }
        return null;
    }
}
