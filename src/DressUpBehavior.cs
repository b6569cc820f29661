/*
 * Picks a random owned clothing item per slot and stores each pick as an item id in PlayerPrefs,
 * under "AutonomyItemPart" plus the slot number; it later applies those stored picks. OwnedClothes
 * lists the items of one slot type that the player holds. It skips items without a resource and,
 * when m_review is 1, items marked sexy. The Range methods choose from those lists. The
 * ChangeDress overloads and Change read the stored ids back, write each one to the player's "sz_"
 * slot value, and post an "Autonomy_item_part" message with the item's resource. ChangeHairstyle
 * does the same with a fixed hair id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class DressUpBehavior : MonoBehaviour
{
    public static DressUpBehavior _instance = null;

    /// <summary>
    /// Rebuilt on every ClothesRange call, so it holds only the type picked last.
    /// </summary>
    private List<ClothesData> clothesList = new List<ClothesData>();
    /// <summary>
    /// Filled on first use and then cached; items gained later are not seen by later ShoeRange
    /// calls.
    /// </summary>
    private List<ClothesData> shoeList = new List<ClothesData>();
    private List<ClothesData> HeadwearList = new List<ClothesData>();
    private List<ClothesData> glassesList = new List<ClothesData>();

    private bool isUpdateDress = true;
	// Use this for initialization
    public void Awake()
    {
        if (_instance == null)
            _instance = this;
    }

	void Start ()
    {
        // The missing key acts as a first-run flag. With no bottom pick saved, this block grants
        // six items and draws a full random outfit, which saves key 50 when any type-50 item is
        // owned.
        if (!PlayerPrefs.HasKey("AutonomyItemPart50"))
        {
            game_player._instance.set_item_num(1000009, 1);
            game_player._instance.set_item_num(10007, 1);
            game_player._instance.set_item_num(1000010, 1);
            game_player._instance.set_item_num(600005, 1);
            game_player._instance.set_item_num(600006, 1);
            game_player._instance.set_item_num(60010, 1);
            DressUp();
        }

        // Runs whenever no underwear pick exists, including after the block above when DressUp
        // found no type-40 item. It grants the same items again and picks only slot 40.
        if (!PlayerPrefs.HasKey("AutonomyItemPart40"))
        {
            game_player._instance.set_item_num(1000009, 1);
            game_player._instance.set_item_num(10007, 1);
            game_player._instance.set_item_num(1000010, 1);
            game_player._instance.set_item_num(600005, 1);
            game_player._instance.set_item_num(600006, 1);
            game_player._instance.set_item_num(60010, 1);
            ClothesRange(40);
        }
    }

    #region 换衣环节
    /// <summary>
    /// 随机
    /// </summary>
    public void DressUp()
    {
        // Slots 1, 40 and 50 are drawn fresh each time. Shoes and hats draw from lists cached on
        // first use.
        ClothesRange(1);//上衣
        ClothesRange(40);//内衣
        ClothesRange(50);//下衣
        ShoeRange();//鞋子
        HeadwearRange();//帽子
    }

    /// <summary>
    /// 衣服类
    /// </summary>
    /// <param name="type"></param>
    private void ClothesRange(int type)
    {
        clothesList.Clear();
        clothesList = OwnedClothes(type);
        // When no item of this type is owned, the stored pick for the slot is left unchanged.
        if (clothesList.Count <= 0)
            return;
        // The integer Random.Range excludes its upper bound, so index always lies from 0
        // to Count - 1.
        int index = UnityEngine.Random.Range(0, clothesList.Count);
        // Example: with three owned tops, index is 0, 1 or 2, and that item's id is saved under
        // "AutonomyItemPart1".
        PlayerPrefs.SetInt("AutonomyItemPart" + type, clothesList[index].DataID);

    }
    /// <summary>
    /// 鞋子
    /// </summary>
    private void ShoeRange()
    {
        if (shoeList.Count == 0)
        {
            shoeList = OwnedClothes(6);
        }

        int index = UnityEngine.Random.Range(0, shoeList.Count);
        // OwnedClothes numbers the entries 0..n-1, so this matches whenever the list has entries. On
        // an empty list index is 0, nothing is found, and nothing is stored.
        if (shoeList.Find(x => x.index == index) != null)
        {
            PlayerPrefs.SetInt("AutonomyItemPart" + 6, shoeList[index].DataID);
        }
    }

    /// <summary>
    /// 帽子
    /// </summary>
    private void HeadwearRange()
    {
        if (HeadwearList.Count == 0)
        {
            HeadwearList = OwnedClothes(5);
        }

        int index = UnityEngine.Random.Range(0, HeadwearList.Count);
        // Uses the same scheme as ShoeRange, for slot 5.
        if (HeadwearList.Find(x => x.index == index) != null)
        {
            PlayerPrefs.SetInt("AutonomyItemPart" + 5, HeadwearList[index].DataID);
        }
    }

    /// <summary>
    /// 眼镜
    /// </summary>
    private void GlassesRange()
    {
        if (glassesList.Count == 0)
        {
            glassesList = OwnedClothes(10);
        }

        int index = UnityEngine.Random.Range(0, glassesList.Count);
        // Uses the same scheme as ShoeRange, for slot 10.
        if (glassesList.Find(x => x.index == index) != null)
        {
            PlayerPrefs.SetInt("AutonomyItemPart" + 10, glassesList[index].DataID);
        }
    }


    /// <summary>
    /// 自动穿戴的随机条件
    /// </summary>
    /// <returns></returns>
    private bool RangeDressUp(float renge)
    {
        // Example: renge 0.3 returns true for num 0 to 30, which is 31 of the 100 values. renge 1
        // is always true, and renge 0 still returns true when num is 0.
        int num = UnityEngine.Random.Range(0, 100);
        if (renge * 100 >= num)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 个个类别换衣input:数据类，类型
    /// </summary>
    /// <param name="data"></param>
    /// <param name="type"></param>
    private void ChangeDress(ClothesData data,int type)
    {
        // Data without a resource is skipped, with nothing written or posted.
        if (data.DataRes!=null
            )
        {
            s_message message = new s_message();
            message.m_type = "Autonomy_item_part";
            message.m_string.Add(data.DataRes);
            game_player._instance.set_value_int("sz_" + type, data.DataID, true);//设置物品
            cmessage_center._instance.add_message(message);
        }
    }

    /// <summary>
    /// 切换衣服配饰
    /// </summary>
    /// <param name="type"></param>
    public void Change(int type)
    {
        // Types 5, 8, 11 and 6 apply the saved top, the saved shoes and the fixed hair. Types 3
        // and 7 apply the saved underwear. Types 1, 2 and 12 apply the saved bottom and the fixed
        // hair. Any other type changes nothing.
        if (type == 5 || type == 8 || type == 11 || type == 6)
        {
                // Resolves to the ChangeDress(int) overload. The shoe block below repeats that
                // overload's body for slot 6.
                ChangeDress(1);//  上衣 style= 1
            if (PlayerPrefs.HasKey("AutonomyItemPart" + 6))
            {
                int _id = PlayerPrefs.GetInt("AutonomyItemPart" + 6);
                s_t_item _item = game_data._instance.get_t_item(_id);
                if (_item != null)
                {
                    s_message message = new s_message();
                    message.m_type = "Autonomy_item_part";
                    message.m_string.Add(_item.res);
                    game_player._instance.set_value_int("sz_" + 6, _item.id, true);//设置物品
                    cmessage_center._instance.add_message(message);
                }
            }
            ChangeHairstyle(30013, "hair13");//  发型 style= 13
        }
        else if (type == 3 || type == 7)
        {
            ChangeDress(40);//  衣服 style= 40
        }
        else if (type == 1 || type == 2 || type == 12)
        {
            ChangeDress(50);//  裙子 style= 50
            ChangeHairstyle(30013, "hair13");//  发型 style= 13
        }
    }

    /// <summary>
    /// 只是改变上衣、头发、衣服和裙子，的外观
    /// </summary>
    public void ChangeDress(int type)
    {
        // With no saved pick, or with an id the item table does not know, nothing is written or
        // posted.
        if (PlayerPrefs.HasKey("AutonomyItemPart" + type))
        {
            int _id = PlayerPrefs.GetInt("AutonomyItemPart" + type);
            s_t_item _item = game_data._instance.get_t_item(_id);
            if (_item != null)
            {
                s_message message = new s_message();
                message.m_type = "Autonomy_item_part";
                message.m_string.Add(_item.res);
                game_player._instance.set_value_int("sz_" + type, _item.id, true);//设置物品
                cmessage_center._instance.add_message(message);
            }
        }
    }
    /// <summary>
    /// Applies the saved top, the saved shoes and the fixed hair, the same set that Change applies
    /// for types 5, 6, 8 and 11.
    /// </summary>
    public void ChangeDress()//选择框架的时候
    {
        if (PlayerPrefs.HasKey("AutonomyItemPart" + 1))
        {
            int _id = PlayerPrefs.GetInt("AutonomyItemPart" + 1);
            s_t_item _item = game_data._instance.get_t_item(_id);
            if (_item != null)
            {
                s_message message = new s_message();
                message.m_type = "Autonomy_item_part";
                message.m_string.Add(_item.res);
                game_player._instance.set_value_int("sz_" + 1, _item.id, true);//设置物品
                cmessage_center._instance.add_message(message);
            }
        }
        if (PlayerPrefs.HasKey("AutonomyItemPart" + 6))
        {
            int _id = PlayerPrefs.GetInt("AutonomyItemPart" + 6);
            s_t_item _item = game_data._instance.get_t_item(_id);
            if (_item != null)
            {
                s_message message = new s_message();
                message.m_type = "Autonomy_item_part";
                message.m_string.Add(_item.res);
                game_player._instance.set_value_int("sz_" + 6, _item.id, true);//设置物品
                cmessage_center._instance.add_message(message);
            }
        }
        ChangeHairstyle(30013, "hair13");//  发型 style= 13
    }

    /// <summary>
    /// 改变发型
    /// </summary>
    private void ChangeHairstyle(int id,string res)
    {
        // Unlike the other appliers, this posts the message before writing slot 3, and it does not
        // consult the item table.
        s_message message = new s_message();
        message.m_type = "Autonomy_item_part";
        message.m_string.Add(res);
        cmessage_center._instance.add_message(message);
        game_player._instance.set_value_int("sz_" + 3, id, true);//设置物品
    }
    #endregion
    /// <summary>
    /// 根据type类型，轮出所有拥有某个类型的衣服
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private List<ClothesData> OwnedClothes(int type)//穿衣服
    {
        List<ClothesData> mClothesList = new List<ClothesData>();
        List<int> itemList = game_data._instance.get_itemList(type);
        // count numbers only the kept items, so entries run 0 to n-1 in list order. The index
        // lookups in ShoeRange and the others rely on this.
        int count = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            int item_id = itemList[i];
            s_t_item t_item_data = game_data._instance.get_t_item(item_id);
            // In review mode 1, items with isSexy above 0 are dropped before the ownership check.
            if (game_data._instance.m_review == 1)
            {
                if (t_item_data.isSexy > 0)
                    continue;
            }
            int couny = game_player._instance.get_item_num(item_id.ToString());
            // An item is kept only when the player holds at least one and its res is not empty,
            // not null and not "0".
            if (couny > 0 && (t_item_data.res != string.Empty && t_item_data.res != null && t_item_data.res != "0"))
            {
                mClothesList.Add(new ClothesData(count, t_item_data.id, t_item_data.res));
                ++count;
            }
        }
        return mClothesList;
    }
}
