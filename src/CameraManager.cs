/*
 * Switches between child cameras behind a screen mask. Both coroutines fade the mask in, wait one
 * second, change which cameras are active, then fade the mask out. SelectCamera turns off the
 * photo camera and every child, then enables the named child, or the first child when no name
 * matches. SelectMainCamera turns off every child and turns the photo camera back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CameraManager : MonoBehaviour
{
    private List<Transform> m_Cameras = new List<Transform>();

    private void Awake()
    {
        // Only direct children are collected, and only once, in Awake.
        foreach (Transform child in transform)
            m_Cameras.Add(child);
    }

    public IEnumerator SelectCamera(string name)
    {
        MaskManager._instance.maskIn();
        // Callers must run these through StartCoroutine. The cameras switch one second after the
        // mask starts.
        yield return new WaitForSeconds(1f);
        CharacterCameraCtrl._instance.m_PhotoCamera.gameObject.SetActive(false);
        foreach (Transform child in m_Cameras)
            child.gameObject.SetActive(false);


        Transform chosen = m_Cameras.Find(x => x.name == name);
        if (chosen == null)
        {
            m_Cameras[0].gameObject.SetActive(true);
        }
        else
        {
            chosen.gameObject.SetActive(true);
        }
        MaskManager._instance.maskOut();
    }

    public IEnumerator SelectMainCamera()
    {
        MaskManager._instance.maskIn();
        yield return new WaitForSeconds(1f);
        foreach (Transform child in m_Cameras)
            child.gameObject.SetActive(false);
        CharacterCameraCtrl._instance.m_PhotoCamera.gameObject.SetActive(true);
        MaskManager._instance.maskOut();
    }

}
