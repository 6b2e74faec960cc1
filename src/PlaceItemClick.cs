/*
 * Handles one row of the interview place list. Tapping the row stores its ItemInfo id and value in
 * UserAccountInformation.regPlace and placeName, then goes back after 0.5 s. Pressing recolours
 * the row. Tapping the address asks the Android side to open a map with openMapParam.
 */
using UnityEngine;

public class PlaceItemClick : MonoBehaviour
{
    public UISprite ItemBG;

    public UITexture Mask;

    public UILabel Name;

    public UISprite Map;

    public UILabel Address;

    public UILabel Distance;

    public UISprite Line;

    private ItemInfo info;
    private Color32 whith;

    public string openMapParam;
    void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = Click;

        UIEventListener.Get(this.Address.gameObject).onClick = ShowMap;
        info = GetComponent<ItemInfo>();
        whith = new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// 按键点击回调
    /// </summary>
    void Click(GameObject go)
    {
        Invoke("InvokingBack", 0.5f);
    }
    private void InvokingBack()
    {
        UserAccountInformation.regPlace = info.ItemId;
        UserAccountInformation.placeName = info.value;
        YXFrame.Instanse().Back();
    }

    /// <summary>
    /// NGUI sends OnPress on press and release. Pressed uses the ItemInfo select colour with white
    /// text; release restores the unselected colour and fixed text colours.
    /// </summary>
    private void OnPress(bool isPressed)
    {

        if (isPressed)
        {
            ItemBG.color = info.selectColor;
            Mask.color = info.selectColor;

            Name.color = whith;
            Map.color = whith;
            Address.color = whith;
            Distance.color = whith;
            Line.color = whith;

        }
        else
        {
            ItemBG.color = info.unSelectColor;
            Mask.color = info.unSelectColor;

            Name.color = new Color32(0x4D, 0x4D, 0x4D, 0xff);
            Map.color = new Color32(0x4f, 0xd0, 0xbc, 0xff);
            Address.color = new Color32(0x95, 0x95, 0x95, 0xff);
            Distance.color = new Color32(0x4f, 0xd0, 0xbc, 0xff);
            Line.color = new Color32(0xe4, 0xe4, 0xe4, 0xff);
        }
    }
    #region 显示地图
    /// <summary>
    /// 点击显示地图
    /// </summary>
    /// <param name="go"></param>
    private void ShowMap(GameObject go)
    {
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
        Invoke("MapInvoking", 0.2f);
    }
    private void MapInvoking()
    {


        // Skipped without a map parameter or a root instance.
        if (this.openMapParam != null && UIRootInit.rootInstance != null)
        {
            UIRootInit.rootInstance.CallAndroidFunction("openMap", this.openMapParam);
        }

    }
    #endregion
}
