/*
 * Sets up the chat page's top bar with a back button and a title header.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatWithTeacher : YXPage
{
    public override void OnOpen(Dictionary<string, object> data = null)
    {
        AddTopBarChild("TopBtnBack");
        AddTopBarChild("TopTitle").GetComponent<TopTitle>().SetTitle("对话-陈老师");
    }
}
