/*
 * Collects advice for an organization and hands it on. OnOpen stores organization_id and builds
 * the top bar, and Update passes Android back handling to the frame each frame. Apply forwards
 * non-empty input, tagged Type 1, to the OrgConsult 2 preview page, which sends it.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrgAdvice : YXPage {

    public GameObject Value;    //得到输入的东西

    private long organization_id;

    public override void OnOpen(Dictionary<string, object> data = null)
    {
        // Requires non-null data holding organization_id as a boxed long.
        organization_id = (long)data["organization_id"];
        AddTopBarChild("TopBtnBack");
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("给机构的建议");
    }

    void Update()
    {

        YXFrame.Instanse().AndroidButtonBack();
    }

    public void Apply()            //用来发我们得到的字符串给下一个页面
    {
        
        string ConsultInput = Value.GetComponent<UIInput>().value;
        // Only an exactly empty string is rejected; whitespace-only input passes.
        if (ConsultInput == string.Empty)                                 //输入内容为空时、
        {
            YXFrame.Instanse().ShowMsgBox("输入的内容不能为空!");
            return;                                                       //就会进行提示！
        }
        Dictionary<string, object> OrgAdvice2Page = new Dictionary<string, object>();
        OrgAdvice2Page.Add("Content", ConsultInput);
        OrgAdvice2Page.Add("Type", 1);
        OrgAdvice2Page.Add("organization_id", organization_id);
        PageJump.ToPage("Org/OrgConsult/OrgConsult 2", OrgAdvice2Page, false, true);
        
    }
}
