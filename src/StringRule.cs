/*
 * Checks whether a string contains any comma-separated term from StreamingAssets/RuleText.txt.
 * CheckRule reloads the file each time through a coroutine on UI Root's MonoBehaviour, stores
 * true, false or null in result, and then runs the callback. It must itself run as a coroutine.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 词汇规则
/// </summary>
public abstract class StringRule
{
    static string ruleText;
    static MonoBehaviour uiRoot;
    public static bool? result;

    // 用‘,’，分割字符串
    static string[] SplitRuleText()
    {
        // 判断是否存在
        if (ruleText != null)
        {
            // Line breaks are removed rather than treated as separators, so terms need commas
            // between them; "a\nb" becomes the single term "ab".
            ruleText = ruleText.Replace("\r", string.Empty);
            ruleText = ruleText.Replace("\n", string.Empty);
            ruleText = ruleText.Replace("\0", string.Empty);
            return ruleText.Split(',');
        }
        return null;
    }

    // 检查规则函数
    public static IEnumerator CheckRule(string input, System.Action CallBack)
    {
        result = null;
        // Static methods cannot start coroutines themselves, so they run on the UI Root object's
        // MonoBehaviour.
        uiRoot = GameObject.Find("UI Root").GetComponent<MonoBehaviour>();
        // 脚本读取规则文本
        yield return uiRoot.StartCoroutine(StringRule.GetRuleText());

        if (input != null)
        {

            // 判断输入和输出结果
            string[] rules = SplitRuleText();
            // 字符串中是否含有规则子集的内容
            for (int i = 0; i < rules.Length; ++i)
            {
                // 判断字符串是否为空，以及去除多余空格
                if (rules[i] == null || rules[i].Trim() == string.Empty) continue;
                // Substring match on the trimmed term, e.g. the term "ab" matches the input
                // "cabd".
                if (input.Contains(rules[i].Trim()))
                {
                    result = true;
                    CallBack();
                    yield break;
                }
            }
            // False when no non-blank term is found; a null input gives result null instead.
            result = false;
            CallBack();
        }
        else
        {
            result = null;
            CallBack();
            yield break;
        }
    }

    // 初始化函数
    public static IEnumerator GetRuleText()
    {
        string sPath = "file://" + Application.streamingAssetsPath + "//RuleText.txt";
        WWW www = new WWW(sPath);
        while (!www.isDone)
        {
            yield return null;
        }
        yield return www;
        ruleText = www.text;
    }
}
