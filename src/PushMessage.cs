using UnityEngine;
using System.Collections.Generic;

public class PushMessage : MonoBehaviour {

	public SceneType pageType;

	//静态属性，switch到messagelist时，根据此属性设置需要打开的消息栏
	public static bool needOpenMessageType = false;
	public static string currmentPushedMessage;
	public static int currmentClickedPushMessageType = -1;
	
	private List<IOSMess> messListCache = new List<IOSMess>();

	void Awake()
	{
	}

	public void PushmessageClickedPageJump(string strMessageType){
		currmentClickedPushMessageType = int.Parse(strMessageType);
		needOpenMessageType = true;
		if(pageType == SceneType.IndexScene){
			YXFrame.Instanse().PageJumpFromAndroid();
			SetNewMessageCount(int.Parse(strMessageType),false);
		}

	}
	
	public void ReceivePushMessage(string param){
		P.LogGreen(param);
		currmentPushedMessage = param;

		// The first character is a single-digit message type and the rest is the body; an empty
		// string throws here.
		int messageType = int.Parse(param[0].ToString());

		string messageContent = param.Substring(1,param.Length-1);

		if(UserAccountInformation.message==null){
			UserAccountInformation.message = new Dictionary<int, List<string>>();
		}		
		List<string> nowMessageList;
		var found = UserAccountInformation.message.TryGetValue(messageType, out nowMessageList);
		
		if (!found){
			nowMessageList = new List<string>();
			nowMessageList.Add(messageContent);
			UserAccountInformation.message.Add(messageType,nowMessageList);
		}
		else{
			UserAccountInformation.message[messageType].Add(messageContent);
		}
		
		// Persist after every message so the stored lists survive restarts.
		NativeStorage.PutObject("message", UserAccountInformation.message);

		SetNewMessageCount(int.Parse(param[0].ToString()),true);
	}
	
	public void SetNewMessageCount(int messageType,bool isAdd){
		Dictionary<int,int> newMessageCountDic = null;
		if (NativeStorage.HasKey("newMessageCount")){
			newMessageCountDic = NativeStorage.GetObject<Dictionary<int,int>>("newMessageCount");
		}else{
			newMessageCountDic = new Dictionary<int,int>();
		}
		
		//如果有，增加计数
		if(newMessageCountDic.ContainsKey(messageType)){
			int currentCount = newMessageCountDic[messageType];
			if(isAdd){
				newMessageCountDic[messageType]=currentCount+1;
				currentCount+=1;
			}else{
				// Counts are decremented without a floor, so clicking a type twice can make it
				// negative.
				newMessageCountDic[messageType]=currentCount-1;
				currentCount -=1;
			}		
		}
		
		//后台推送不存在的消息类型
		//比如1,2,4,5有信息，那kthd的计数为0，表示没有点击新消息
		else{
			// A click on an unknown type adds no entry, so its count reads as 0 below.
			if(isAdd){
				newMessageCountDic.Add(messageType,1);
			}	
		}

		NativeStorage.PutObject("newMessageCount",newMessageCountDic);
		int currentNewMessageCount;
		newMessageCountDic.TryGetValue(messageType, out currentNewMessageCount);
		if(pageType == SceneType.IndexScene && !isAdd){
			YXFrame.Instanse().ResetNotSeePushmessageCount(messageType,currentNewMessageCount);
		}
	}
}
