/*
 * Runs a recycled NGUI scrolling list: a fixed pool of row containers is instantiated for each
 * first page, each holding lineItemCount item slots, and the rows are reused as the panel scrolls.
 * Data items in requestDatas map to flat slot indices (row * lineItemCount + column) through a
 * dictionary that is updated whenever a slot is filled, and downloaded textures are cached by data
 * index. Callers run Init, which also hooks PanelMove to clip movement, then SetPrefab, then
 * AddData with isFirstPage true before any later page. PanelMove asks the owning YXPage for more
 * data or reports everything loaded, and lets WrapC move rows, which calls back into
 * UpdateResultItem. Subclasses fill items and react through the virtual hooks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class UIList : MonoBehaviour
{
    public GameObject searchResultEmptyUi; //当列表无数据时，显示的画
    public string scrollViewName;   //这个脚本用的UIScorllview的名字
    /// <summary>
    /// Row pool size from SetPrefab (default 20); it also bounds the slot indices
    /// SetValid_Dic_DataIndex_GameObjectIndex accepts, as defaultGameObjectCount * lineItemCount.
    /// </summary>
    private int defaultGameObjectCount; //第一屏实例出多少预设
    /// <summary>
    /// PanelMove compares this with requestDatas.Count: when it is larger, more pages may be
    /// requested, and when they are equal the end of the list can be reported.
    /// </summary>
    private int dataTotalCount; //假设这个列表显示的预设是1000个对象，当前数据数量100条，显示的预设对象为50个，这个变量是1000
    private WrapC listWrapScript;   //WrapC脚本，控制预设的上下移动
    private UIScrollView scrollView;//UIScorllview脚本
    private UIScrollBar sBar;//右侧的滚动条
    /// <summary>
    /// Set in PanelMove to the number of whole rows scrolled past the start position;
    /// AllPrefabItemsExtralUI starts from this row.
    /// </summary>
    private int showStartIndex; //从第几列开始显示
    /// <summary>
    /// PanelMove checks for more data only after the panel has moved more than a tenth of a row
    /// pitch beyond this value.
    /// </summary>
    private float lastPanelY;   //上次更新wrapC的位置
    private Vector2 panelOffset;    //更换数据刷新列表，是的panel的offset属性值保持一致
    private bool haveImg;   //是否有照片

    /// <summary>
    /// Key is a data index, value is a flat slot index; each slot appears at most once, and only
    /// slots that currently show data are present.
    /// </summary>
    private Dictionary<int, int> currmentValid_Dic_DataIndex_GameObjectIndex = new Dictionary<int, int>();//数据取实例的关系
    protected List<UIListItemDataStruct> requestDatas = new List<UIListItemDataStruct>();    //所有的数据
    protected int lineItemCount = 1;    //一行里放几个预设
    /// <summary>
    /// Index in this list is the wrapIndex WrapC passes to UpdateResultItem; each row is positioned
    /// at -i * (height + distance).
    /// </summary>
    private List<GameObject> allItems = new List<GameObject>(); //预设的父对象
    private GameObject preFabContainer; //一个预设
    /// <summary>
    /// A null value means a download for that index has started but not finished.
    /// </summary>
    protected Dictionary<int, Texture> pics = new Dictionary<int, Texture>();   //关于图片的字典
    protected int oneItemHeight;    //一个预设的高度
    protected int oneItemVDistance; //每个两个预设之间的间隔
    protected int searchRows;   //每次请求数据的条数
    protected UIPanel panel;    //UIScrollView中的UIpanel对象
    protected float panelStartY;    //UIScrollView中的UIpanel对象的初始的Y的值
    protected YXPage pageScript;    //YXPage脚本
    /// <summary>
    /// -1 means no action; once set to 0 or more, PanelMove reapplies it after every scroll so
    /// recycled rows get it too.
    /// </summary>
    private int extraUIAction = -1; //希望给所有的行里的预设做一个对象的时候，记录这个对象是什么
    protected List<GameObject> firstLineSpecialChildren;    //预设列表中放置一些特殊的对象
    private bool listActionFinished;    //是否将必要的数据开辟完了
    /// <summary>
    /// These fill the first slots of row 0 ahead of the data, so their count shifts every data
    /// index and is added to every row count.
    /// </summary>
    private List<GameObject> firstLineNeedSpecialObjects;   //预设列表中放置一些特殊的对象
    /// <summary>
    /// 求预设的行数（包括第一行中的特殊对象）
    /// </summary>
    /// <param name="n">需要求行数的总数</param>
    /// <returns>行数</returns>
    protected int GetMaxRowLines(int n)
    {
        // Special objects take slots in the first row, so they are counted before rows are worked
        // out.
        if (firstLineNeedSpecialObjects != null) n += firstLineNeedSpecialObjects.Count;
        int rows = n / lineItemCount;
        // Ceiling division: with lineItemCount 3, 7 items plus 2 specials give 9, i.e. 3 rows,
        // while 8 items plus 2 give 10, i.e. 4 rows.
        if (n % lineItemCount != 0) rows += 1;
        return rows;
    }

    /// <summary>
    /// 空界面使用
    /// </summary>
    protected virtual void SetEmptyResultUI()
    {

    }

    /// <summary>
    /// 设置控制界面显示的滑动条是否结束滑动
    /// </summary>
    /// <param name="finish">true是，false否</param>
    public void SetListActionFinished(bool finish)
    {
        listActionFinished = finish;
    }

    /// <summary>
    /// 获取控制界面显示的滑动条是否结束滑动
    /// </summary>
    /// <returns>true\false</returns>
    public bool GetListActionFinished()
    {
        return listActionFinished;
    }

    /// <summary>
    /// 获取屏幕可显示的行数
    /// </summary>
    /// <returns></returns>
    protected virtual int GetScreenCanShowRowCount()
    {
        YXPageInfo pageInfo = GetComponent<YXPageInfo>();
        // Visible list height is the screen minus the page's top and bottom bars.
        float screenY = FrameConst.screenHeight - pageInfo.topbarHeight - pageInfo.bottombarHeight;

        // The cast applies to screenY only, so this is integer division by the row pitch.
        int showRow = (int)screenY / (oneItemHeight + oneItemVDistance);
        // A leftover strip taller than 15 counts as one more row: screenY 1000 with pitch 110
        // gives 9 rows (remainder 10), with pitch 120 gives 8 plus remainder 40, so 9.
        if (Mathf.Abs(screenY - showRow * (oneItemHeight + oneItemVDistance)) > 15) showRow += 1;
        return showRow;
    }

    /// <summary>
    /// 滑动时是否请求刷新列表的条件
    /// </summary>
    /// <param name="screenShowStartIndex"></param>
    /// <returns></returns>
    protected virtual bool PreRefreshCondition(int screenShowStartIndex)
    {
        // The base version never requests a page while scrolling; subclasses supply the real test.
        return false;
    }

    /// <summary>
    /// 优先执行下面的PreRefreshCondition方法的条件
    /// </summary>
    /// <returns></returns>
    protected virtual bool PreRefreshPriorityCondition()
    {
        // Returning true makes PanelMove use only PreRefreshCondition and skip its built-in
        // end-of-list checks.
        return false;
    }

    /// <summary>
    /// 预设有自己的脚本(在设定的预设中)
    /// 可以用这个方法完成预设上新的赋值
    /// </summary>
    /// <param name="itemFrefab"></param>
    /// <param name="data"></param>
    protected virtual void InitItemData(GameObject itemFrefab, object data)
    {
    }

    /// <summary>
    /// 在图片显示后调用的方法
    /// </summary>
    /// <param name="itemObject"></param>
    /// <param name="itemData"></param>
    protected virtual void AfterShowMainTexture(GameObject itemObject, object itemData)
    {
    }

    /// <summary>
    /// 预设做显示控制，比如预设本身可能是隐藏的；预设可以有动画效果等
    /// </summary>
    /// <param name="itemObject"></param>
    protected virtual void BeginUpdateItem(GameObject itemObject)
    {
    }

    /// <summary>
    /// 希望所有条目预设的UI都有同样的操作（比如隐藏）等，记录被要求那个操作的单个预设对象
    /// </summary>
    /// <param name="preFabItem"></param>
    /// <param name="structData"></param>
    /// <param name="uiAction"></param>
    protected virtual void PrefabItemExtralUIAction(UnityEngine.GameObject preFabItem, UIListItemDataStruct structData, int uiAction)
    {

    }

    /// <summary>
    /// 在预设第一行有不是列表对象时，预设第一行设置一些初始属性
    /// </summary>
    protected virtual void FirstLineSpecitalItemsSetParam()
    {

    }


    /// <summary>
    /// 预设中使用的照片不一定是ugui中的，一般用来获取Texture对象
    /// </summary>
    /// <param name="itemPrefab"></param>
    /// <returns></returns>
    protected virtual UITexture ItemPrefabGetTexture(GameObject itemPrefab)
    {
        // The default takes the first UITexture found on the item or any of its children.
        return itemPrefab.GetComponentInChildren<UITexture>();
    }


    /// <summary>
    /// 初始化UIscrollView中的滑动触发器
    /// </summary>
    private void InitScrollViewParam()
    {
        // Resolving runs only once, so repeated Init calls keep the first scroll view, handler and
        // captured start position.
        if (this.scrollView != null)
        {
            return;
        }
        if (this.scrollViewName == null || this.scrollViewName == string.Empty)
        {
            // With no name given, the nearest UIScrollView among this object's ancestors is used.
            this.scrollView = GetComponentInParent<UIScrollView>();
        }
        else
        {
            // Otherwise the scroll view is looked up by object name anywhere in the scene.
            this.scrollView = GameObject.Find(this.scrollViewName).GetComponent<UIScrollView>();
        }
        this.scrollView.dragEffect = UIScrollView.DragEffect.Momentum;
        // The scroll bar comes from the ScrollBar of the YXPageRoot above this object, not from
        // the scroll view.
        this.sBar = GetComponentInParent<YXPageRoot>().ScrollBar.GetComponent<UIScrollBar>();
        this.panel = this.scrollView.GetComponent<UIPanel>();
        // Assigning the delegate replaces any handler already on the panel, so every clip move now
        // reaches PanelMove.
        this.panel.onClipMove = new UIPanel.OnClippingMoved(this.PanelMove);
        this.lastPanelY = this.panel.transform.localPosition.y;
        // The start Y and clip offset are kept so AddFirstPageData can return the list to the top
        // when data is replaced.
        this.panelStartY = this.lastPanelY;
        this.panelOffset = this.panel.clipOffset;
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="script">调用这个列表的脚本</param>
    /// <param name="height">一个预设的高度</param>
    /// <param name="vDistance">预设之间的距离</param>
    public void Init(YXPage script, int height, int vDistance = 0)
    {
        // The scroll view must be resolved first, because later steps read panelStartY and the
        // panel.
        InitScrollViewParam();
        listActionFinished = false;
        pageScript = script;
        oneItemHeight = height;
        oneItemVDistance = vDistance;
    }

    /// <summary>
    /// 设置预设
    /// </summary>
    /// <param name="prefabContainer">预设</param>
    /// <param name="prefabCount">预设中有几个小预设</param>
    /// <param name="searchRows">请求数据时，每次请求的数据条数</param>
    /// <param name="haveImg">是否有照片</param>
    /// <param name="createPrefabDefaultCount">第一次实例化出多少个预设</param>
    public void SetPrefab(GameObject prefabContainer, int prefabCount, int searchRows, bool haveImg = true, int createPrefabDefaultCount = 20)
    {
        preFabContainer = prefabContainer;
        // GetMaxRowLines and GetItemPrefab divide by this value, so it must be at least 1; the
        // container's first lineItemCount children are taken as the item slots.
        lineItemCount = prefabCount;
        this.searchRows = searchRows;
        this.haveImg = haveImg;
        defaultGameObjectCount = createPrefabDefaultCount;
    }

    /// <summary>
    /// 添加数据，初始化时，添加一次；从http请求回来的时候，再添加一次
    /// </summary>
    /// <param name="datas">数据结构组</param>
    /// <param name="isFirstPage">是否是第一次添加</param>
    public void AddData(List<UIListItemDataStruct> datas, bool isFirstPage = false)
    {
        if (isFirstPage)
        {
            // A first page resets the total to the batch size; later pages add to it, e.g. 20 then
            // 20 gives 40.
            dataTotalCount = datas.Count;
        }
        else
        {
            dataTotalCount += datas.Count;
        }
        // The three-argument overload assigns the same total again and picks the first-page or
        // next-page path.
        AddData(datas, dataTotalCount, isFirstPage);
    }

    /// <summary>
    /// 添加数据，有需要展示的特殊列表的第一个对象时使用
    /// </summary>
    /// <param name="datas"></param>
    /// <param name="specialItems"></param>
    /// <param name="isFirstPage"></param>
    public void AddData(List<UIListItemDataStruct> datas, List<GameObject> specialItems, bool isFirstPage = false)
    {
        // Special items are used only on a first page and only if they leave room for data in the
        // first row; otherwise they are ignored.
        if (isFirstPage && specialItems != null && specialItems.Count < lineItemCount)
        {
            // The total counts data items only; the special objects are not included.
            dataTotalCount = datas.Count;
            AddFirstPageData(datas, specialItems);
        }
        else
        {
            AddData(datas, isFirstPage);
        }
        listActionFinished = true;
    }

    /// <summary>
    /// 添加数据方法
    /// </summary>
    /// <param name="datas">所有的，第一页或下一页的数据</param>
    /// <param name="totalCount">在这个列表中有多少数据项</param>
    /// <param name="isFirstPage">是否是第一页的数据</param>
    public void AddData(List<UIListItemDataStruct> datas, int totalCount, bool isFirstPage = false)
    {
        // totalCount may exceed datas.Count, which tells PanelMove that more pages remain to be
        // requested.
        dataTotalCount = totalCount;
        if (isFirstPage)
        {
            AddFirstPageData(datas);
        }
        else  //下一页数据
        {
            AddNotfirstpageData(datas);
        }
        listActionFinished = true;
    }

    /// <summary>
    /// 当下载完图片之后，是否在设置一遍对应其数据的预设对象的数据
    /// </summary>
    /// <param name="index"></param>
    /// <param name="text"></param>
    private void DownLoadPicSuc(int index, Texture text)
    {
        // Replaces the null placeholder that SetItemPrefabTexture stored when the download began.
        pics[index] = text;
        // If the item has scrolled out of every slot, the texture only waits in the cache until a
        // slot shows that index again.
        if (currmentValid_Dic_DataIndex_GameObjectIndex.ContainsKey(index))
        {
            SetItemPrefabTexture(currmentValid_Dic_DataIndex_GameObjectIndex[index], index);
        }
    }

    /// <summary>
    /// 添加下一页的数据集合
    /// </summary>
    /// <param name="datas">下一页的数据集合</param>
    private void AddNotfirstpageData(List<UIListItemDataStruct> datas)
    {
        // Row counts before and after the append mark which already placed rows may now have new
        // data.
        int oldMaxRow = GetMaxRowLines(this.requestDatas.Count);
        this.requestDatas.AddRange(datas);
        int maxRow = GetMaxRowLines(this.requestDatas.Count);
        if (this.listWrapScript != null)
        {
            this.listWrapScript.maxIndex = 0;
            // WrapC rows run downward, so indices are 0 and below: 45 items at 2 per row make 23
            // rows, giving minIndex -22.
            this.listWrapScript.minIndex = -maxRow + 1;
            // WrapC fills only the rows it moves, so rows already placed from the old last row down
            // (such as one DeleteData emptied) take the new data here.
            for (int i = 0; i < allItems.Count; i++)
            {
                // Rows sit at y = -row * pitch, so with pitch 110 a row at y -660 gives realIndex
                // -6.
                int realIndex = (int)Math.Round(allItems[i].transform.localPosition.y / (oneItemHeight + oneItemVDistance));
                // With an old row count of 10, rows whose realIndex is -9 or lower are refilled.
                if (-realIndex >= oldMaxRow - 1) UpdateResultItem(allItems[i], i, realIndex);
            }
        }
        //列表设置列表框的最后位置
        SetPageBottomPosition();
    }

    /// <summary>
    /// 删除指定列表项
    /// </summary>
    /// <param name="dataIndex">需要删除的列表项</param>
    public void DeleteData(int dataIndex)
    {
        // Only an item that currently occupies a slot can be deleted; any other index leaves the
        // list unchanged.
        if (dataIndex < 0 || dataIndex >= requestDatas.Count) return;
        if (!currmentValid_Dic_DataIndex_GameObjectIndex.ContainsKey(dataIndex)) return;

        GameObject preEmptyGameObject = null;

        int preEmptyGameObjectIndex = -1;
        // The slot holding the current last item is recorded, because after the shift it has no
        // data left to show.
        if (currmentValid_Dic_DataIndex_GameObjectIndex.ContainsKey(requestDatas.Count - 1))
        {
            preEmptyGameObjectIndex = currmentValid_Dic_DataIndex_GameObjectIndex[requestDatas.Count - 1];
            preEmptyGameObject = GetItemPrefab(currmentValid_Dic_DataIndex_GameObjectIndex[requestDatas.Count - 1]);
        }

        dataTotalCount--;
        // Removing the item shifts every later index down by one, and RemovePicData then shifts
        // the texture cache the same way.
        requestDatas.RemoveAt(dataIndex);
        RemovePicData(dataIndex);

        List<int> preRefreshObjectIndexList = new List<int>();
        //删除之后，需要刷新列表，仅对显示的列表作刷新处理
        int newDataIndex = dataIndex;
        // Collects the run of consecutive visible slots from the deleted index on, stopping at the
        // first index that has no slot.
        for (; newDataIndex < requestDatas.Count; newDataIndex++)
        {
            if (!currmentValid_Dic_DataIndex_GameObjectIndex.ContainsKey(newDataIndex)) break;
            int newGameObjectIndex = currmentValid_Dic_DataIndex_GameObjectIndex[newDataIndex];
            preRefreshObjectIndexList.Add(newGameObjectIndex);
        }

        newDataIndex = dataIndex;
        // Each slot in the run is refilled from its own index again, which now holds the item that
        // was one place further on.
        for (int i = 0; i < preRefreshObjectIndexList.Count; i++)
        {
            this.SetItemPrefabData(preRefreshObjectIndexList[i], newDataIndex);
            SetItemPrefabTexture(preRefreshObjectIndexList[i], newDataIndex);
            newDataIndex += 1;
        }

        if (preEmptyGameObjectIndex != -1)
        {
            // The old last data index, now past the end, no longer maps to the freed slot.
            currmentValid_Dic_DataIndex_GameObjectIndex.Remove(requestDatas.Count);
            if (preEmptyGameObject != null)
            {
                // If the remaining count including specials fills whole rows, the old last item
                // was alone in its row, so the row container is hidden too: at 3 per row, 7 items
                // become 6 and the third row goes.
                if (GetCurmentTotalCount() % lineItemCount == 0)
                {
                    preEmptyGameObject.transform.parent.gameObject.SetActive(false);
                }
                preEmptyGameObject.SetActive(false);
            }
        }

        // Shrinks the WrapC range so recycled rows stop at the new last row.
        if (this.listWrapScript != null) this.listWrapScript.minIndex = -1 * GetMaxRowLines(requestDatas.Count) + 1;
    }

    /// <summary>
    /// 判断某个预设对象是否与某个dataIndex 对应
    /// </summary>
    /// <param name="itemPrefab"></param>
    /// <returns></returns>
    public int GetDataIndexFromGameObject(GameObject itemPrefab)
    {
        int wrapIndex = 0;
        // Only keys within the current data range are checked. Keys past the end are skipped,
        // whatever the dictionary's order.
        int minRealIndex = requestDatas.Count - 1;

        foreach (int dataIndex in currmentValid_Dic_DataIndex_GameObjectIndex.Keys)
        {
            if (dataIndex >= wrapIndex && dataIndex <= minRealIndex)
            {
                // Compares the object in each mapped slot; GetItemPrefab also sets that slot's row
                // container active.
                if (GetItemPrefab(currmentValid_Dic_DataIndex_GameObjectIndex[dataIndex]).Equals(itemPrefab))
                {
                    return dataIndex;
                }
            }
            else if (dataIndex > minRealIndex) continue;
        }
        // -1 means the object shows no current data item.
        return -1;
    }

    /// <summary>
    /// 删除多个数据
    /// </summary>
    /// <param name="dataIndexList">多个索引</param>
    public void DeleteData(List<int> dataIndexList)
    {
        if (dataIndexList == null) return;
        // Each deletion shifts later indices down by one, so the highest index is deleted first
        // and the indices still to delete keep pointing at their items.
        List<int> sortedIndexList = new List<int>(dataIndexList);
        // Sorting a copy leaves the caller's list untouched; a duplicated index is deleted twice,
        // so the item that moved into that place is removed as well.
        sortedIndexList.Sort();
        for (int i = sortedIndexList.Count - 1; i >= 0; i--)
        {
            DeleteData(sortedIndexList[i]);
        }
    }

    /// <summary>
    /// 在预设中，希望将所有预设都加一个UI
    /// </summary>
    /// <param name="uiAction"></param>
    public void AllPrefabItemsExtralUI(int uiAction)
    {
        extraUIAction = uiAction;
        // The loop bound is inclusive, so one row more than the screen shows is visited.
        int count = showStartIndex + GetScreenCanShowRowCount();
        for (int i = showStartIndex; i <= count; i++)
        {
            for (int j = 0; j < lineItemCount; j++)
            {
                int dataIndex = i * lineItemCount + j;
                // Slots taken by special objects have no data and are skipped.
                if (firstLineNeedSpecialObjects != null && dataIndex < firstLineNeedSpecialObjects.Count)
                {
                    continue;
                }

                if (firstLineNeedSpecialObjects != null && currmentValid_Dic_DataIndex_GameObjectIndex.ContainsKey(0))
                {
                    // Flat slot positions are turned into data indices by removing the special
                    // count: at 2 per row with one special, row 0 column 1 becomes data 0.
                    dataIndex -= firstLineNeedSpecialObjects.Count;
                }
                if (dataIndex >= requestDatas.Count)
                {
                    // The first index past the loaded data ends the whole pass, since every later
                    // index is larger.
                    return;
                }

                if (!currmentValid_Dic_DataIndex_GameObjectIndex.ContainsKey(dataIndex)) continue;
                int gameObjectIndex = currmentValid_Dic_DataIndex_GameObjectIndex[dataIndex];

                GameObject preFabItem = GetItemPrefab(gameObjectIndex);
                if (preFabItem == null) continue;
                PrefabItemExtralUIAction(preFabItem, requestDatas[dataIndex], uiAction);
            }
        }
    }

    private int GetCurmentTotalCount()
    {
        // Counts occupied slots: loaded data plus any special objects in the first row.
        if (firstLineNeedSpecialObjects == null) return requestDatas.Count;
        else return requestDatas.Count + firstLineNeedSpecialObjects.Count;
    }



    /// <summary>
    /// 添加n个空预设(实例化出来的预设)
    /// </summary>
    /// <param name="n">实例化预设(预设一般是一个条目)个数</param>
    private void AddEmptyPrefabs(int n)
    {
        try
        {
            if (preFabContainer == null) return;
            allItems.Clear();
            // Old rows are destroyed before new ones are built, so allItems and the children of
            // this object stay in step.
            ObletroTool.ClearChildren(gameObject);
            ItemDragScrollView idsv = preFabContainer.GetComponent<ItemDragScrollView>();
            // The drag settings are written onto the prefab container before cloning, so each
            // instance starts with this scroll view and start position.
            if (idsv != null)  //is a preFab
            {
                idsv.scrollView = scrollView;
                idsv.initPos = new Vector3(0, panelStartY, 0);
            }
            else  //is some preFabs
            {
                for (int i = 0; i < preFabContainer.transform.childCount; i++)
                {
                    // In the multi-item case, each child of the container is expected to carry an
                    // ItemDragScrollView.
                    idsv = preFabContainer.transform.GetChild(i).gameObject.GetComponent<ItemDragScrollView>();
                    idsv.scrollView = scrollView;
                    idsv.initPos = new Vector3(0, panelStartY, 0);
                }
            }


            for (int i = 0; i < n; i++)
            {
                GameObject item = NGUITools.AddChild(base.gameObject, preFabContainer);
                // Rows stack downward from 0: height 100 with spacing 10 puts row 3 at -330.
                float Y = oneItemHeight * -i - i * oneItemVDistance;
                item.transform.localPosition = new Vector3(0, Y, 0);
                allItems.Add(item);
            }
            // Recorded only after all rows exist; GetItemPrefab treats any row from this number on
            // as missing.
            realRowLine = n;
        }
        catch (MissingReferenceException e)
        {
            Debug.LogWarning(e.Message);
        }
    }
    /// <summary>
    /// Number of rows actually instantiated; AddFirstPageData resets it to 0 before building the
    /// pool.
    /// </summary>
    private int realRowLine;
    /// <summary>
    /// 滚动条滚动
    /// </summary>
    /// <param name="panel"></param>
    private void PanelMove(UIPanel panel)
    {
        // With no data there is nothing to recycle or request.
        if (this.requestDatas.Count == 0)
        {
            return;
        }
        float curPanelY = panel.transform.localPosition.y;
        // Only movement at or past the start position counts; pulling the list down past its top
        // is ignored apart from recording the Y.
        if (curPanelY >= this.panelStartY)
        {
            // Whole rows scrolled past: with pitch 110, 350 units of movement give row 3.
            int showIndex = (int)(curPanelY - this.panelStartY) / (oneItemHeight + oneItemVDistance);
            // Requests are considered only when moving down the content by more than a tenth of a
            // pitch (11 units for 110) since the last call.
            if (curPanelY > this.lastPanelY + (oneItemHeight + oneItemVDistance) / 10f)
            {
                if (PreRefreshPriorityCondition())
                {
                    if (PreRefreshCondition(showIndex)) pageScript.UIListRefresh(LoadingStateEnum.None);
                }
                else
                {
                    // If the rows fill at least a screen, the visible bottom reaches the last row
                    // and all known data is loaded, the page is told everything is shown: 30 rows,
                    // 9 on screen, showIndex 21 gives 21 + 9 >= 30.
                    if (GetMaxRowLines(this.dataTotalCount) >= GetScreenCanShowRowCount()
                        && showIndex + GetScreenCanShowRowCount() >= GetMaxRowLines(this.dataTotalCount)
                        && dataTotalCount == requestDatas.Count)
                    {
                        pageScript.UIListRefresh(LoadingStateEnum.LoadAll);
                    }
                    else if (this.dataTotalCount > this.requestDatas.Count && this.dataTotalCount > searchRows)
                    {
                        if (PreRefreshCondition(showIndex)) pageScript.UIListRefresh(LoadingStateEnum.None);
                    }
                }
            }
            this.showStartIndex = showIndex;
            if (this.listWrapScript != null)
            {
                // WrapC moves rows that left the view and calls UpdateResultItem to refill them.
                this.listWrapScript.WrapContent();
            }
            if (extraUIAction >= 0)
            {
                AllPrefabItemsExtralUI(extraUIAction);
            }
        }
        // Recorded on every call, so the threshold above measures movement since the previous clip
        // move.
        this.lastPanelY = curPanelY;
    }

    /// <summary>
    /// 第一页数据添加
    /// </summary>
    /// <param name="datas">第一页数据集合</param>
    /// <param name="specialItems">特殊对象，一般用于列表第一个对象有特殊需求时用此入参</param>
    private void AddFirstPageData(List<UIListItemDataStruct> datas, List<GameObject> specialItems = null)
    {
        int datasCount = datas.Count;
        // Must be set before GetMaxRowLines below, which adds the special count to the rows.
        firstLineNeedSpecialObjects = specialItems;
        int specialCount = 0;
        if (specialItems != null) specialCount = specialItems.Count;

        this.requestDatas.Clear();
        this.pics.Clear();
        // The slot mapping and texture cache belong to the old data, so they are dropped along
        // with it.
        currmentValid_Dic_DataIndex_GameObjectIndex.Clear();
        try
        {
            ObletroTool.ClearChildren(this.gameObject);
        }
        catch (MissingReferenceException e)
        {
            Debug.LogWarning(e.Message);
        }
        this.realRowLine = 0;
        if (datasCount > 0 || specialCount > 0)
        {
            int realCreateCount = this.defaultGameObjectCount;
            int maxRow = GetMaxRowLines(datasCount);
            // Never builds more rows than the data needs: 5 rows of data with a pool of 20 builds
            // 5.
            if (realCreateCount > maxRow) realCreateCount = maxRow;
            AddEmptyPrefabs(realCreateCount);  //产生空预设

            //添加wrapC脚本
            this.listWrapScript = null;
            // WrapC is used only when the pool is full size; a shorter list has a row for every
            // line and never recycles.
            if (realCreateCount == defaultGameObjectCount)
            {
                this.listWrapScript = base.gameObject.GetComponent<WrapC>();
                // WrapC reports each moved row through UpdateResultItem.
                this.listWrapScript.onInitializeItem = new WrapC.OnInitializeItem(this.UpdateResultItem);
                this.listWrapScript.Init();
            }

            this.showStartIndex = 0;
            this.requestDatas.AddRange(datas);

            //数据赋值
            for (int i = 0; i < allItems.Count; i++)
            {
                for (int j = 0; j < this.lineItemCount; j++)
                {
                    // Slots are numbered across rows: with 3 per row, one special and 4 items,
                    // slot 0 is special, slots 1 to 4 show data 0 to 3 and slot 5 is hidden.
                    int index = i * lineItemCount + j;
                    if ((index) < specialCount)
                    {
                        ItemPrefabSetSpecialUI(allItems[i], j);
                    }
                    else if (index < specialCount + datas.Count)
                    {
                        SetItemPrefabData(index, index - specialCount);
                        SetItemPrefabTexture(index, index - specialCount);
                    }
                    else
                    {
                        GameObject prefabGO = GetItemPrefab(index);
                        prefabGO.SetActive(false);
                    }
                }
            }
            if (this.listWrapScript != null)
            {
                //添加initIndex的初值，防止动态产生的格子会包含数据
                this.listWrapScript.maxIndex = 0;
                // Limits WrapC to rows 0 down to -(rows - 1), so recycled rows never go past the
                // data.
                this.listWrapScript.minIndex = -1 * GetMaxRowLines(requestDatas.Count) + 1;
            }


            if (this.sBar != null)
            {
                // The panel and scroll bar go back to the top before the bar is attached to the
                // scroll view.
                this.panel.transform.localPosition = new Vector3(0, this.panelStartY, 0);
                this.sBar.value = 0f;
                this.scrollView.verticalScrollBar = this.sBar;
            }
            //列表设置列表框的最后位置
            SetPageBottomPosition();
        }
        else
        {
            //列表设置列表框的最后位置
            SetPageBottomPosition();

            SetEmptyResultUI();
            if (this.listWrapScript != null)
            {
                // A WrapC left from an earlier call is limited to row 0.
                this.listWrapScript.minIndex = 0;
            }
            // An empty list shows no vertical scroll bar.
            this.scrollView.verticalScrollBar = null;
        }
        //重置UIScrollView的位置属性
        try
        {
            // Position, drag amount and clip offset go back to the values captured in
            // InitScrollViewParam, so new data starts at the top.
            this.scrollView.transform.localPosition = new Vector3(0, this.panelStartY, 0);
            this.scrollView.SetDragAmount(0, 0, false);
            this.panel.clipOffset = this.panelOffset;  //更换数据源，列表需要更新
            this.scrollView.UpdatePosition();
            // Runs after the reset so subclasses place the first-row specials against the final
            // layout.
            FirstLineSpecitalItemsSetParam();
            listActionFinished = true;
        }
        catch (MissingReferenceException e)
        {
            Debug.LogWarning(e.Source + ":" + e.Message);
        }
    }

    /// <summary>
    /// 添加新的数据后，重新设置列表最后的位置
    /// </summary>
    private void SetPageBottomPosition()
    {
        try
        {
            // Row count includes any first-row special objects.
            int maxRow = GetMaxRowLines(requestDatas.Count);
            YXPageInfo pageInfo = pageScript.GetComponent<YXPageInfo>();

            // The floor is 95% of the screen height, minus whichever bars are visible.
            float currmentPagePosition = FrameConst.screenHeight * 0.95F;
            if (!pageInfo.hideTopbar) currmentPagePosition -= pageInfo.topbarHeight;
            if (!pageInfo.hideBottombar) currmentPagePosition -= pageInfo.bottombarHeight;
            // Depth of the middle of the last row: 10 rows, height 100, spacing 10 give 9.5 * 100
            // + 9 * 10 = 1040.
            float motherPaneLowPosition = (maxRow - 0.5F) * oneItemHeight + (maxRow - 1) * oneItemVDistance;
            if (motherPaneLowPosition < currmentPagePosition) motherPaneLowPosition = currmentPagePosition;
            // Passed negated, since rows run downward from 0.
            pageScript.UIListCurrmentLowPosition(new Vector3(0, -motherPaneLowPosition, 0));
        }
        catch (MissingReferenceException e)
        {
            Debug.LogWarning(e.Source + ":" + e.Message);
        }
    }

    /// <summary>
    /// The images are shifted down by one after dataIndex so the cache keys line up with the
    /// shifted requestDatas again. An index whose next item has no image loses its entry, and so
    /// does the old last index.
    /// </summary>
    private void RemovePicData(int dataIndex)
    {
        // Example: cached 2, 3 and 4, count now 4, delete 2: slot 2 takes 3, slot 3 takes 4, and 4
        // is removed because 5 is missing.
        for (int i = dataIndex; i <= requestDatas.Count; i++)
        {
            if (!pics.ContainsKey(i + 1))
            {
                pics.Remove(i);
                continue;
            }
            pics[i] = pics[i + 1];
        }
    }


    /// <summary>
    /// 数据的索引和GameObejct的索引的对应关系
    /// </summary>
    /// <param name="dataIndex"></param>
    /// <param name="gameObjectIndex"></param>
    private void SetValid_Dic_DataIndex_GameObjectIndex(int dataIndex, int gameObjectIndex)
    {
        // Out-of-range indices are ignored, so slots past the pool and data past the loaded list
        // never enter the map.
        if (dataIndex < 0 || gameObjectIndex < 0 || dataIndex >= requestDatas.Count || gameObjectIndex >= defaultGameObjectCount * lineItemCount) return;

        if (currmentValid_Dic_DataIndex_GameObjectIndex.ContainsValue(gameObjectIndex))
        {
            // Any data index already shown in this slot is unmapped first, so a slot never answers
            // for two items; the break is needed because the dictionary cannot change while being
            // enumerated.
            foreach (int element in currmentValid_Dic_DataIndex_GameObjectIndex.Keys)
            {
                if (currmentValid_Dic_DataIndex_GameObjectIndex[element].Equals(gameObjectIndex))
                {
                    currmentValid_Dic_DataIndex_GameObjectIndex.Remove(element);
                    break;
                }
            }
        }

        if (currmentValid_Dic_DataIndex_GameObjectIndex.ContainsKey(dataIndex))
        {
            currmentValid_Dic_DataIndex_GameObjectIndex[dataIndex] = gameObjectIndex;
        }
        else
        {
            currmentValid_Dic_DataIndex_GameObjectIndex.Add(dataIndex, gameObjectIndex);
        }
    }


    /// <summary>
    /// 通过index获取预设对象
    /// </summary>
    /// <param name="gameObjectIndex">列表项索引</param>
    /// <returns></returns>
    private GameObject GetItemPrefab(int gameObjectIndex)
    {
        if (gameObjectIndex < 0) return null;
        // Flat slot index to row and column: with 3 per row, slot 7 is row 2, child 1.
        int itemParentIndex = gameObjectIndex / lineItemCount;
        int prefabIndex = gameObjectIndex % lineItemCount;

        // Rows that were never instantiated yield null rather than an out-of-range error.
        if (itemParentIndex >= realRowLine) return null;

        // Fetching a slot also reactivates its row container, which DeleteData may have hidden.
        allItems[itemParentIndex].SetActive(true);
        return allItems[itemParentIndex].transform.GetChild(prefabIndex).gameObject;
    }


    /// <summary>
    /// 给预设赋值
    /// </summary>
    /// <param name="gameObjectIndex">预设的索引值</param>
    /// <param name="dataIndex">列表项的索引</param>
    private int SetItemPrefabData(int gameObjectIndex, int dataIndex)
    {
        // 0 means no data at that index, -1 no slot, 1 filled.
        if (dataIndex >= requestDatas.Count) return 0;
        GameObject itemPrefab = GetItemPrefab(gameObjectIndex);
        if (itemPrefab == null)
        {
            return -1;
        }
        // The slot is shown and BeginUpdateItem runs before InitItemData fills it; the mapping is
        // recorded last.
        itemPrefab.SetActive(true);
        BeginUpdateItem(itemPrefab);
        InitItemData(itemPrefab, requestDatas[dataIndex].data);
        SetValid_Dic_DataIndex_GameObjectIndex(dataIndex, gameObjectIndex);
        return 1;
    }


    /// <summary>
    /// 给预设中的UITexture类型的UI控件赋值
    /// </summary>
    /// <param name="gameObjectIndex">预设对象</param>
    /// <param name="dataIndex">列表数据的索引</param>
    private bool SetItemPrefabTexture(int gameObjectIndex, int dataIndex)
    {
        // Returns false when images are turned off, the index is out of range, or the slot or its
        // texture is missing.
        if (!haveImg || dataIndex < 0 || dataIndex >= requestDatas.Count) return false;

        GameObject itemPrefab = GetItemPrefab(gameObjectIndex);
        if (itemPrefab == null) return false;

        UITexture objTexture = ItemPrefabGetTexture(itemPrefab);
        if (objTexture == null) return false;

        // An item without an image URL clears any texture left from a previous item in this
        // recycled slot.
        if (requestDatas[dataIndex].img == null)
        {
            objTexture.mainTexture = null;
            AfterShowMainTexture(itemPrefab, requestDatas[dataIndex]);
            return true;
        }

        if (this.pics.ContainsKey(dataIndex))
        {
            // A null cached value, meaning a pending download, also clears the slot until
            // DownLoadPicSuc fills it.
            objTexture.mainTexture = this.pics[dataIndex];
            AfterShowMainTexture(itemPrefab, requestDatas[dataIndex]);
        }
        else
        {
            // The null placeholder stops a second download for the same index; on completion the
            // callback comes back here and AfterShowMainTexture runs.
            this.pics.Add(dataIndex, null);
            this.StartCoroutine(DownLoadPic.GetImg(requestDatas[dataIndex].img, dataIndex, DownLoadPicSuc));
        }
        return true;
    }

    /// <summary>
    /// 预设第一行Special的对象设置显示的相关参数
    /// </summary>
    /// <param name="rowContainer"></param>
    /// <param name="colIndex"></param>
    private void ItemPrefabSetSpecialUI(GameObject rowContainer, int colIndex)
    {
        if (rowContainer != null && firstLineNeedSpecialObjects != null && colIndex < firstLineNeedSpecialObjects.Count)
        {
            // The regular slot in this column is hidden and its special object is shown in its
            // place.
            GameObject thisObject = rowContainer.transform.GetChild(colIndex).gameObject;
            thisObject.SetActive(false);

            // A special clone is created only when the row does not yet have one at child
            // lineItemCount + colIndex, so reuse never adds duplicates.
            if (rowContainer.transform.childCount < lineItemCount + colIndex + 1 && rowContainer.transform.childCount < lineItemCount + colIndex + 1)
            {
                GameObject obj = NGUITools.AddChild(rowContainer, firstLineNeedSpecialObjects[colIndex]);
                obj.transform.localPosition = thisObject.transform.localPosition;
            }

            rowContainer.transform.GetChild(lineItemCount + colIndex).gameObject.SetActive(true);
            // The list is cleared at column 0, so specials must be set up in column order starting
            // from 0.
            if (colIndex == 0)
            {
                if (firstLineSpecialChildren == null) firstLineSpecialChildren = new List<GameObject>();
                firstLineSpecialChildren.Clear();
            }
            firstLineSpecialChildren.Add(rowContainer.transform.GetChild(lineItemCount + colIndex).gameObject);
        }
    }

    /// <summary>
    /// 移除特殊列项
    /// </summary>
    /// <param name="rowContainer"></param>
    private void RemoveSpecialItem(GameObject rowContainer)
    {
        // Specials live after the first lineItemCount children; hiding them lets a recycled former
        // row 0 show only regular items.
        if (firstLineNeedSpecialObjects == null) return;
        int childCount = rowContainer.transform.childCount;
        for (int i = lineItemCount; i < childCount; i++)
        {
            rowContainer.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 给预设中的参数赋值
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    private void UpdateResultItem(GameObject go, int wrapIndex, int realIndex)
    {
        // WrapC rows are numbered 0, -1, -2 ...; rows outside 0 to -(rows - 1) are left untouched.
        int maxRow = GetMaxRowLines(requestDatas.Count);
        if (realIndex * -1 >= 0 && realIndex * -1 < maxRow)
        {
            // Specials are hidden first; only row 0 sets them up again below.
            RemoveSpecialItem(go);

            for (int i = 0; i < lineItemCount; i++)
            {
                int gameObjectIndex = wrapIndex * lineItemCount + i;
                if (realIndex == 0 && firstLineNeedSpecialObjects != null && i < firstLineNeedSpecialObjects.Count)
                {
                    ItemPrefabSetSpecialUI(allItems[wrapIndex], i);
                    // Removes any data mapping for a special slot, so a finished download cannot
                    // redraw it; the break is needed for the same reason as in
                    // SetValid_Dic_DataIndex_GameObjectIndex.
                    foreach (int key in currmentValid_Dic_DataIndex_GameObjectIndex.Keys)
                    {
                        if (currmentValid_Dic_DataIndex_GameObjectIndex[key].Equals(gameObjectIndex))
                        {
                            currmentValid_Dic_DataIndex_GameObjectIndex.Remove(key);
                            break;
                        }
                    }
                    continue;
                }

                if (realIndex == 0 && firstLineNeedSpecialObjects != null && i == firstLineNeedSpecialObjects.Count)
                {
                    //在这里将预设第一行的特殊对象的位置设置好
                    FirstLineSpecitalItemsSetParam();
                }
                // With 2 per row, one special and realIndex -3, column 1 gives 6 + 1 - 1 = data
                // index 6.
                int dataIndex = (realIndex * -1) * lineItemCount + i;
                if (firstLineNeedSpecialObjects != null)
                {
                    dataIndex -= firstLineNeedSpecialObjects.Count;
                }
                // Slots past the loaded data, such as the tail of the last row, are hidden.
                if (dataIndex >= requestDatas.Count)
                {
                    GameObject prefabGO = GetItemPrefab(gameObjectIndex);
                    if (prefabGO != null)
                    {
                        prefabGO.SetActive(false);
                    }
                }
                else
                {
                    this.SetItemPrefabData(gameObjectIndex, dataIndex);
                    SetItemPrefabTexture(gameObjectIndex, dataIndex);
                }
            }
        }
    }
}
