/*
 * Limits a UIInput to digits in username mode by installing CheckNum every frame; password mode
 * does nothing.
 */
using UnityEngine;

class YanzhenLabel : MonoBehaviour
{
    //为控制输入问题所定义的脚本
    public InputType inputype;
    void Update()
    {
        if (inputype == InputType.username)
        {
            ValidUserName();
        }
        else if (inputype == InputType.password)
        {
        }
    }

    void ValidUserName()
    {
        gameObject.GetComponent<UIInput>().onValidate = CheckNum;
    }

    void ValidpassWord()
    {
    }

    char CheckNum(string text, int pos, char ch)
    {
        if (ch >= '0' && ch <= '9')
        {
            return ch;
        }
        // Returning char 0 makes UIInput drop the typed character.
        return (char)0;


    }
}
