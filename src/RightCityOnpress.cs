using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The A-Z index bar beside the city list. Entry 0 is the list top and entries 1 to 26 the letters
/// A to Z; each holds the body position that shows its section, and tapping its child scrolls the
/// page body there.
/// </summary>
public class RightCityOnpress : MonoBehaviour
{
    public List<RightCityLineItem> _RightCityLine = new List<RightCityLineItem>();

    void Awake()
    {
        // The entries are the bar's children in order: top mark, then A to Z.
        for (int i = _RightCityLine.Count; i < 27; i++)
        {
            RightCityLineItem line = new RightCityLineItem();
            if (i < transform.childCount)
            {
                line.item = transform.GetChild(i).gameObject;
            }
            _RightCityLine.Add(line);
        }
        for (int i = 0; i < _RightCityLine.Count; i++)
        {
            if (_RightCityLine[i].item != null)
            {
                UIEventListener.Get(_RightCityLine[i].item).onClick = OnLineClick;
            }
        }
    }

    private void OnLineClick(GameObject go)
    {
        for (int i = 0; i < _RightCityLine.Count; i++)
        {
            if (_RightCityLine[i].item == go)
            {
                GameObject body = GetComponentInParent<YXPageRoot>().GetYXBodyScript().scrollView;
                SpringPanel.Begin(body, new Vector3(0, _RightCityLine[i].position, 0), 13f);
                return;
            }
        }
    }
}

/// <summary>
/// One entry of the index bar: the tappable object and the body y that shows its section.
/// </summary>
[System.Serializable]
public class RightCityLineItem
{
    public GameObject item;
    public float position;
}
