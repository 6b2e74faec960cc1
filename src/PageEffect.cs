/*
 * A lazily created singleton plays a one-shot TweenPosition on a given object from a start
 * position to an end position, adding the component if it is missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageEffect
{
    static private PageEffect pageEffect;   //设置成静态引用，方便引用
    
    private float delay = 0.0f;

    /// <summary>
    /// Shared field, so it holds whichever object's tween was set up by the most recent call.
    /// </summary>
    private TweenPosition tp;

    private bool state = false;

    //单列模式构造函数
    public static PageEffect Instance()
    {
        if (pageEffect != null)
        {
            return pageEffect;
        }
        else
        {
            pageEffect = new PageEffect();
            return pageEffect;
        }
    }

    public void Execute_Pos(GameObject go, Vector3 startPos, Vector3 endPos, float duration = 0.2f, EventDelegate OnFinishCallback = null)
    {
        //检查对象身上存不存在TweenPosition，不存在则加入
        tp = go.GetComponent<TweenPosition>();
        if (tp == null)
        {
            tp = go.AddComponent<TweenPosition>();
        }

        //初始化
        tp.delay = this.delay;
        tp.style = UITweener.Style.Once;
        tp.from = startPos;
        tp.to = endPos;
        tp.duration = duration;
        // Cleared so callbacks registered by earlier calls on the same object do not fire again; a
        // non-null callback replaces the list with a one-element list.
        tp.onFinished.Clear();


        //注册动画完成之后的回调方法
        if (OnFinishCallback != null)
        {
            List<EventDelegate> func = new List<EventDelegate>();
            func.Add(OnFinishCallback);
            tp.onFinished = func;
        }


        // Resetting before playing makes a tween that already finished replay from startPos.
        tp.ResetToBeginning();
        tp.PlayForward();
    }
}
