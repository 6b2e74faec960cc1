/*
 * Message center panel. Messages live in UserAccountInformation.message, a map from type to a list
 * of strings. Each type has a TweenScale section whose scroll view holds one label per message,
 * plus a badge sprite at the same index. On enable, existing labels are destroyed and rebuilt from
 * the map, and each badge is set from the stored newMessageCount map. GetMess fetches messages,
 * files them by type, saves the map, rebuilds the view and then reports them read.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
public class MsgCenter : MonoBehaviour {

    private List<UILabel> labels;
    private TweenScale[] tses;
    public UISprite[] sprites;
    public GameObject MsgLabelPrefab;
    public UITable table;
	public GameObject labelTitle;
    private List<IOSMess> messListCache = new List<IOSMess>();

    void Awake()
    {
        AddMaskDrag();
        tses = this.GetComponentsInChildren<TweenScale>(true);       
            
        GetLabels();
        for (int i = 0; i < tses.Length; i++)
        {
            // Every section is reset to its tween's starting value.
            tses[i].ResetToBeginning();
          
        }
        
    }

    [DllImport("__Internal")]
    private static extern void _resetBarrdgeNum();



    void OnEnable()
    {
        table.Reposition();

        initMessage();     
    }

    void OnDisable()
    {
        foreach(TweenScale ts in tses)
        {            
        }        
    }


    /// <summary>
    /// GetLabels runs first so every label now under a section is destroyed, including ones added
    /// since the last scan. All badges are then hidden.
    /// </summary>
    void ClearMessageUi()
    {        
        GetLabels();
        foreach(UILabel label in labels)
        {
            Destroy(label.gameObject);
        }
        labels.Clear();
        foreach(UISprite s in sprites)
        {
            s.gameObject.SetActive(false);
        }
    }

    void initMessage()
    {
        ClearMessageUi();
        P.LogGreen("UserAccountInformation.message: " + UserAccountInformation.message);
        // With no stored map nothing is added, and the panel stays empty.
        if (UserAccountInformation.message!=null)
        {            
            foreach (var pair in UserAccountInformation.message)
            {               
                for(int i=0; i < pair.Value.Count; i++)
                {
                    AddMessage(pair.Key, pair.Value[i]);
                }
                // Each type's badge comes from the stored unread count, not from the number of
                // messages listed.
                SetNewMessageCount(pair.Key);
            }
        }
    }

    void GetLabels()
    {
        // Rebuilds labels from scratch. For section i, sprites[i] shows its label count (3 labels
        // give a badge of 3), and a section with no labels hides its badge. sprites needs at least
        // as many entries as the tween array.
        labels = new List<UILabel>();

        for (int i = 0; i < tses.Length; i++)
        {
            UILabel[] temp = tses[i].GetComponentsInChildren<UILabel>(true);
            if (temp.Length == 0)
            {
                sprites[i].gameObject.SetActive(false);
            }
            else
            {               
                sprites[i].gameObject.SetActive(true);
                sprites[i].GetComponentInChildren<UILabel>().text = temp.Length.ToString();
                labels.AddRange(temp);                
            }
        }
    }

    /// <summary>
    /// Clears the view, the in-memory map and both stored keys, then asks the native side to cancel
    /// push notifications.
    /// </summary>
    public void DeleteAllMsg()
    {
        ClearMessageUi();
        if (UserAccountInformation.message != null)
            UserAccountInformation.message.Clear();
        //删除对应本地保存消息
        NativeStorage.DeleteKey("message");
        NativeStorage.DeleteKey("newMessageCount");
        string str = null;
        UIRootInit.rootInstance.CallAndroidFunction("cancelAllPushMessage",str); //重置图标数字
    }

    public void SetNewMessageCount(int type)
    {
        int count = GetNewMessageCount(type);
        // A count of zero or less hides the badge.
        if (count > 0)
        {
            sprites[type].gameObject.SetActive(true);
            sprites[type].GetComponentInChildren<UILabel>().text = count.ToString();
        }
        else
        {
            sprites[type].gameObject.SetActive(false);
        }
    }

    private int GetNewMessageCount(int type)
    {
        // The stored map is read on every call, and a missing key or a missing type both give 0.
        Dictionary<int, int> countMsg = null;
        if (NativeStorage.HasKey("newMessageCount"))
        {
            countMsg = NativeStorage.GetObject<Dictionary<int, int>>("newMessageCount");
        }        
        else
        {
            return 0; //没有则空
        }

        if (countMsg.ContainsKey(type))
        {            
            return countMsg[type];
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Only a count of exactly 0 hides the badge.
    /// </summary>
    public void SetNewMessageCount(int type,int count)
    {
        sprites[type].gameObject.SetActive(true);
        sprites[type].GetComponentInChildren<UILabel>().text = count.ToString();

		if (count == 0) {
			sprites[type].gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// 获取当前高度，用于label的y轴布局
    /// </summary>
    /// <returns>The currment position.</returns>
    int GetCurrmentPos(int type)
    {
        // Sums the heights of this section's listed labels. Example: two labels of height 40 give
        // 80.
        UILabel[] temp = tses[type].GetComponentsInChildren<UILabel>(true);
        int currmentRight = 0;
        if(temp!=null)
        {            
            for (int i = 0,length=temp.Length; i < length; i++)
            {
                // Only the messages shown count: not labels destroyed this frame, nor the one
                // being placed.
                if (labels.Contains(temp[i]))
                    currmentRight += temp[i].height;
            }
        }

        return currmentRight;
    }
    /// <summary>
    /// Expands the section of the push message tapped last. Every section is reset, then only that
    /// one plays forward. An index of -1, or one at least the section count, skips the animation.
    /// The pending flags are cleared in every case.
    /// </summary>
    public void OpenType()
    {
        if (PushMessage.currmentClickedPushMessageType != -1 && PushMessage.currmentClickedPushMessageType < tses.Length)
        {
            for(int i = 0; i < tses.Length; i++)
            {
                tses[i].ResetToBeginning();
            }
            tses[PushMessage.currmentClickedPushMessageType].PlayForward();
        }
        PushMessage.needOpenMessageType = false;
        PushMessage.currmentClickedPushMessageType = -1;

    }

    public void AddMessage(int type,string message)
    {
        // Each message is shown with a leading dot.
        message = "." + message;   
        UILabel shang = NGUITools.AddChild(tses[type].GetComponentsInChildren<UIScrollView>(true)[0].gameObject, MsgLabelPrefab).GetComponent<UILabel>();
		// The left edge follows the title and the right edge follows the table, so the label spans
		// between them.
		shang.leftAnchor.target = labelTitle.transform;
		shang.leftAnchor.Set (0, 0);
		shang.rightAnchor.target = table.transform;
		shang.rightAnchor.Set (1, 0);
		shang.alignment = NGUIText.Alignment.Left;
        shang.text = message;
        // The y position is measured before this label is added to labels, so GetCurrmentPos
        // counts only the messages above it; its own half height then centres it below them.
        shang.transform.localPosition = new Vector3(0, -GetCurrmentPos(type)-shang.height/2, 0);
        // Adding the label only now keeps the next call's sum correct. Example: labels of height
        // 40 and 60 above and a new label of 30 give y = -115.
        labels.Add(shang);
    }

    void AddMaskDrag()
    {
        // Every collider under the panel, including inactive ones, gets a MaskDrag flagged as
        // belonging to the message center.
        BoxCollider[] bc = this.gameObject.GetComponentsInChildren<BoxCollider>(true);

        foreach (BoxCollider sptemp in bc)
        {
            sptemp.gameObject.AddComponent<MaskDrag>().isMsgCenter = true;
        }
    }

    void GetMess()
    {
        if (UserAccountInformation.isLogin == true)
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            d.Add("personId", UserAccountInformation.id);

            Http.Post<IOSMessModel>(string.Empty, "messagePushIos/getMess.do", d, GetMessCallBack);
            YXFrame.Instanse().ShowLoading("加载中");
        }
        
    }

    void GetMessCallBack(IOSMessModel result)
    {
        YXFrame.Instanse().HideLoading();
        if (result.rows == null)
            return;
        messListCache = result.rows;
        if (UserAccountInformation.message == null)
        {
            UserAccountInformation.message = new Dictionary<int, List<string>>();
        }

        List<string> messageOne = new List<string>();
        List<string> messageZero = new List<string>();
        int pushType;

        foreach(IOSMess mess in messListCache)
        {
            // Type 5532 goes under key 1, and every other type goes under key 0.
            if(mess.type == 5532)//推送消息
            {
                pushType = 1;
            }
            else
            {
                pushType = 0;
            }
            // When the key is missing, the message goes into the new list of its type, stored
            // under that key below.
            if (UserAccountInformation.message.ContainsKey(pushType))
            {                
                UserAccountInformation.message[pushType].Add(mess.content);
            }
            else
            {
                (pushType == 1 ? messageOne : messageZero).Add(mess.content);
            }
        }
        // Keys 0 and 1 are added only when missing, so both exist after this.
        if (UserAccountInformation.message.ContainsKey(0)==false){
            UserAccountInformation.message.Add(0,messageZero);
        }
        if (UserAccountInformation.message.ContainsKey(1)==false){
            UserAccountInformation.message.Add(1,messageOne);
        }

        // The whole map, including earlier messages, is saved before the view is rebuilt from it.
        NativeStorage.PutObject("message", UserAccountInformation.message);//刷新本地消息
        initMessage();
        // Messages are marked read only after a fetch returns rows, and that callback resets the
        // native badge.
        IOSMessRead();
    }

    void IOSMessRead()
    {
        Dictionary<string, object> d = new Dictionary<string, object>();
        d.Add("personId", UserAccountInformation.id);
        Http.Post<ResultModel>(string.Empty, "messagePushIos/read.do", d, ReadCallBack);
    }

    void ReadCallBack(ResultModel result)
    {
        // Calls the badge reset exported by the iOS native plugin.
        _resetBarrdgeNum();
    }
}
