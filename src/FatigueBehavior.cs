/*
 * Shows a prompt and posts a "play_director" message naming "game" and "shuijiao1"; whatever
 * handles that message does the playback.
 */
using UnityEngine;

public class FatigueBehavior
{
    public void PlayFatigueBehavior()
    {
        Debug.Log("播放睡觉动作");
        sys._instance.prompt_dialog_box("播放睡觉动作 ");

        s_message message = new s_message();
        message.m_type = "play_director";
        message.m_string.Add("game");
        message.m_string.Add("shuijiao1");
        cmessage_center._instance.add_message(message);
    }
}
