/*
 * Three single-select option groups for the search filters. Each click highlights one item in its
 * group and writes that item's id into a field of Search_Org_Course_Experience_Activity_Param:
 * star, free or phase. An id of -1 clears the filter. No search is started here, so the values
 * take effect on the next search run elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;

public class SearchSelectType : MonoBehaviour
{

    public GameObject actType;  //活动形式
    public GameObject tollType; //是否收费
    public GameObject state;   //状态

    public List<GameObject> ActTypeList;
    public List<GameObject> TollTypeList;
    public List<GameObject> StateList;

    /// <summary>
    /// Null entries in the inspector lists are skipped when wiring clicks.
    /// </summary>
    void Awake()
    {

        foreach (var item in ActTypeList)
        {
            if (item != null)
            {
                UIEventListener.Get(item).onClick = ActTypeClick;
            }
        }

        foreach (var item in TollTypeList)
        {
            if (item != null)
            {
                UIEventListener.Get(item).onClick = TollTypeClick;
            }
        }

        foreach (var item in StateList)
        {
            if (item != null)
            {
                UIEventListener.Get(item).onClick = StateClick;
            }
        }
    }

    #region 点击方法
    void ActTypeClick(GameObject go)
    {
        //播放声音
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        ItemInfo ItemInfo = go.GetComponent<ItemInfo>();     //当前点击zi物体信息
        ChangeSelectState(ItemInfo, ActTypeList);

        // An item with id -1 stands for no filter and writes null.
        if (ItemInfo.ItemId != -1)
        {
            Search_Org_Course_Experience_Activity_Param.star = ItemInfo.ItemId;
        } 
        else
        {
            Search_Org_Course_Experience_Activity_Param.star = null;
        }
    }

    void TollTypeClick(GameObject go)
    {
        //播放声音
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        ItemInfo ItemInfo = go.GetComponent<ItemInfo>();     //当前点击zi物体信息
        ChangeSelectState(ItemInfo, TollTypeList);

        if (ItemInfo.ItemId != -1)
        {
            Search_Org_Course_Experience_Activity_Param.free = ItemInfo.ItemId;
        } 
        else
        {
            Search_Org_Course_Experience_Activity_Param.free = null;
        }
    }

    void StateClick(GameObject go)
    {
        //播放声音
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);

        ItemInfo ItemInfo = go.GetComponent<ItemInfo>();     //当前点击zi物体信息
        ChangeSelectState(ItemInfo, StateList);

        if (ItemInfo.ItemId != -1)
        {
            Search_Org_Course_Experience_Activity_Param.phase = ItemInfo.ItemId;
        }    
        else
        {
            Search_Org_Course_Experience_Activity_Param.phase = null;
        }
    }

    /// <summary>
    /// Highlights by enabling the sprite on the item's label object and applying the select colour.
    /// Every other selected item in the group is turned off and recoloured.
    /// </summary>
    void ChangeSelectState(ItemInfo info, List<GameObject> list)
    {
        info.name.GetComponent<UISprite>().enabled = true;
        info.name.color = info.selectColor;
        info.isSelect = true;

        foreach (var item in list)
        {
            ItemInfo itemInfo = item.GetComponent<ItemInfo>();
            if (itemInfo != info && itemInfo.isSelect)
            {
                itemInfo.name.GetComponent<UISprite>().enabled = false;
                // Deselected items take the unselect colour of the clicked item, not their own.
                itemInfo.name.color = info.unSelectColor;
                itemInfo.isSelect = false;
            }
        }
    }

    #endregion
}
