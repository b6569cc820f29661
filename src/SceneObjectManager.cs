/*
 * Shows or hides the scene's child objects according to which items the player owns. Start
 * registers for messages, gathers the direct children, hides them all, and then calls ShowObject.
 * ShowObject activates each child whose name equals the id of an owned item in item list 30.
 * Messages from the center either hide one named child or show one named child. Each lookup
 * matches a child by its exact name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneObjectManager : MonoBehaviour,IMessage
{
    //场景物体集合
    private List<Transform> sceneObj = new List<Transform>();

    void Start()
    {
        cmessage_center._instance.add_handle(this);

        // Only direct children are gathered, and their order here is the order the name searches
        // follow.
        foreach (Transform item in this.transform)
        {
            sceneObj.Add(item);

        }
        sceneObj.ForEach(x => x.gameObject.SetActive(false));
        ShowObject();
    }
    void OnDestroy()
    {
        // Registered in Start, unregistered at destroy, so a disabled and re-enabled object
        // still gets its messages.
        cmessage_center._instance.remove_handle(this);
    }

    /// <summary>
    /// 显示物体
    /// </summary>
    public void ShowObject()
    {
        // Every listed id is checked; ids with no matching child change nothing.
        List<int> SceneShowObjc = game_data._instance.get_itemList(30);

        for (int i = 0; i < SceneShowObjc.Count; i++)
        {
            int id = SceneShowObjc[i];
            int itemNum = game_player._instance.get_item_num(id.ToString());
            // Only owned items (a count above zero) show their object.
            if (itemNum > 0)
            {
                // Find is used for its side effect: the lambda activates the first child with the
                // matching name and stops, so a second child with the same name stays hidden.
                sceneObj.Find(child =>
                {
                    if (child.name == id.ToString())
                    {
                        child.gameObject.SetActive(true);
                        return true;
                    }
                    return false;
                });
            }
        }
    }
    /// <summary>
    /// 隐藏场景物体
    /// </summary>
    /// <param name="id"></param>
    public void HideSceneObject(string id)
    {
        // Owned objects are re-shown first and the hide is applied afterwards, so the named object
        // ends up inactive even when its item is owned.
        ShowObject();
        sceneObj.Find(child =>
        {
            if (child.name == id)
            {
                child.gameObject.SetActive(false);
                return true;
            }
            return false;
        });
    }



    private static Action<Transform> wd;


    #region IMessage 成员

    public void message(s_message message)
    {
        if (message.m_type == "Hide_Scene_Object")
        {
            // The message must carry at least one string; an empty m_string list throws on index
            // 0.
            HideSceneObject(message.m_string[0].ToString());
        }
        else if (message.m_type == "Update_Scene_Objcet")
        {
            string name = message.m_string[0].ToString();
            // Unlike ShowObject, this activates the named child without checking whether its item
            // is owned.
            sceneObj.Find(child =>
            {
                if (child.name == name)
                {
                    child.gameObject.SetActive(true);
                    return true;
                }
                return false;
            });
        }
    }

    public void net_message(s_net_message message)
    {

    }

    #endregion
}
