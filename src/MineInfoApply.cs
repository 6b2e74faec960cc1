/*
 * Profile edit form whose labels are checked and posted to person/personedit.do. Start runs init,
 * which adds the first speciality and art-age row pair, wires the buttons, resolves Major and
 * Yiage from grid children 5 and 6, hands Major to SelectAdvantage, then fills the labels from the
 * UserAccountInformation cache. Up to five row pairs can exist, and Majors and Yiages hold them at
 * matching indices. On a successful save the cache is updated, the open MineInfo page is refreshed
 * and the form is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class MineInfoApply : MonoBehaviour {
    public GameObject SexBtn;
    public GameObject _SexOption;
    public GameObject MajorOption;
    public GameObject AddMajorBtn;
    public GameObject BirthBtn;
    public GameObject BirthOption;
    public GameObject MajorItem;
    public GameObject YiageItem;
    public GameObject Uigrid;
    public GameObject ScrollViewBar;
    public GameObject ApplyConfirm;
    public GameObject selectAdvantage;
    // 个人信息
    public UILabel Name;
    public UILabel Tel;
    public UILabel Sex;
    public UILabel Age;
    public UILabel Addr;
    public UILabel Major;
    public UILabel Yiage;
    //
    public List<GameObject> Majors;
    public List<GameObject> Yiages;
    public UILabel[] info;
    /// <summary>
    /// Number of row pairs; AddMajor and DeleteMajor keep it between 1 and 5.
    /// </summary>
    public int count;

    public void Start() {
        init();
    }

    public void init() {

        // Adds the first pair before the lookups below read grid children by position.
        AddMajor();
        UIEventListener.Get(SexBtn).onClick = sexOption;
        UIEventListener.Get(AddMajorBtn).onClick = AddMajor;
        UIEventListener.Get(BirthBtn).onClick = birthOption;
        UIEventListener.Get(ApplyConfirm).onClick = applyConfirm;
        Major = Uigrid.transform.GetChild(5).Find("right").GetComponent<UILabel>();
        Yiage = Uigrid.transform.GetChild(6).Find("right").GetComponent<UILabel>();
        // SelectAdvantage writes the chosen speciality into this label.
        selectAdvantage.GetComponent<SelectAdvantage>().AdvantageLabel = this.Major;

        ReadMineInfo();
    }
    public void Update() {
        // Runs every frame, holding the scroll bar's value at 1 whatever the user drags.
        ScrollViewBar.GetComponent<UIScrollBar>().value = 1;



    }

    public void sexOption(GameObject go) {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.PopUp);
        _SexOption.SetActive(true);
    }
    public void birthOption(GameObject go) {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.PopUp);
        BirthOption.SetActive(true);
    }
    public void majorOption(GameObject go) {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.PopUp);
        MajorOption.SetActive(true);
    }

    public void CloseButton() {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        Destroy(this.gameObject);
    }
    /// <summary>
    /// The button path caps rows at five; the parameterless overload has no cap of its own.
    /// </summary>
    public void AddMajor(GameObject go) {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        if (count < 5) {
            AddMajor();
        }

    }
    public void AddMajor() {
        count++;
        GameObject item = NGUITools.AddChild(Uigrid, MajorItem);
        Majors.Add(item);
        UIEventListener.Get(item.transform.FindChild("Delete").gameObject).onClick = DeleteMajor;
        
        // Tapping a speciality row opens the speciality popup.
        UIEventListener.Get(item).onClick = this.majorOption;

        GameObject yiageRow = NGUITools.AddChild(Uigrid, YiageItem);
        Yiages.Add(yiageRow);
        // The first row keeps its prefab title; later rows get the count appended, e.g. the third
        // pair's title ends in 3.
        if (count != 1) {
            item.transform.GetChild(0).GetComponent<UILabel>().text += count;
        }
        Uigrid.GetComponent<UIGrid>().repositionNow = true;
        // The add button is hidden at five pairs and shown again by DeleteMajor.
        if (count == 5) {
            AddMajorBtn.SetActive(false);
        }
    }

    public void applyConfirm(GameObject go) {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        // Sex is not checked; the placeholder 请选择 counts as an empty speciality.
        if (Name.text == string.Empty || Tel.text == string.Empty || Addr.text == string.Empty ||
            Yiage.text == string.Empty || Age.text == string.Empty ||
            Major.text == string.Empty || Major.text == "请选择") {
            YXFrame.Instanse().ShowMsgBox("请填写完整信息");
            return;
        }

        Dictionary<string, object> dict = new Dictionary<string, object>();

        dict.Add("id", UserAccountInformation.id);
        dict.Add("name", Name.text);
        // Same mapping as ReadMineInfo: 男 sends 0, any other text sends 1.
        if (Sex.text == "男")
        {
            dict.Add("sex", 0);
        }
        else
        {
            dict.Add("sex", 1);
        }
        dict.Add("contact", Tel.text);
        dict.Add("place", Addr.text);
        // The speciality comes from the cache, not from the Major label.
        dict.Add("speciality", UserAccountInformation.speciality);
        // Requires the cached year, month and day to form a valid date; otherwise the DateTime
        // constructor throws.
        System.DateTime dt = new System.DateTime(UserAccountInformation.year, UserAccountInformation.month, UserAccountInformation.day);
        // The cached birth is replaced here, before the art-age check below can return.
        UserAccountInformation.birth = TimeUtil.GetTimeStamp(new System.DateTime(dt.Year, dt.Month, dt.Day));
        dict.Add("birth",UserAccountInformation.birth);
        // int.Parse throws a FormatException if the art-age text is not a whole number.
        int yiAgeYears = int.Parse( Yiage.text );
        System.DateTime dtnow = System.DateTime.Now;
        // Compares with the calendar-year difference, not the birthday-adjusted age: with 20 years
        // between, an art age of 20 is refused and 19 accepted.
        if(yiAgeYears>=dtnow.Year - dt.Year)
        {
            dtnow = System.DateTime.Now;
            Debug.LogError(dtnow.Year-dt.Year);
            YXFrame.Instanse().ShowMsgBox("艺龄不能大于年龄");
            return;
        }
        
        // yiAge is sent as the label's text, not the parsed number.
        dict.Add("yiAge",Yiage.text);
        Http.Post<PersionAccountHttpPostModel>(string.Empty,"person/personedit.do", dict, PPCallback, FailCallback,ErrCallback, false, null);
      
    }

    // Saved: the cached account fields take the form's values, the profile page shows them and the
    // form closes.
    public void PPCallback(PersionAccountHttpPostModel result){
        UserAccountInformation.name = Name.text;
        UserAccountInformation.sex = (byte)(Sex.text == "男" ? 0 : 1);
        UserAccountInformation.contact = Tel.text;
        UserAccountInformation.address = Addr.text;
        UserAccountInformation.yiAge = Yiage.text;
        // Refreshes the profile page found by its clone name; its ReadMineInfo recomputes the age
        // from the birth set in applyConfirm.
        GameObject.Find("MineInfo(Clone)").GetComponent<MineInfo>().ReadMineInfo();

        Destroy(this.gameObject);
    }
    // Not saved: the message is shown and the form stays open with what was typed.
    public void FailCallback(string message){
        YXFrame.Instanse().ShowMsgBox(message);
    }
    public void ErrCallback(string message){
        YXFrame.Instanse().ShowMsgBox(message);
    }
    public void DeleteMajor(GameObject go) {
        // The last remaining pair cannot be deleted.
        if (count == 1) return;
        GameObject IndexItem = go.transform.parent.gameObject;
        // The Delete button sits directly under its speciality row, so the row's index in Majors
        // also finds its art-age row.
        int Index = Majors.IndexOf(IndexItem);
        Debug.Log(Index);
        // Destroy takes effect at the end of the frame; the lists are updated right away, so
        // Majors[0] below is a surviving row.
        Destroy(IndexItem);
        Destroy(Yiages[Index]);
        Majors.RemoveAt(Index);
        Yiages.RemoveAt(Index);
        // The first remaining pair is the one saved and the one the speciality picker writes into.
        Major = Majors[0].transform.Find("right").GetComponent<UILabel>();
        Yiage = Yiages[0].transform.Find("right").GetComponent<UILabel>();
        selectAdvantage.GetComponent<SelectAdvantage>().AdvantageLabel = this.Major;
        count--;
        Arrange();
        AddMajorBtn.SetActive(true);
        Uigrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Titles are rebuilt by position: index 0 gets the bare base text and index i gets i + 1
    /// appended, so after deleting the second of three rows the titles end blank, then 2.
    /// </summary>
    public void Arrange() {

        for (int i = 0; i < Majors.Count; i++) {
            if (i == 0) {
                Majors[i].transform.GetChild(0).GetComponent<UILabel>().text = "艺术特长";

            }
            else {
                Majors[i].transform.GetChild(0).GetComponent<UILabel>().text = "艺术特长" + (i + 1);
            }
        }
    }
    public void ReadMineInfo()
    {
        if(UserAccountInformation.name != null)
            Name.text = UserAccountInformation.name;
        if(UserAccountInformation.contact != null)
            Tel.text = UserAccountInformation.contact;
        if(UserAccountInformation.sex != null)
        {
            if(UserAccountInformation.sex == 0)
                Sex.text = "男";
            else
                Sex.text = "女";
        }
        if(UserAccountInformation.birth != null)
        {
            long timStamp = UserAccountInformation.birth.Value;
            System.DateTime dt = TimeUtil.GetDateTime(timStamp);
            // Here Age shows the birth date, not the age, as year-month-day without zero padding,
            // e.g. month 3 prints as 3.
            Age.text = dt.Year + "-" + dt.Month + "-" + dt.Day ;
        }
        if(UserAccountInformation.address != null)
            Addr.text = UserAccountInformation.address;
        if(UserAccountInformation.speciality != null)
            Major.text = UserAccountInformation.speciality.ToString();
        if(UserAccountInformation.yiAge != null)
            Yiage.text = UserAccountInformation.yiAge.ToString();
    }
}
