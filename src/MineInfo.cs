/*
 * Profile page that fills its labels from the static UserAccountInformation cache and handles
 * logout. OnOpen adds the back button, the edit bar at (256,-45,0) and the title, wires QuitBtn,
 * fills the labels, and loads the head photo 0.1 s later. Logout waits 0.2 s, clears the local
 * login state, posts the exit request and returns to the Index scene on success. ReadMineInfo also
 * stores the birth year, month and day that MineInfoApply reads when saving, and MineInfoApply
 * calls it to refresh this page.
 */
using System.Collections.Generic;
using UnityEngine;

public class MineInfo : YXPage {
    public GameObject QuitBtn;
    public UITexture Headphoto;
    public UILabel Name;
    public UILabel Tel;
    public UILabel Sex;
    public UILabel Age;
    public UILabel Addr;
    public UILabel Major;
    public UILabel Yiage;

    public override void OnOpen(Dictionary<string, object> data){
        AddTopBarChild("TopBtnBack");
        AddTopBarChild("Edit_topbar").transform.localPosition = new Vector3(256,-45,0);
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("个人资料");
        UIEventListener.Get(QuitBtn).onClick = QuitApp;

        ReadMineInfo();
        // LoadPhoto and QuitInvoking are invoked by name, so renaming either breaks these calls
        // without a compile error.
        Invoke("LoadPhoto",0.1f);
    }
    public void QuitApp(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        Invoke("QuitInvoking",0.2f);
    }
    private void QuitInvoking()
    {
        UserAccountInformation.isLogin = false;
        NativeStorage.DeleteKey("password");
        // Login state is cleared before the request is sent, so it stays cleared whatever the
        // server answers.
        NativeStorage.Put("isLogin","false");
        var form = new Dictionary<string, object>();
        Http.Post<ResultModel>(string.Empty, "personAccount/exit.do", form, ExitSuccCallback, FailCallback, ErrCallback, false, null);
    }
    private void ExitSuccCallback(ResultModel result){

        YXFrame.Instanse().ShowMsgBox("您已成功退出登录!");

        Application.LoadLevel("Index");
    }
    void LoadPhoto()
    {
        StartCoroutine(DownLoadPic.GetImg( UserAccountInformation.faceImg, Headphoto ));
    }

    public void ReadMineInfo()
    {
        // A null cache field leaves its label's existing text.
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
            // Year difference only; e.g. born in June, today in March, 24 calendar years apart: 24
            // here, 23 after the check.
            int age = System.DateTime.Now.Year - dt.Year;
            // One year less while this year's birthday is still to come.
            if (System.DateTime.Today < dt.AddYears(age))
            {
                age--;
            }
            Age.text = age + "";
            // These three fields exist only after a non-null birth has been read here.
            UserAccountInformation.year = dt.Year;
            UserAccountInformation.month = dt.Month;
            UserAccountInformation.day = dt.Day;
        }
        if(UserAccountInformation.address != null)
            Addr.text = UserAccountInformation.address;
        if(UserAccountInformation.speciality != null)
            Major.text = UserAccountInformation.speciality.ToString();
        if(UserAccountInformation.yiAge != null)
            Yiage.text = UserAccountInformation.yiAge.ToString();
    }
}
