/*
 * Fills five star sprites from a 0–10 grade by halving it. It turns on the whole stars and sets
 * the next star's fill to the remainder; for example, 7 becomes 3.5, so stars 0–2 are full and
 * star 3 is half filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetStarts : MonoBehaviour
{
    public List<GameObject> startList;//5颗星星.

    public void SetStartLength(float grade)//传入机构得分.
    {
        grade = grade / 2;//需求为5颗星星,服务器返回0-10分数.

        
        int full = (int)grade;//确定总共有几颗星星是满的.

        for (int i = 0; i < full; i++)//依次开启满的星星.
        {
            startList[i].transform.FindChild("start_y").gameObject.SetActive(true);
        }

        // At a grade of 5 or more, full is 5 and no partial star exists, so index 5 is never read.
        if (full < 5)//不满的那颗按比例填充.
        {
            startList[full].transform.FindChild("start_y").gameObject.SetActive(true);
            startList[full].transform.FindChild("start_y").GetComponent<UISprite>().fillAmount = grade - full;//获取小数点后几.
        }
    }
}
