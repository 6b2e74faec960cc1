/*
 * Builds a condition-search page. The top bar gets a back button, a search input and a three-label
 * filter header, and then five result cells are laid out in a column. Clicking any cell's
 * background opens the chance content page. Example fills each cell with fixed sample text and an
 * image loaded from Resources, chosen by the cell's row. Cells are created and filled in the same
 * pass, so the loop order decides which sample lands in which row.
 */
using UnityEngine;
using System.Collections.Generic;

public class OppConditionSearch : YXPage
{
    public GameObject orgSearchCell;//机会搜索cell
    public GameObject gridContainer;//grid

    public override void OnOpen(Dictionary<string, object> data = null)
    {
        AddTopBarChild("TopBtnBack");
        var inputSearch = AddTopBarChild("TopInputSearch");
        // The input and the filter header are moved to fixed heights, y -52 and -140, so that they
        // stack below one another in the top bar.
        inputSearch.transform.localPosition = new Vector3(0, -52, 0);
        var topBlock = AddTopBarChild("TopPopupCell");
        topBlock.transform.localPosition = new Vector3(0, -140, 0);

        // FindChild looks these paths up under the header; if one is missing, reading gameObject
        // from the null result throws.
        GameObject labelLeft = topBlock.transform.FindChild("Left/Label").gameObject;
        labelLeft.GetComponent<UILabel>().text = "才艺分类";
        GameObject labelMin = topBlock.transform.FindChild("Min/Label").gameObject;
        labelMin.GetComponent<UILabel>().text = "地区分类";
        GameObject labelRight = topBlock.transform.FindChild("Right/Label").gameObject;
        labelRight.GetComponent<UILabel>().text = "排序";


        // Five cells 235 apart, going down from y 0 with x fixed at -360; for example, row 4 sits
        // at -940.
        for (int i = 0; i < 5; ++i)
        {

            // Setting the parent keeps the world transform, so the local scale is reset to one
            // after parenting.
            var searchCell = (GameObject)Instantiate(orgSearchCell, Vector3.zero, Quaternion.identity);
            searchCell.transform.parent = gridContainer.transform;
            searchCell.transform.localScale = Vector3.one;
            searchCell.transform.localPosition = new Vector3(-360, -(i * 235), 0);
            var cellBG = searchCell.transform.FindChild("BG").gameObject;
            // The added PageJumpOnClick holds the target page in its path field, so the jump needs
            // no handler in this class.
            cellBG.AddComponent<PageJumpOnClick>().path = "Chance/Chance_Content";
            Example(searchCell, i);
        }


    }
    /// <summary>
    /// Opens the same content page that the cell backgrounds lead to, with no parameters.
    /// </summary>
    public void OnTipClick(GameObject go)
    {
        PageJump.ToPage("Chance/Chance_Content");
    }
    // Use this for initialization
    void Start()
    {
    }
    void Example(GameObject go, int index)
    {

        // index picks one of five fixed samples, and any other index leaves the cell as the prefab
        // made it. Each case finds the photo, Name and Summary children by path, then sets the
        // texture and both texts.
        switch (index)
        {
            case 0:
                GameObject p0 = go.transform.FindChild("photo").gameObject;
                UITexture photo0 = p0.GetComponent<UITexture>();
                // Resources.Load returns null for a missing asset, and the as cast keeps that
                // null, so the photo then shows no texture.
                Texture2D pic0 = Resources.Load("Textures/tempData/机会搜索/数据-01") as Texture2D;
                photo0.mainTexture = pic0;
                GameObject name0 = go.transform.FindChild("Name").gameObject;
                name0.GetComponent<UILabel>().text = "晨曦艺苑活动";
                GameObject summary0 = go.transform.FindChild("Summary").gameObject;
                summary0.GetComponent<UILabel>().text = "查理某机构某某机构，欢迎来某机构某某机构查理查理";
                break;
            case 1:
                GameObject p1 = go.transform.FindChild("photo").gameObject;
                UITexture photo1 = p1.GetComponent<UITexture>();
                Texture2D pic1 = Resources.Load("Textures/tempData/机会搜索/数据-02") as Texture2D;
                photo1.mainTexture = pic1;
                GameObject name1 = go.transform.FindChild("Name").gameObject;
                name1.GetComponent<UILabel>().text = "远航学堂活动";
                GameObject summary1 = go.transform.FindChild("Summary").gameObject;
                summary1.GetComponent<UILabel>().text = "查理某机构某某机构，欢迎来某机构某某机构查理查理";
                break;
            case 2:
                GameObject p2 = go.transform.FindChild("photo").gameObject;
                UITexture photo2 = p2.GetComponent<UITexture>();
                Texture2D pic2 = Resources.Load("Textures/tempData/机会搜索/数据-03") as Texture2D;
                photo2.mainTexture = pic2;
                GameObject name2 = go.transform.FindChild("Name").gameObject;
                name2.GetComponent<UILabel>().text = "蓝鲸艺校活动";
                GameObject summary2 = go.transform.FindChild("Summary").gameObject;
                summary2.GetComponent<UILabel>().text = "查理某机构某某机构，欢迎来某机构某某机构查理查理";
                break;
            case 3:
                GameObject p3 = go.transform.FindChild("photo").gameObject;
                UITexture photo3 = p3.GetComponent<UITexture>();
                Texture2D pic3 = Resources.Load("Textures/tempData/机会搜索/数据-04") as Texture2D;
                photo3.mainTexture = pic3;
                GameObject name3 = go.transform.FindChild("Name").gameObject;
                name3.GetComponent<UILabel>().text = "云帆工坊活动";
                GameObject summary3 = go.transform.FindChild("Summary").gameObject;
                summary3.GetComponent<UILabel>().text = "查理某机构某某机构，欢迎来某机构某某机构查理查理";
                break;
            case 4:
                GameObject p4 = go.transform.FindChild("photo").gameObject;
                UITexture photo4 = p4.GetComponent<UITexture>();
                Texture2D pic4 = Resources.Load("Textures/tempData/机构搜索/数据03") as Texture2D;
                photo4.mainTexture = pic4;
                GameObject name4 = go.transform.FindChild("Name").gameObject;
                name4.GetComponent<UILabel>().text = "松林书院活动";
                GameObject summary4 = go.transform.FindChild("Summary").gameObject;
                summary4.GetComponent<UILabel>().text = "查理某机构某某机构，欢迎来某机构某某机构查理查理";
                break;


        }
    }



}
