/*
 * Builds a search page with a top bar, a grid of 18 tag cells and a history area with 18 more
 * cells made from the same prefab. Clicking any tag or history label opens the condition-search
 * page. The clean button destroys the history cells kept in listHistory.
 */
using UnityEngine;
using System.Collections.Generic;

public class OppSearch : YXPage
{
    public GameObject oppListCell;//机会搜索cell
    public GameObject gridContainer;//grid
    public GameObject containerHistory;//机会记录容器
    List<GameObject> listHistory;

    public override void OnOpen(Dictionary<string, object> data = null)
    {
        AddTopBarChild("TopBtnBack");

        var btnSearch = AddTopBarChild("TopBtnSearch");
        // The search button opens the condition-search page through an added PageJumpOnClick
        // rather than a handler here.
        btnSearch.AddComponent<PageJumpOnClick>().path = "Chance/OppConditionSearch";

        var inputSearch = AddTopBarChild("TopInputSearch");
        inputSearch.transform.localPosition = new Vector3(5, -50, 0);

        int y = 0;
        int x = 0;
        // Six cells per row: every sixth index after 0 starts a new row one step down. For
        // example, i 7 lands in column 1 of row -1, at x 99 and y -36.
        for (int i = 0; i < 18; ++i)
        {
            var listCell = (GameObject)Instantiate(oppListCell, Vector3.zero, Quaternion.identity);
            listCell.transform.parent = gridContainer.transform;
            listCell.transform.localScale = Vector3.one;
            if (i % 6 == 0 && i != 0)
            {
                y--;
                x = 0;
            }

            listCell.transform.localPosition = new Vector3(x * 101 - 2, y * 41 + 5, 0);

            GameObject label = listCell.transform.FindChild("Label").gameObject;


            UIEventListener.Get(label).onClick = OnTipClick;


            x++;
        }
        GameObject clean = gameObject.transform.FindChild("HistorySearch/Clean").gameObject;
        UIEventListener.Get(clean).onClick = OnCleanClick;


        listHistory = new List<GameObject>();
        int v = 0;
        int u = 0;
        // Same six-per-row layout, without the +5 vertical offset; these cells are also kept in
        // listHistory so the clean button can find them.
        for (int j = 0; j < 18; ++j)
        {
            var listCellH = (GameObject)Instantiate(oppListCell, Vector3.zero, Quaternion.identity);
            listCellH.transform.parent = containerHistory.transform;
            listCellH.transform.localScale = Vector3.one;
            if (j % 6 == 0 && j != 0)
            {
                v--;
                u = 0;
            }

            listCellH.transform.localPosition = new Vector3(u * 101 - 2, v * 41, 0);

            GameObject labelH = listCellH.transform.FindChild("Label").gameObject;


            UIEventListener.Get(labelH).onClick = OnTipClick;


            u++;
            listHistory.Add(listCellH);
        }
    }
    void AddHistoryContainer(GameObject go)
    {

    }
    public void OnTipClick(GameObject go)
    {
        AddHistoryContainer(go);
        PageJump.ToPage("Chance/OppConditionSearch");
    }
    public void OnCleanClick(GameObject go)
    {
        // Only the history cells are destroyed; the 18 tag cells in the grid stay.
        foreach (GameObject item in listHistory)
        {
            Destroy(item);
        }
    }
    // Use this for initialization
    void Start()
    {
    }
}
