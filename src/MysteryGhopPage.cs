/*
 * Shows the mystery shop page and its diamond count, and handles its close and renew buttons.
 * Renew opens a confirm dialog that carries two messages, one of type UpdateMystrcalGUI and one of
 * type OpenMystrcalGUI. UpdateMystrcalGUI charges m_updateMysteryDia diamonds; on success it
 * redraws num with GainAward and refreshes the label, and on failure it hides the page. Clone
 * makes a deep copy through binary serialization.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;
using System.IO;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class MysteryGhopPage : MonoBehaviour
{

    public GameObject[] pack_object;
    public GameObject m_pack_res;
    public GameObject m_root;

    public string m_callName;

    private bool m_bIsDressPart;
    private int m_HmaxCount;
    public UILabel m_gold;
    public UILabel m_dia;
    public UILabel m_Updatedia;

    List<int> num = new List<int>();

    private List<int> _ItemList = new List<int>();

    public float m_offsetX = 143f;

    private List<Vector3> m_pos = new List<Vector3>();

    private bool m_bIsInit = false;
    private int m_sz_select = 1;
    private int m_tp_select = 1;

    public int temp;
    public int m_updateMysteryDia = 100; //一鍵更換需要的鑽石

    private Color m_gray = new Color(168.0f / 255.0f, 169.0f / 255.0f, 171.0f / 255.0f);

    void Start()
    {
        float width = sys._instance.m_phoneViewWid;


        float height = 834.24f;
        m_root.GetComponent<UIPanel>().SetRect(0, height * -0.5f, width, height);

    }


    /// <summary>
    /// Picks distinct random indices in [0, Count) by drawing again on repeats. num is capped at
    /// Count so the loop can finish. With num 3 and Count 2 it returns 0 and 1 in random order, and
    /// with Count 0 it returns an empty list. The parameter hides the field num.
    /// </summary>
    public List<int> GainAward(int num, int Count)
    {
        List<int> numlist = new List<int>();

        if (num > Count)
        {
            num = Count;
        }

        for (int i = 0; i < num;)
        {
            int temp = UnityEngine.Random.Range(0, Count);
            if (!numlist.Contains(temp))
            {
                numlist.Add(temp);
                i++;
            }
        }

        return numlist;
    }



    /// <summary>
    /// Uses 90% of the width with 200 per column. At width 960 this gives 864 / 200 = 4 columns,
    /// m_offsetX = 480 + 24 = 504, and the root at (-480, 200).
    /// </summary>
    void init()
    {
        float width = sys._instance.m_phoneViewWid;
        m_root.GetComponent<UIPanel>().clipOffset = new Vector2(width * 0.5f, 0);
        int gridWidth = (int)(width - width / 10);


        m_HmaxCount = gridWidth / 200;

        m_offsetX = (width/2.0f) + (width / 40.0f);

        m_root.transform.localPosition = new Vector3(-width/2, 200f, 0);//轴心在右上所以增加一个偏移，方便对齐计算



    }

    // 深度克隆
    public static T Clone<T>(T RealObject)
    {
        // The stream is rewound after writing so Deserialize reads from the start. Every object in
        // the graph must be marked serializable, or Serialize throws.
        using (Stream objectStream = new MemoryStream())
        {
            IFormatter formatter = new BinaryFormatter();
            formatter.Serialize(objectStream, RealObject);
            objectStream.Seek(0, SeekOrigin.Begin);
            return (T)formatter.Deserialize(objectStream);
        }
    }



    /// <summary>
    /// 開商店
    /// </summary>
    public void open_shop(List<sBoothTypes> boothType, int startType)
    {

        gameObject.SetActive(true);
        // Shows the player's current diamond count when the page opens.
        m_dia.text = game_player._instance.get_dia().ToString();

    }

    /// <summary>
    /// 關商店
    /// </summary>
    public void close_shop()
    {

        // Hides the page, then removes the tiles under m_root.
        gameObject.SetActive(false);
        sys._instance.remove_child(m_root);

    }

    public void UpdateMystrcalGUI()
    {
        gameObject.SetActive(true);

        if (game_player._instance.cost_dia(m_updateMysteryDia, null, "OpenMystrcalGUI"))
        {
            num = GainAward(pack_object.Length, _ItemList.Count);
            m_dia.text = game_player._instance.get_dia().ToString();
        }
        else
        {
            gameObject.SetActive(false);
        }

    }

    void click(GameObject obj)
    {

        if (obj.transform.name == "close")
        {

            ShopManager._instance.closeShopGUI();
        }else if (obj.name == "renew")
        {

        

            // Message of type UpdateMystrcalGUI, given to the dialog together with mesg_2 below.
            s_message mesg = new s_message();

            mesg.m_type = "UpdateMystrcalGUI";




            s_message mesg_2 = new s_message();



            string m_title = game_data._instance.get_t_language("icon_secrets_ui08");   //"秘境神社";

            string m_message = game_data._instance.get_t_language("button_know02"); //"确认";

            // The localized text is a format string whose placeholder receives the renew cost, 100
            // by default.
            string m_message_2 = string.Format(game_data._instance.get_t_language("icon_secrets_ui12"),m_updateMysteryDia.ToString());

            string m_message_2_2 = game_data._instance.get_t_language("button_know03");



            mesg_2.m_type = "OpenMystrcalGUI";



            // Title, cost text and button labels go to the dialog with both messages. The page is
            // hidden right after, while the dialog is up.
            sys._instance.Select_dialog_box(m_title, m_message_2, m_message, m_message_2_2, mesg, mesg_2, null, null, true);



            gameObject.SetActive(false);
        }

    }


}
