/*
 * Drives an in-game photo feature. Opening the camera panel and pressing capture renders the photo
 * camera into an off-screen texture and passes the result to a PhotoView, and a separate method
 * writes a given texture to the device's photo storage. Button clicks arrive through click and are
 * dispatched by the clicked object's name, while messages from cmessage_center toggle the gift,
 * speech and camera panels. The panels m_gui, m_picPanel, speakGui and OpenGift are shown and
 * hidden in fixed combinations, and m_texture holds the latest capture until closePhoto destroys
 * it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;
public class PhotoManager : MonoBehaviour,IMessage
{
    /// <summary>
    /// Set by the first instance to wake; any later instance leaves it unchanged but still
    /// registers for messages in Start.
    /// </summary>
    public static PhotoManager _instance = null;

    public GameObject m_gui;
    public GameObject m_photoView;
    public UITexture m_tex;
    public GameObject m_Logo;
    /// <summary>
    /// Latest captured image, created in CaptureCamera and destroyed in closePhoto.
    /// </summary>
    Texture2D m_texture;
    public GameObject m_picPanel;

    public float m_photoWid = 2000;//分享图的宽度
    private string Path_save;

    public string m_saveFolderPath = string.Empty;
    public string m_saveThumbnailPath = string.Empty;
    private string m_kaca = string.Empty;

    /// <summary>
    /// Object hidden by openPhotoCam and shown again by closeCam; null when no caller object was
    /// passed.
    /// </summary>
    GameObject m_callTarget = null;
    public GameObject speakGui;

    public GameObject OpenGift;
    public UILabel speak_text;
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    void Start()
    {
        // Pairs with remove_handle in OnDestroy.
        cmessage_center._instance.add_handle(this);
    }
    void OnDestroy()
    {
        // Runs only for the singleton itself, and clears it so a later instance can register in
        // Awake.
        if (_instance == this)
        {
            Destroy(gameObject);
            _instance = null;
        }

        cmessage_center._instance.remove_handle(this);
    }
    /// <summary>
    /// Shared click handler where the branch is chosen by the clicked GameObject's name, so
    /// renaming a button in the scene disconnects it. The "close" and "bt_share" branches run the
    /// same steps.
    /// </summary>
    void click(GameObject obj)
    {
        if (obj.name == "bt_back")
        {
            m_gui.SetActive(false);
            closeCam();
        }
        else if (obj.name == "bt_cam")
        {
            m_gui.SetActive(false);
            TackCapture();
        }

        else if (obj.name == "OpenFeedback")
        {
            Debug.Log("打开结算页面");
            _instance.OpenClearingPage();
        }

        else if (obj.name == "bt_canel")
        {
            closePhoto();
        }
        else if (obj.name == "close")
        {
            ManagerCtrl._instance.StartGame();
            m_gui.SetActive(false);
            m_picPanel.SetActive(false);
        }
        else if (obj.name == "bt_share")
        {
            ManagerCtrl._instance.StartGame();
            m_gui.SetActive(false);
            m_picPanel.SetActive(false);
        }
    }




    void closePhoto()
    {
        m_picPanel.SetActive(false);
        m_gui.SetActive(false);
        if (m_texture != null)
        {
            Destroy(m_texture);
        }
        m_texture = null;
        m_tex.mainTexture = null;
    }

    public void closeCam()
    {
        if (m_callTarget != null)
        {
            m_callTarget.SetActive(true);
            m_callTarget = null;
        }
        m_gui.SetActive(false);
    }
    /// <summary>
    /// Hiding the caller here and restoring it in closeCam means each open must be matched by a
    /// close; a second open with another target overwrites m_callTarget, and the first target stays
    /// hidden.
    /// </summary>
    public void openPhotoCam(GameObject target = null)
    {
        if (target != null)
        {
            m_callTarget = target;
            m_callTarget.SetActive(false);
        }
        
        m_gui.SetActive(true);
        sys._instance.add_pos_anim(m_gui, 0.6f, new Vector3(0, -150f, 0), 0);
        sys._instance.add_alpha_anim(m_gui, 0.6f, 0, 1, 0);
    }
    /// <summary>
    /// 打开图片分享结算页面
    /// </summary>
    public void OpenClearingPage()
    {
        m_gui.SetActive(false);
        OpenGift.SetActive(false);
        m_picPanel.SetActive(true);
    }

    public void OpenSpeakGui() 
    {
        m_gui.SetActive(false);
        m_picPanel.SetActive(false);
        speakGui.SetActive(true);
    }
    public void TackCapture()
    {
        // Capture height is fixed at 2048 pixels and the width follows the screen's aspect ratio:
        // on a 1920x1080 screen the ratio is about 1.778, so the rect is about 3641 by 2048, which
        // becomes 3640 by 2048 when cast for the textures.
        var aspectRatio = (float)Screen.width / (float)Screen.height;
        StartCoroutine(CaptureCamera(CharacterCameraCtrl._instance.m_PhotoCamera, new Rect(0, 0, 2048 * aspectRatio, 2048f)));
    }
    IEnumerator CaptureCamera(Camera camera, Rect rect)
    {
        Debug.Log("CaptureCamera");
        yield return new WaitForEndOfFrame();
        // The logo is enabled only around the render, so it appears in the captured image and is
        // hidden again afterwards.
        m_Logo.SetActive(true);
        RenderTexture rt = new RenderTexture((int)rect.width, ((int)rect.height), 24);
        Debug.Log(rect.width);
        Debug.Log(rect.height);
        camera.targetTexture = rt;
        camera.Render();

        yield return new WaitForEndOfFrame();
        // ReadPixels copies from the active render texture, so rt has to be active before the
        // read, and the active target is cleared again afterwards.
        RenderTexture.active = rt;
        m_texture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        m_texture.ReadPixels(rect, 0, 0);
        m_texture.Apply();

        // Detaching the camera before destroying rt sends its rendering back to its normal target.
        camera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        m_Logo.SetActive(false);


        yield return new WaitForEndOfFrame();
        m_photoView.SetActive(true);
        m_photoView.GetComponent<PhotoView>().ShowPhoto(m_texture);
    }



    public void SaveAccountDataToPhoto(Texture2D tex)
    {
        byte[] bytes = tex.EncodeToPNG();

        // The parts are not zero-padded, so a time of 9:05:03 gives "_9_5_3". Two saves within the
        // same second get the same name, and the second write replaces the first.
        DateTime currTime = System.DateTime.Now;
        string timeString = currTime.Year + "-" + currTime.Month + "-" + currTime.Day
        + "_" + currTime.Hour + "_" + currTime.Minute + "_" + currTime.Second;

        string fileName = string.Format("{0}{1}{2}", "Girl_", timeString, ".png");
        if (Application.platform == RuntimePlatform.Android)
        {

            string folderPath = @"/sdcard/DCIM/Girl";

            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            Path_save = folderPath + "/" + fileName;
            File.WriteAllBytes(Path_save, bytes);
            Debug.Log("updatePhoto");

            // Asks the Android media scanner to index the new file so it shows up in the gallery;
            // each Java handle is disposed by its using block.
            using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            using (AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext"))
            using (AndroidJavaClass scanner = new AndroidJavaClass("android.media.MediaScannerConnection"))
            using (AndroidJavaClass Environment = new AndroidJavaClass("android.os.Environment"))
            using (Environment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
            {
                string[] path = { Path_save };
                scanner.CallStatic("scanFile", context, path, null, null);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Path_save = Application.persistentDataPath + "/" + fileName;
            Debug.Log(Path_save);
            File.WriteAllBytes(Path_save, bytes);
          
            // Native call, resolved from the iOS binary through the __Internal import below, given
            // the path of the file just written.
            _save_photo(Path_save);
         
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            Path_save = Application.dataPath + "/../" + fileName;
            Debug.Log(Path_save);
            File.WriteAllBytes(Path_save, bytes);
            Debug.Log(m_saveThumbnailPath + "/" + fileName);
        }

        // Runs after the platform branches on every platform.
        sys._instance.prompt_dialog_box(game_data._instance.get_t_language("button_confirm1011"));
    }
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _save_photo(string readaddr);

    /// <summary>
    /// Message types are matched by exact string, and any other type is ignored.
    /// </summary>
    void IMessage.message(s_message message)
    {
        if (message.m_type == "show_Feedback")
        {
            OpenGift.SetActive(true);
            isOpenClearingPage = true;
        }
        else if (message.m_type == "Show_ui_MakeupGui")
        {
            speakGui.SetActive(false);
        }
        else if (message.m_type == "Show_ui_CamBotten")
        {
            _instance.openPhotoCam(null);
        }
    }

    bool isOpenClearingPage = false;
    void IMessage.net_message(s_net_message message)
    {
       
    }

    /// <summary>
    /// Must be run through StartCoroutine. After time seconds it enables speakGui's StartGame
    /// child; Find returns null if that child is missing.
    /// </summary>
    public IEnumerator PlayerGiftsBehavior(float time = 0)
    {
        yield return new WaitForSeconds(time);

        speakGui.transform.Find("StartGame").gameObject.SetActive(true);
    }
}
