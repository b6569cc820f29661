/*
 * Shows the memory list as a column of cards while enabled and clears the cards on disable. A
 * memory is unlocked when its required good-feeling value is no greater than the current
 * GoodFeeling train value. Unlocked cards rename their "Click" child to the memory's play script,
 * and locked cards name it "lock". select later splits that name into group and scene, posts a
 * play_director message and closes every holding panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;

public class Memories_gui : MonoBehaviour
{
    public GameObject unlockGUI;

    public GameObject lockGUI;

    private List<Vector3> m_pos = new List<Vector3>();


    void OnEnable()
    {
        show_type();
    }

    void OnDisable()
    {
        GameObject root = transform.Find("root/items_view").gameObject;
        sys._instance.remove_child(root);
    }

    /// <summary>
    /// 拿資料生成memories
    /// </summary>
    void show_type() 
    {

        GameObject root = transform.Find("root/items_view").gameObject;

        if (root.GetComponent<SpringPanel>() != null)
        {
            root.GetComponent<SpringPanel>().enabled = false;
        }

        sys._instance.remove_child(root);
        int cnt = 0;

        List<int> memoryList = game_data._instance.get_memoryList();

        for (int i = 0; i < memoryList.Count; i++)
        {
            int m_id = memoryList[i];
            s_t_memory item = game_data._instance.get_t_memory(m_id);

            // m_godFeel is stored as text and parsed here, so it must be an integer string.
            int godFeeling = int.Parse(item.m_godFeel);

            GameObject obj;

           
            // Equal values unlock: a threshold of 50 with GoodFeeling at 50 shows the unlocked
            // card.
            if (godFeeling <= TrainValueManager._instance.GetValue(TrainValueTag.GoodFeeling)) //drag the value of data_t_memory
            {
                obj = (GameObject)GameObject.Instantiate(unlockGUI);

                obj.transform.Find("Explanation").GetComponent<UILabel>().text = game_data._instance.get_t_language(item.m_UnlockExplan);

                obj.transform.Find("Icon").GetComponent<UITexture>().mainTexture = Resources.Load<Texture>(item.m_icon);

                // The script string must hold at least one comma, because select reads the first
                // two comma-separated parts.
                obj.transform.Find("Click").name = item.m_playScript.ToString();
            }
            else 
            {
                obj = (GameObject)GameObject.Instantiate(lockGUI);

                // OnClick returns at once for this name.
                obj.transform.Find("Click").name = "lock";

                obj.transform.Find("Explanation").GetComponent<UILabel>().text = game_data._instance.get_t_language(item.m_lockExplan);

            }


            obj.transform.Find("Index").GetComponent<UILabel>().text = item.m_index;
            obj.transform.Find("Slogen").GetComponent<UILabel>().text = game_data._instance.get_t_language(item.m_slogan);

            obj.transform.name = item.m_id.ToString();
            obj.transform.parent = root.transform;

            float width = sys._instance.m_phoneViewWid;



            // Narrow views (480 or less) use scale 0.8 with rows 250 apart, starting at -60.
            // Otherwise scale 0.9 with rows 260 apart, starting at -50, so the third card sits at
            // -570.
            if (width / 960f <= 0.5f)
            {
                obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
                obj.transform.localPosition = new Vector3(0, -(i * 250) - 60, 0);
            }
            else
            {
                obj.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                obj.transform.localPosition = new Vector3(0, -(i * 260) - 50, 0);
            }
     
            obj.transform.localEulerAngles = new Vector3(0, 0, 0);
            obj.SetActive(true);

            // No card is skipped here, so cnt equals i and the first card starts with no delay.
            sys._instance.add_pos_anim(obj, 0.6f, new Vector3(0, 100, 0), cnt * 0.1f);

            sys._instance.add_alpha_anim(obj, 0.6f, 0, 1.0f, cnt * 0.1f);

            cnt++;
        }


        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, () =>
        {

            sys._instance.play_sound("sound/Others/Page Jump-1");
        }));



        Resources.UnloadUnusedAssets();
    


    }

    void OnClick(GameObject obj)
    {
       
        if (obj.transform.name == "lock")
        {

            return;
        }



        Debug.Log("播放动作脚本  ： " + obj.transform.name);



    }

    /// <summary>
    /// Stops ManagerCtrl's time update before posting the director message that plays the chosen
    /// group and scene.
    /// </summary>
    void select(GameObject obj)
    {
        ManagerCtrl._instance.StopTimeUpdate();

        Debug.Log("播放动作脚本  ： " + obj.transform.name);

        string[] groupAndScene = obj.transform.name.Split(',');


        s_message mesg = new s_message();
        mesg.m_type = "play_director";
        mesg.m_string.Add(groupAndScene[0]);
        mesg.m_string.Add(groupAndScene[1]);
        cmessage_center._instance.add_message(mesg);


        HoldingPageManager._instance.CloseAllGui();

    }

}
