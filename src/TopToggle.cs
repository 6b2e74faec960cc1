/*
 * Drives a row of seven category toggles, colouring the active label and announcing its index
 * through a static event. A click, either select overload and a horizontal body scroll all end in
 * ChangeTextColor. That method scans the toggles, takes the one that is on as the current item and
 * raises changeToggleEvent. The scroll handler is added in OnEnable and removed in OnDisable and
 * OnDestroy, so only enabled instances react. Because the event is static, every subscriber hears
 * changes from any instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TopToggle : MonoBehaviour
{
    public delegate void DelToggleChangerd(int index);
    /// <summary>
    /// Static, so it is shared by every TopToggle; handlers stay attached until removed, and it is
    /// raised with the index of the toggle found on.
    /// </summary>
    public static event DelToggleChangerd changeToggleEvent;
    public UIToggle[] toggles;
    Dictionary<string, object> param;
    /// <summary>
    /// Index of the selected toggle, from 0 to 6; ChangeTextColor overwrites it with the toggle it
    /// finds on.
    /// </summary>
    public int currentItem = 0;
    /// <summary>
    /// The values match toggle indexes, so toggles must be ordered All, Vocality, Dance,
    /// Instrument, Calligraphy, Language, Art.
    /// </summary>
    public enum MenuItem
    {
        All = 0,
        Vocality = 1,//声乐
        Dance = 2,//舞蹈
        Instrument = 3,//器乐
        Calligraphy = 4,//书法
        Language = 5,//语言
        Art = 6,//美术
    }

    public void Start()
    {
        for (int i = 0; i < toggles.Length; i++)
        {
            // Every toggle click goes to OnClick, which reads the values as they stand and sets
            // none of them itself.
            UIEventListener.Get(toggles[i].gameObject).onClick = OnClick;
        }
    }
    public void select(MenuItem item)
    {
        // Each case turns exactly one of toggles 0 to 6 on, so toggles needs at least seven
        // entries. A value outside the enum changes nothing but still triggers a broadcast.
        switch (item)
        {
            case MenuItem.All:
                toggles[0].value = true;
                toggles[1].value = false;
                toggles[2].value = false;
                toggles[3].value = false;
                toggles[4].value = false;
                toggles[5].value = false;
                toggles[6].value = false;
                currentItem = 0;
                break;
            case MenuItem.Instrument:
                toggles[0].value = false;
                toggles[1].value = false;
                toggles[2].value = false;
                toggles[3].value = true;
                toggles[4].value = false;
                toggles[5].value = false;
                toggles[6].value = false;
                currentItem = 3;
                break;
            case MenuItem.Dance:
                toggles[0].value = false;
                toggles[1].value = false;
                toggles[2].value = true;
                toggles[3].value = false;
                toggles[4].value = false;
                toggles[5].value = false;
                toggles[6].value = false;
                currentItem = 2;
                break;
            case MenuItem.Art:
                toggles[0].value = false;
                toggles[1].value = false;
                toggles[2].value = false;
                toggles[3].value = false;
                toggles[4].value = false;
                toggles[5].value = false;
                toggles[6].value = true;
                currentItem = 6;
                break;
            case MenuItem.Language:
                toggles[0].value = false;
                toggles[1].value = false;
                toggles[2].value = false;
                toggles[3].value = false;
                toggles[4].value = false;
                toggles[5].value = true;
                toggles[6].value = false;
                currentItem = 5;
                break;
            case MenuItem.Calligraphy:
                toggles[0].value = false;
                toggles[1].value = false;
                toggles[2].value = false;
                toggles[3].value = false;
                toggles[4].value = true;
                toggles[5].value = false;
                toggles[6].value = false;
                currentItem = 4;
                break;
            case MenuItem.Vocality:
                toggles[0].value = false;
                toggles[1].value = true;
                toggles[2].value = false;
                toggles[3].value = false;
                toggles[4].value = false;
                toggles[5].value = false;
                toggles[6].value = false;
                currentItem = 1;
                break;
        }
        // Goes through OnClick so that the colours and the event follow the new selection.
        OnClick(null);
    }
    public void select(int index)
    {
        // Works like the MenuItem overload but takes a number. An index outside 0 to 6 leaves the
        // toggles as they were, and ChangeTextColor then reports whichever toggle is on.
        switch (index)
        {
            case 0:
                toggles[0].value = true;
                toggles[1].value = false;
                toggles[2].value = false;
                toggles[3].value = false;
                toggles[4].value = false;
                toggles[5].value = false;
                toggles[6].value = false;
                currentItem = 0;
                break;
            case 1:
                toggles[0].value = false;
                toggles[1].value = true;
                toggles[2].value = false;
                toggles[3].value = false;
                toggles[4].value = false;
                toggles[5].value = false;
                toggles[6].value = false;
                currentItem = 1;
                break;
            case 2:
                toggles[0].value = false;
                toggles[1].value = false;
                toggles[2].value = true;
                toggles[3].value = false;
                toggles[4].value = false;
                toggles[5].value = false;
                toggles[6].value = false;
                currentItem = 2;
                break;
            case 3:
                toggles[0].value = false;
                toggles[1].value = false;
                toggles[2].value = false;
                toggles[3].value = true;
                toggles[4].value = false;
                toggles[5].value = false;
                toggles[6].value = false;
                currentItem = 3;
                break;
            case 4:
                toggles[0].value = false;
                toggles[1].value = false;
                toggles[2].value = false;
                toggles[3].value = false;
                toggles[4].value = true;
                toggles[5].value = false;
                toggles[6].value = false;
                currentItem = 4;
                break;
            case 5:
                toggles[0].value = false;
                toggles[1].value = false;
                toggles[2].value = false;
                toggles[3].value = false;
                toggles[4].value = false;
                toggles[5].value = true;
                toggles[6].value = false;
                currentItem = 5;
                break;
            case 6:
                toggles[0].value = false;
                toggles[1].value = false;
                toggles[2].value = false;
                toggles[3].value = false;
                toggles[4].value = false;
                toggles[5].value = false;
                toggles[6].value = true;
                currentItem = 6;
                break;
        }
        ChangeTextColor();
    }
    //OnClick(TopToggle)_更新toggle的状态,通知类型
    public void OnClick(GameObject go)
    {
        ChangeTextColor();
    }
    //左右拖动更改index
    void MoveToggle(YXPage.ScrollDirection sd)
    {
        // A left drag moves forward and a right drag moves back; for example, item 2 becomes 3 on
        // a left drag. Item 6 stays where it is.
        if (sd == YXPage.ScrollDirection.Left)
        {
            if (currentItem == 6) return;

            select(currentItem + 1);
        }
        else if (sd == YXPage.ScrollDirection.Right)
        {
            // A right drag on the first item opens the side bar instead of moving.
            if (currentItem == 0) { YXFrame.Instanse().ShowSideBar(); return; }

            select(currentItem - 1);
        }
    }
    //更改toggle文字颜色
    void ChangeTextColor()
    {
        for (int i = 0; i < toggles.Length; i++)
        {
            // If several toggles are on, the highest index wins currentItem; if none is on,
            // currentItem keeps its previous value.
            if (toggles[i].value)
            {
                toggles[i].GetComponent<UILabel>().color = new Color32(251, 105, 69, 255);
                currentItem = i;
            }
            else
            {
                toggles[i].GetComponent<UILabel>().color = new Color32(110, 110, 110, 255);
            }
        }
        // The event is null when nobody has subscribed. That NullReferenceException, like any
        // exception a handler throws, is caught and logged as a warning, so the recolouring still
        // stands.
        try
        {
            changeToggleEvent(currentItem);
        }
        catch(Exception e)
        {
            Debug.LogWarning(e.Message);
        }
    }

    void OnDestroy()
    {
        // Also removed here as well as in OnDisable; removing a handler that is not subscribed
        // does nothing.
        YXPage.OnFrameBodyScroll -= MoveToggle;
    }
    void OnEnable()
    {
        // Adding on enable and removing on disable keeps a hidden toggle bar from reacting to body
        // scrolls.
        YXPage.OnFrameBodyScroll += MoveToggle;
    }
    void OnDisable()
    {
        YXPage.OnFrameBodyScroll -= MoveToggle;
    }
}
