/*
 * Builds a vertical picker list and highlights whichever entry sits at a target point. CrateItem
 * reuses the template Item as the top entry, clones ItemCount-1 more under Grid one ItemHight
 * apart downward, and stores them all in childs in top-to-bottom order. Each frame, Update styles
 * the entry near Target as selected and its two wrap-around neighbours as unselected, and plays a
 * sound when the selected label changes. OnEnable re-arms isFirst so the first selection after
 * enabling is silent.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlideSelect : MonoBehaviour
{
    #region params
    public GameObject Item;
    public GameObject Grid;
    public string[] ItemName;

    public GameObject Target;
    
    public int MinNum;
    public int MaxNum;
    public float ItemHight;
    public int ItemCount;

    public UILabel CenterLabel;
    private UILabel tempLabel;
    private List<Transform> childs;

    public Color32 SelectColor;
    public Color32 UnSelectColor;
    public int SelectSize;
    public int UnSelectSize;

    public UIScrollView scrollVeiw;
    #endregion

	void Start () {
        if (scrollVeiw != null)
        {
            scrollVeiw.beyondInitPos = true;
        }
        // Start runs before the first Update, which needs childs to be filled.
        CrateItem();
	}

    public void CrateItem()
    {
        childs = new List<Transform>();
        childs.Add(Item.transform);
        // The template keeps its own place at the top and shows MaxNum; the clones below carry the
        // other values.
        childs[0].transform.FindChild("Label").GetComponent<UILabel>().text = MaxNum.ToString();
        for (int i = 0; i < ItemCount - 1; i++)
        {
            GameObject go = NGUITools.AddChild(Grid, Item);
            Vector3 pos = go.transform.localPosition;
            // Each clone sits one step lower than the last: with ItemHight 40, i=0 lands at y=-40
            // and i=2 at y=-120, which leaves y=0 to the template.
            pos.y = (i + 1) * -ItemHight;
            go.transform.localPosition = pos;


            if (ItemName == null || ItemName.Length == 0)
            {
                go.transform.FindChild("Label").GetComponent<UILabel>().text = (MinNum + i).ToString();
            }
            else
            {
                go.transform.FindChild("Label").GetComponent<UILabel>().text = ItemName[i];
            }
            childs.Add(go.transform);
        }
        Grid.SetActive(true);
    }

    public void DeleteItem()
    {
        // The loop stops before index 0 so the template Item, which is not a clone, survives for
        // the next CrateItem call.
        for (int i = childs.Count-1; i > 0; i--)
        {
            Destroy(childs[i].gameObject);
        }
        childs.Clear();
    }

    bool isFirst = true;
	void Update () {
        int count = childs.Count;
        for (int i = 0; i < count; i++)
        {
            if (childs[i].gameObject.activeInHierarchy != false)
            {
                float distance = Vector3.Distance(Target.transform.position, childs[i].transform.position);
                // Scaling by 10 makes the 0.5 test below accept world distances under 0.05.
                distance *= 10;
                
                if (distance >= 0f && distance < 0.5)
                {
                    CenterLabel = childs[i].FindChild("Label").GetComponent<UILabel>();
                    CenterLabel.fontSize = SelectSize;
                    CenterLabel.color = SelectColor;
                    if (isFirst)
                    {
                        tempLabel = CenterLabel;
                        isFirst = false;
                    }
                    

                    UILabel label;
                    // Neighbours wrap around: with count 5, i=4 takes index 0 as its next entry,
                    // and i=0 takes index 4 as its previous one.
                    if (i + 1 >= count)
                    {
                        label = childs[i - count + 1].FindChild("Label").GetComponent<UILabel>();
                    }
                    else
                    {
                        label = childs[i + 1].FindChild("Label").GetComponent<UILabel>();
                    }
                    
                    label.fontSize = UnSelectSize;
                    label.color = UnSelectColor;

                    UILabel label1;
                    if (i - 1 < 0)
                    {
                        label1 = childs[ i + count-1].FindChild("Label").GetComponent<UILabel>();
                    }
                    else
                    {
                        label1 = childs[i - 1].FindChild("Label").GetComponent<UILabel>();
                    }
                    
                    label1.fontSize = UnSelectSize;
                    label1.color = UnSelectColor;
                    // isFirst seeds tempLabel with the first match, so that match plays no sound.
                    if (tempLabel != CenterLabel)
                    {
                        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.DragList2);
                        tempLabel = CenterLabel;
                    }
                    
                }
            }
            else
            {
                // Hidden entries lose the selected colour but keep their font size.
                childs[i].FindChild("Label").GetComponent<UILabel>().color = UnSelectColor;
            }
            
        }

	}

    void OnEnable()
    {
        isFirst = true;
    }
}
