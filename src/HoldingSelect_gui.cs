/*
 * Builds the holding menu each time it is enabled. The first time, three booth entries are built
 * with localized names and icons, and they are kept for later enables. Each entry becomes a button
 * named by its iIndex, which HoldingPageManager.select maps to a panel. The buttons are stacked
 * vertically, fade and slide in one after another, and a page sound follows.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using Data;





/// <summary>
/// Data for one menu entry. iIndex becomes the button's object name.
/// </summary>
public class HoldingBoothTypes
{

    public string iIndex;

    public string iName;

    public string iIcon;

}


/// <summary>
/// 控制选项界面
/// </summary>
public class HoldingSelect_gui : MonoBehaviour {

    /// <summary>
    /// Persists across enables, so the entries are only created while the list is empty.
    /// </summary>
    List<HoldingBoothTypes> boothType = new List<HoldingBoothTypes>();

    [SerializeField]
    GameObject m_boothRes;

    void Start () {
      
    }

    void OnEnable() {
        

        initBoothType(boothType, 0);
    }

   

    /// <summary>
    /// exType is accepted but not stored.
    /// </summary>
    HoldingBoothTypes getBoothTarget(string index, string name, string icon, int exType = 0) 
    {
        

        HoldingBoothTypes item = new HoldingBoothTypes()
        {
            iIndex = index,
            iName = name,
            iIcon = icon,
            

        };

        return item;
    }

    /// <summary>
    /// The parameter shadows the field of the same name, and type is not read.
    /// </summary>
    void initBoothType(List<HoldingBoothTypes> boothType, int type) 
    {
        GameObject root = transform.Find("select").gameObject;



        sys._instance.remove_child(root);





        if (boothType.Count <= 0) 
        {
            boothType.Add(getBoothTarget("memories_gui", game_data._instance.get_t_language("icon_Memory_ui02"), "ctg_zjmic_001", 0));

            boothType.Add(getBoothTarget("album_gui", game_data._instance.get_t_language("icon_Memory_ui03"), "ctg_zjmic_008", 0));

            boothType.Add(getBoothTarget("showroom_gui", game_data._instance.get_t_language("icon_Memory_ui05"), "ctg_zjmic_006", 0));

        }



    
        int cnt = 0;

      foreach (HoldingBoothTypes eachValue in boothType)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(m_boothRes);

            obj.transform.parent = root.transform;

            // Entries are 150 apart starting at -60, so three entries sit at -60, -210 and -360.
            obj.transform.localPosition = new Vector3(0.0f, -60-150 * cnt, 0.0f);
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.name = eachValue.iIndex;
            obj.transform.Find("Label").GetComponent<UILabel>().text = eachValue.iName;
            obj.transform.Find("icon").GetComponent<UISprite>().spriteName = eachValue.iIcon;


            // Each button spans the device width reported by UIManager.
            obj.GetComponent<UISprite>().width = UIManager._instance.Device_Width;

            obj.SetActive(true);

            // Incremented before the delays are set, so the first entry starts after 0.1 s.
            cnt++;



            obj.GetComponent<UISprite>().alpha = 0;

            sys._instance.add_pos_anim(obj, 0.6f, new Vector3(0, 100, 0), cnt * 0.1f);

            sys._instance.add_alpha_anim(obj, 0.6f, 0, 1.0f, cnt * 0.1f);

        }





        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, () =>

        {

            sys._instance.play_sound("sound/Others/Page Jump-1");

        }));



        Resources.UnloadUnusedAssets();


    }
}
