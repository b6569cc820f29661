using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The message bus: messages are queued and delivered in order, once a frame, to every handler.
/// </summary>
public class cmessage_center : MonoBehaviour
{
    public static cmessage_center _instance;

    private List<IMessage> m_handles = new List<IMessage>();
    private Queue<s_message> m_messages = new Queue<s_message>();

    void Awake()
    {
        _instance = this;
    }

    public void add_handle(IMessage handle)
    {
        if (!m_handles.Contains(handle))
        {
            m_handles.Add(handle);
        }
    }

    public void remove_handle(IMessage handle)
    {
        m_handles.Remove(handle);
    }

    public void add_message(s_message message)
    {
        m_messages.Enqueue(message);
    }

    /// <summary>
    /// Messages posted during delivery wait for the next frame; a handler removed during delivery
    /// gets nothing more, and one that throws is logged without stopping the others.
    /// </summary>
    void Update()
    {
        for (int count = m_messages.Count; count > 0; count--)
        {
            s_message message = m_messages.Dequeue();
            foreach (IMessage handle in m_handles.ToArray())
            {
                if (!m_handles.Contains(handle))
                {
                    continue;
                }
                try
                {
                    handle.message(message);
                }
                catch (Exception e)
                {
                    Debug.Log("message " + message.m_type + " to " + handle + ": " + e);
                }
            }
        }
    }
}
