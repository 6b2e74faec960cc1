/*
 * Holds the consultation record models, their list responses and the consult-message page.
 * OrgConsult stores organization_id from the page data. Apply plays a sound and warns on empty
 * input; otherwise it passes the text, tagged Type 1, to the OrgConsult 2 preview page, which
 * posts it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Consult_1
{
    public long id;
    public long person_id;
    public string content;
    public string contact;
    public long time;
    public byte read_state;
}

/// <summary>
/// Same fields as Consult_1 plus the organization the message was sent to.
/// </summary>
public class Consult_2
{
    public long id;
    public long person_id;
    public string content;
    public string contact;
    public long time;
    public byte read_state;
    public long organization_id;
}

public class Conust_1HttpGetModel : ResultModel
{
    public List<Consult_1> rows;
}

public class Conust_2HttpGetModel : ResultModel
{
    public List<Consult_2> rows;
}


public class OrgConsult : YXPage {

    public GameObject Value;
    private long organization_id;

    public override void OnOpen(Dictionary<string, object> data = null)
    {
        // Requires non-null data with organization_id stored as a long.
        organization_id = (long)data["organization_id"];
        AddTopBarChild("TopBtnBack");
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("咨询留言");
    }

    void Update()
    {

        YXFrame.Instanse().AndroidButtonBack();           
    }

    public void Apply()
    {
        string ConsultInput = Value.GetComponent<UIInput>().value;
        if (ConsultInput == string.Empty)
        {
            // The button sound plays only on this empty-input path.
            ButtonAudio.Instanse().Play();
            YXFrame.Instanse().ShowMsgBox("输入的内容不能为空!");
            return;
        }
        Dictionary<string, object> Feedback_ = new Dictionary<string, object>();
        Feedback_.Add("Content", ConsultInput);
        Feedback_.Add("Type", 1);
        Feedback_.Add("organization_id", organization_id);
        PageJump.ToPage("Org/OrgConsult/OrgConsult 2", Feedback_, false, true);
    }
}
