/*
 * Shows one photo in a pop-up viewer. Each ShowAlbumMessage overload opens the panel and fills
 * m_photo and the caption, taking the image from a given texture, from a Resources entry keyed by
 * an album record, or from an image file read from disk. The record overload also writes the
 * PlayerPrefs keys "collection"+key and "collection"+key+"_time", which AlbumShow and Album_gui
 * read to decide which entries count as unlocked. OnEnable slides and fades the two buttons in and
 * plays a sound after 0.2 s. click works by the clicked object's name: it either closes the panel
 * and drops its texture, or hides the share and save buttons.
 */
using UnityEngine;
using System;
using System.IO;

public class AlbumShaer : MonoBehaviour
{
    //相片的图片
    public UITexture m_photo;
    //相片图片注释
    public UILabel m_data;
    public GameObject BackDock;
    public GameObject bt_share;
    public GameObject bt_seve;

    public GameObject m_lock;
    //弹出界面
    void OnEnable()
    {
        sys._instance.add_pos_anim(bt_share, 0.5f, new Vector3(100f, 0f,0), 0.05f);
        sys._instance.add_alpha_anim(bt_share, 0.5f, 0.1f, 1f, 0f);

        sys._instance.add_pos_anim(bt_seve, 0.5f, new Vector3(100f, 0f, 0), 0.05f);
        sys._instance.add_alpha_anim(bt_seve, 0.5f, 0.1f, 1f, 0f);
        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, () => {
            sys._instance.play_sound("sound/Others/Page Jump-1");
        }));

    }
    void click(GameObject obj)
    {
        if (obj.name == "close")
        {
            // Clearing the texture before the collect removes this panel's reference to the photo
            // it was showing.
            gameObject.SetActive(false);
            m_photo.mainTexture = null;
            //清理垃圾
            GC.Collect();
        }
        else if (obj.name == "bt_share")
        {
            // Share shows BackDock and hides both buttons, while save only hides both buttons.
            BackDock.SetActive(true);
            obj.SetActive(false);
            transform.Find("bt_seve").gameObject.SetActive(false);
        }
        else if (obj.name == "bt_seve")
        {
            obj.SetActive(false);
            transform.Find("bt_share").gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// 展示图片的信息
    /// </summary>
    /// <param name="tx">图片信息</param>
    /// <param name="lan">图片注释</param>
    public void ShowAlbumMessage(Texture tx, string lan)
    {
        gameObject.SetActive(true);
        m_photo.mainTexture = tx;
        tx = null;
        m_data.text = game_data._instance.get_t_language(lan);
    }
    public void ShowAlbumMessage(Texture tx, string lan,bool isLock)
    {
        gameObject.SetActive(true);
        m_photo.mainTexture = tx;
        tx = null;
        m_data.text = game_data._instance.get_t_language(lan);
        m_lock.SetActive(isLock);
    }
    public bool ShowAlbumMessage(s_t_value data)
    {
        // The viewer opens only while the training page GUI is active in the hierarchy and the
        // saved NewTrainGameInitValue equals 4. Otherwise nothing changes, and false tells the
        // caller that the viewer did not open.
        if (TrainMainPage._instance.m_gui.activeInHierarchy && PlayerPrefs.GetInt("NewTrainGameInitValue") == 4)
        {
            m_lock.SetActive(false);
            gameObject.SetActive(true);
            m_photo.mainTexture = Resources.Load("album/" + data.key) as Texture;
            m_data.text = game_data._instance.get_t_language(data.value_1);
            string str = "collection" + data.key;
            // Setting this key is what unlocks the entry, since Album_gui skips records without
            // it. The _time value is the DaysOfGameOperation count, which AlbumShow turns back
            // into a date.
            PlayerPrefs.SetInt(str, 1);
            PlayerPrefs.SetInt(str + "_time", PlayerPrefs.GetInt("DaysOfGameOperation"));
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 把存储的图片路径赋予给相片容器
    /// </summary>
    /// <param name="path"></param>
    public void ShowAlbumMessage(string path)
    {
        gameObject.SetActive(true);
        // The texture starts at the widget's size, and LoadImage then replaces both its size and
        // its contents with the decoded file.
        Texture2D texture2d = new Texture2D(m_photo.width, m_photo.height);
        texture2d.LoadImage(getImageByte(path));
        m_photo.mainTexture = texture2d;
        texture2d = null;
    }

    /// <summary>
    /// 读取图片转换成二进制 
    /// </summary>
    /// <param name="imagePath"></param>
    /// <returns></returns>
    static byte[] getImageByte(string imagePath)
    {
        // The whole file goes into a buffer sized to the file length in a single Read call, and
        // FileMode.Open throws if the path does not exist.
        FileStream files = new FileStream(imagePath, FileMode.Open);
        byte[] imgByte = new byte[files.Length];
        files.Read(imgByte, 0, imgByte.Length);
        files.Close();
        return imgByte;
    }

}
