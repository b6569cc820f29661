/*
 * Builds the strip in two steps. open_shop rebuilds the tabs under "booth" and then shows the
 * start type. select and show_type refill "root" with one cell per item of a type, in table order.
 * ShopManager is told each type as it is shown. close_shop hides the strip and clears its cells.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bottom item strip of the makeup shop: a tab per type under "booth", the cells of the
/// selected type in a row under "root".
/// </summary>
public class ButtonExhibit : MonoBehaviour
{
    public GameObject m_boothRes;
    public GameObject m_pack_res;
    public float m_offsetX = 143f;

    public void open_shop(List<sBoothTypes> boothType, int startType)
    {
        GameObject booth = transform.Find("booth").gameObject;
        sys._instance.remove_child(booth);
        for (int i = 0; i < boothType.Count; i++)
        {
            GameObject tab = Instantiate(m_boothRes);
            // select parses this name back into the type, so it must stay a plain number or
            // int.Parse throws.
            tab.name = boothType[i].iType.ToString();
            tab.transform.parent = booth.transform;
            // Tabs sit 120 apart, so the third tab (i = 2) is at x 240.
            tab.transform.localPosition = new Vector3(120 * i, 0, 0);
            tab.transform.Find("Label").GetComponent<UILabel>().text = boothType[i].sName;
            tab.SetActive(true);
        }
        gameObject.SetActive(true);
        show_type(startType);
    }

    void select(GameObject obj)
    {
        show_type(int.Parse(obj.name));
    }

    void show_type(int type)
    {
        ShopManager._instance.setStartType(type);
        GameObject root = transform.Find("root").gameObject;
        // The previous type's cells are removed first, so only the selected type's items remain.
        sys._instance.remove_child(root);
        List<int> list = game_data._instance.get_itemList(type);
        for (int i = 0; i < list.Count; i++)
        {
            GameObject cell = Instantiate(m_pack_res);
            cell.name = list[i].ToString();
            cell.transform.parent = root.transform;
            // All cells share one row: with the default offset of 143, the fourth cell (i = 3) is
            // at x 429.
            cell.transform.localPosition = new Vector3(m_offsetX * i, 0, 0);
            cell.SetActive(true);
            cell.GetComponent<pack_res>().init(list[i], i);
        }
    }

    public void close_shop()
    {
        gameObject.SetActive(false);
        // Only the cells are cleared; the tabs stay until the next open_shop rebuilds them.
        sys._instance.remove_child(transform.Find("root").gameObject);
    }
}
