/*
 * Drives a sign-up form whose layout, request parameters and follow-up depend on the integer type
 * passed in the page data. OnOpen fills the labels from UserAccountInformation static fields,
 * wires the pickers and calls DoPost 0.2 s later. DoPost loads the study time and refreshes the
 * profession list. Apply checks the form, builds a Registration and posts it to applyInterface. On
 * success, type 3 requests an order and opens the payment page, and type 2 goes back; BeforeClose
 * hands updateListInterface to the frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class ApplyOrg : YXPage
{
    public UILabel Name;
    public UILabel Sex;
    public UILabel Brithdy;
    public UILabel Phone;
    public UILabel Advantage;
    public UILabel Year;
    public UILabel Time;
    public GameObject selectSex;
    public GameObject selectAdvantage;
    public GameObject selectBrithdy;
    public GameObject apply;
    public GameObject showSex;
    public GameObject showAdvantage;
    public GameObject showBrithdy;

    /// <summary>
    /// Sent as relationId for types 0 and 1, as courseId otherwise, and as courseId to
    /// courseBrief/pay.do.
    /// </summary>
    public long id;

    private Registration registration;
    /// <summary>
    /// Types 0 and 1 send the full parameter set; types 2 and 3 hide the time row and send the
    /// course form.
    /// </summary>
    private int type;

    /// <summary>
    /// Whole hours from practice/my.do; stays 0 if that reply has not arrived or has no step.
    /// </summary>
    private long studyTime;

    /// <summary>
    /// Null until ApplySucessBack runs, so BeforeClose returns null for a page closed without a
    /// successful apply.
    /// </summary>
    private List<string> updateListInterface;

    /// <summary>
    /// Kept so GetOrderInfoSuccCallback can later read its nested "orderInfoPageParam" dictionary.
    /// </summary>
    private Dictionary<string, object> pageParam;

    /// <summary>
    /// Default endpoint; page data or SetApplyInterface can replace it before Apply posts.
    /// </summary>
    private string applyInterface = "registration/reg.do";


    public override void OnOpen(Dictionary<string, object> data = null)
    {
        // Stored before the null check; with null data the page keeps its defaults and wires no
        // handlers.
        pageParam = data;
        if (data == null)
        {
            return;
        }
        // The unboxing casts need "type" stored as an int and "id" as a long, or they throw.
        type = (int)data["type"];
        id = (long)data["id"];
        if (data.ContainsKey("applyInterface"))
        {
            applyInterface = (string)data["applyInterface"];
        }
        // An advantage of 0 counts as unset and is resolved by matching speciality against the
        // cached profession names. The loop does not stop at a match, so the last matching entry
        // wins.
        if(UserAccountInformation.advantage == 0)
        {
            for(int i = 0; i < UserAccountInformation.listProfession.Count; i++)
            {
                if (UserAccountInformation.listProfession[i].name.Equals(UserAccountInformation.speciality))
                {
                    UserAccountInformation.advantage = UserAccountInformation.listProfession[i].id;
                }
                else
                {
                    continue;
                }
            }
        }

        // Reaches the Background sprite four levels up, so this depends on the page's place in the
        // hierarchy.
        transform.parent.parent.parent.parent.FindChild("Background").GetComponent<UISprite>().spriteName = "背景-白色";
        AddTopBarChild("TopBtnBack");
        // Type 0 gets one title and every other type gets the second.
        if (type == 0)
        {
            AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("学员加入");
        }
        else
        {
            AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("报名");
        }
        // Hides the whole row that holds the Time label, not only the label.
        if(type == 3 || type == 2)
        {
            Time.gameObject.transform.parent.gameObject.SetActive(false);
        }

        UIEventListener.Get(selectSex).onClick = ShowSex;
        UIEventListener.Get(selectAdvantage).onClick = ShowAdvantage;
        UIEventListener.Get(selectBrithdy).onClick = ShowBrithdy;

        registration = new Registration();

        if (UserAccountInformation.name != null)
        {
            Name.text = UserAccountInformation.name;
        }
        if (UserAccountInformation.contact != null)
        {
            Phone.text = UserAccountInformation.contact;
        }
        // Sex 0 shows the first option and any other value shows the second; Apply maps them back
        // to 0 and 1.
        if (UserAccountInformation.sex == 0)
        {
            Sex.text = "男";
        }
        else {
            Sex.text = "女";
        }
        if (UserAccountInformation.speciality != null)
        {
            Advantage.text = UserAccountInformation.speciality;
        }
        if (UserAccountInformation.yiAge != null)
        {
            Year.text = UserAccountInformation.yiAge;
        }
        // applyBirth is only seeded here when birth is set and nonzero; Apply asks for the
        // birthday while it holds no value.
        if (UserAccountInformation.birth != null && UserAccountInformation.birth != 0)
        {
            Brithdy.text = TimeUtil.GetDateTime((long)UserAccountInformation.birth).ToString("yyyy-MM-dd");
            UserAccountInformation.applyBirth = UserAccountInformation.birth;
        }

        // Only the first two children of showSex become options; their label text is copied into
        // Sex.
        for (int i = 0; i < 2; i++)
        {
            UIEventListener.Get(showSex.transform.GetChild(i).gameObject).onClick = SetSex;
        }

        // Invoke finds DoPost by name, so renaming that method silently stops both requests.
        Invoke("DoPost", 0.2f);
    }

    /// <summary>
    /// Replaces the static list that OnOpen's advantage lookup reads on a later open.
    /// </summary>
    private void ProSuccCallback(ProfessionModel result)
    {
        UserAccountInformation.listProfession = result.rows;
    }

    public void SetApplyInterface(string inter)
    {
        applyInterface = inter;
    }

    private void DoPost()
    {
        Dictionary<string, object> need = new Dictionary<string, object>();
        need.Add("id", UserAccountInformation.id);
        // Posts the user's id; the reply sets studyTime and the Time label.
        Http.Post<PracticeMyHttpGetModel>(string.Empty, "practice/my.do", need, MySuccCallback, FailCallback, ErrCallback);

        Http.Post<ProfessionModel>(string.Empty, "profession/appQuery.do", null, ProSuccCallback, FailCallback, ErrCallback);
    }

    public void Apply()
    {
        
        // Requires 11 digits starting with 1, then 3, 4, 5, 7 or 8.
        Regex regex = new Regex(@"^1[34578]\d{9}$");
        
        // Label text is checked for null only, so empty strings pass; a birthday never given (none
        // stored and none picked) also counts as missing.
        if(Name.text == null || Sex.text == null || Brithdy.text == null || UserAccountInformation.applyBirth == null || Phone.text == null || Advantage.text == null || Year.text == null)
        {
            YXFrame.Instanse().ShowMsgBox("请填写完整信息");
            return;
        }

        // For example, 13812345678 passes, and 12812345678 fails on its second digit.
        if (!regex.IsMatch(Phone.text) || Phone.text.Length != 11)
        {
            
            YXFrame.Instanse().ShowMsgBox("请输入正确的手机号码");
            return;
        }
        
        // A fresh Registration per attempt keeps values from an earlier attempt from carrying
        // over.
        registration = new Registration();
        registration.personId = UserAccountInformation.id;

        registration.type = (byte)type;
        registration.contact = Phone.text;

        registration.name = Name.text;

        if ("男".Equals(Sex.text))
        {
            registration.sex = 0;
        }
        else
        {
            registration.sex = 1;
        }
        registration.yiAge = Year.text;
        // Safe to cast because the check above returns while applyBirth is null.
        registration.birth = (long)UserAccountInformation.applyBirth;
        // Sends the numeric profession id, not the label text; it is "0" if OnOpen's lookup found
        // no match.
        registration.speciality = UserAccountInformation.advantage.ToString();
        registration.time = studyTime;

        registration.relationId = id;

        Dictionary<string, object> need = new Dictionary<string, object>();
        // Types 0 and 1 also send personId, yiAge, type and relationId; the others send id as
        // courseId instead.
        if (type <= 1)
        {
            need.Add("personId", registration.personId);
            need.Add("sex", registration.sex);
            need.Add("name", registration.name);
            need.Add("yiAge", registration.yiAge);
            need.Add("birth", registration.birth);
            need.Add("speciality", registration.speciality);
            need.Add("time", registration.time);
            need.Add("type", registration.type);
            need.Add("contact", registration.contact);
            need.Add("relationId", registration.relationId);
        }
        else {
            need.Add("sex", registration.sex);
            need.Add("name", registration.name);
            need.Add("birth", registration.birth);
            need.Add("speciality", registration.speciality);
            need.Add("time", registration.time);
            need.Add("contact", registration.contact);
            need.Add("courseId", registration.relationId);
        }
        Http.Post<ResultModel>(string.Empty, applyInterface, need, ApplySucessBack, FailCallback, ErrCallback);
    }

    private void ApplySucessBack(ResultModel result)
    {
        // Shown for every type; types 0 and 1 stay on the page with an empty refresh list.
        YXFrame.Instanse().ShowMsgBox("报名成功");
        updateListInterface = new List<string>();
        // Type 3 marks the course role list for refresh, then asks the server for an order number
        // for this course.
        if (type == 3)
        {
            updateListInterface.Add("courseBrief/role.do");
            Dictionary<string, object> need = new Dictionary<string, object>();
            need.Add("courseId", id);
            Http.Post<ActivitySnModel>(string.Empty, "courseBrief/pay.do", need, GetOrderInfoSuccCallback, FailCallback, ErrCallback);
        }
        else if(type == 2)
        {
            updateListInterface.Add("courseBrief/role.do");
            // Type 2 returns at once, and BeforeClose reports the role list for refresh.
            YXFrame.Instanse().Back();
        }

    }

    private void GetOrderInfoSuccCallback(ActivitySnModel result)
    {
        // Any result other than 1 leaves the user on this page with no further message.
        if (result.result == 1)
        {
            ((Dictionary<string, object>)pageParam["orderInfoPageParam"]).Add("sn", result.sn);
            ((Dictionary<string, object>)pageParam["orderInfoPageParam"]).Add("pageType", 1);
            ((Dictionary<string, object>)pageParam["orderInfoPageParam"]).Remove("type");
            ((Dictionary<string, object>)pageParam["orderInfoPageParam"]).Add("type", 2);
            P.LogGreen("1111111111111111111111111111111");
            // Opens the payment page with the nested dictionary from the page data, now holding
            // sn, pageType 1 and type 2.
            YXFrame.Instanse().ToPage("Payment/OrderInfo", ((Dictionary<string, object>)pageParam["orderInfoPageParam"]));
        }
    }

  

    /// <summary>
    /// The frame receives the endpoints to refresh, or null when nothing was applied.
    /// </summary>
    public override List<string> BeforeClose()
    {
        return updateListInterface;
    }




    private void MySuccCallback(PracticeMyHttpGetModel result)
    {
        if (result.step != null) {
            // Milliseconds to whole hours by integer division: 5,400,000 ms gives 5400 s, then 1
            // hour (1.5 truncated).
            studyTime = result.step.time / 1000 / 3600;
        }
        // Runs even without a step, so the label then shows 0 hours.
        this.Time.text = studyTime + "小时";
    }

    /// <summary>
    /// Toggles the sex picker; choosing an option in SetSex also closes it.
    /// </summary>
    public void ShowSex(GameObject go)
    {
        if (!showSex.activeInHierarchy)
        {
            showSex.SetActive(true);
        }
        else
        {
            showSex.SetActive(false);
        }
    }

    private void SetSex(GameObject go)
    {
        Sex.text = go.GetComponent<UILabel>().text;
        showSex.SetActive(false);
    }



    private void ShowAdvantage(GameObject go)
    {
        showAdvantage.SetActive(true);
    }

    private void ShowBrithdy(GameObject go)
    {
        showBrithdy.SetActive(true);
    }
}
