/*
 * Sets the title label, cutting titles longer than 12 characters, and moves the label to y = -45.
 */
using UnityEngine;

public class TopTitle : MonoBehaviour {

    //长度
    int stringLengthLimit;
	public void SetTitle (string title) {
        //设置长度大于  stringLengthLimit 就截取
        stringLengthLimit = 12;
        int titleLength = title.Length;
        if (titleLength > stringLengthLimit) //与长度判断，如果大于限制长度
        {
            // For example, a 20-character title becomes its first 12 characters plus "...", 15
            // characters in all.
            title = title.Substring(0, stringLengthLimit) + "...";//截取某段，超出部分用 ...
        }
        gameObject.GetComponent<UILabel>().text = string.Empty + title;
        gameObject.transform.localPosition = new Vector3(0f,-45,0f);
	}
}
