/*
 * A consultation-booking form page: OnOpen stores the organization id and wires the confirm
 * button, and Apply checks the name and phone fields before posting them with that id to
 * reservation/add.do. CSOrgDetail only shows a success message.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class ConSulatation : YXPage
{

    public UILabel Name;

    public UILabel Tel;

    public GameObject Confirm;

    private long organizationId;

    public override void OnOpen(Dictionary<string, object> data)
    {
        // The value must be a boxed long, since unboxing an int or other numeric type with this
        // cast throws InvalidCastException.
        this.organizationId = (long)data["organizationId"];
        this.AddTopBarChild("TopBtnBack");
        this.AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("预约咨询");
        UIEventListener.Get(this.Confirm).onClick = this.Apply;
        // Walks four transform levels up from this page and swaps the sprite of the child named
        // Background there.
        this.transform.parent.parent.parent.parent.FindChild("Background").GetComponent<UISprite>().spriteName = "背景-白色";
    }

    public void Apply(GameObject go)
    {
        // 11 digits starting with 1, then 3, 4, 5, 7 or 8.
        Regex reg = new Regex("^1[34578]\\d{9}$");
        // Only exactly empty text is rejected, so a field holding just spaces passes this check.
        if (this.Name.text == string.Empty || this.Tel.text == string.Empty)
        {
            YXFrame.Instanse().ShowMsgBox("请完善你所需要填写的信息");
        }
        else if ((reg.IsMatch(this.Tel.text) && this.Tel.text.Length == 11) == false)
        {
            YXFrame.Instanse().ShowMsgBox("请输入正确的手机号码");
        }
        else
        {
            Dictionary<string, object> datas = new Dictionary<string, object>();
            datas.Add("name", this.Name.text);
            datas.Add("phone", this.Tel.text);
            datas.Add("organizationId", this.organizationId);
            // On failure, control goes to the inherited FailCallback or ErrCallback, and the form
            // fields keep their text.
            Http.Post<ConSultationModel>(string.Empty, "reservation/add.do", datas, this.CSOrgDetail, this.FailCallback, this.ErrCallback, false);
        }
    }

    public void CSOrgDetail(ConSultationModel cs)
    {
        YXFrame.Instanse().ShowMsgBox("提交成功");
    }
}
