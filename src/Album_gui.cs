/*
 * Builds the album grid each time the object is enabled. show_type sizes the layout through init
 * and lays out slot positions row by row, enough for every album record plus every photo file
 * found on the device. It then creates a tile for each unlocked record, followed by a tile for
 * each file. File tiles subscribe their ShowPhotoGui to UpdatePhotoEvent, and Update raises that
 * event with the scroll root's y whenever the root moves or a refresh is flagged, so those tiles
 * load or release their images as they scroll. A progress bar and a percentage show the unlocked
 * records against all records.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class Album_gui : MonoBehaviour
{

    public GameObject m_pack_res;
    public GameObject m_root;
    public AlbumShaer m_albumShaer;
    /// <summary>
    /// Tiles per row, as set by init; show_type adds this many slots for each row.
    /// </summary>
    int m_HmaxCount = 0;
    //位置结点
    private List<Vector3> m_pos = new List<Vector3>();
    /// <summary>
    /// Horizontal step between tile columns. init replaces the 143 default.
    /// </summary>
    public float m_offsetX = 143f;
    public GameObject m_drag_view;
    //保存相册的路径
    List<string> filePaths = new List<string>();

    //图片组
    private Queue<PhotoData> allTex2d = new Queue<PhotoData>();
    private int texIndex = 0;
    /// <summary>
    /// 相片的大小
    /// </summary>
    private Vector2 m_photoSize;
    private string m_kaca = string.Empty;
    public static Album_gui _instance;
    public GameObject m_schedule;
    public GameObject m_scheduleNum;
    /// <summary>
    /// Last root y sent to the tiles. Update compares against it to detect scrolling, and isUpdate
    /// forces one send after show_type even when nothing has moved.
    /// </summary>
    private float pos = 0f;
    private bool isUpdate = false;
    //定义刷新相片的回调函数，用于滑轮滑动传值
    private delegate void UpdatePhotoGui(float Pos);
    /// <summary>
    /// Holds the ShowPhotoGui of each file tile. show_type sets it to null before rebuilding, so
    /// handlers from the previous build are dropped.
    /// </summary>
    event UpdatePhotoGui UpdatePhotoEvent;

    void Awake()
    {
        _instance = this;
    }

    void OnEnable()
    {
        show_type();
    }
    /// <summary>
    /// 查看予期资源文件是否被销毁
    /// </summary>
    void OnDisable()
    {
        // show_type adds tiles to m_root without removing any, so this call on disable is what
        // comes between two builds.
        sys._instance.remove_child(m_root);
        GC.Collect();
    }
    void OnDestroy()
    {
        filePaths.Clear();
    }
    void OnClick(GameObject obj)
    {
        if (obj.name == string.Empty)
        {
            return;
        }
    }
    void LoadPhotoDateList()
    {

    }
    /// <summary>
    /// 加载存储在手机内的图片文件
    /// </summary>
    void LoadPhotoPath()
    {
        // Only files whose names start with Girl are picked up. Nothing is added on a platform
        // other than Android, iPhone or the Windows editor, or on Android when the folder is
        // missing.
        string filter = "Girl*";
        if (Application.platform == RuntimePlatform.Android)
        {
            string dirs2 = "/sdcard/DCIM/Girl";
            if (!Directory.Exists(dirs2))
            {
                return;
            }
            string[] string2 = Directory.GetFiles(dirs2, filter);
            for (int i = 0; i < string2.Length; i++)
            {
                filePaths.Add(string2[i]);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string dirs = Application.persistentDataPath;
            string[] tem = Directory.GetFiles(dirs, filter);
            for (int i = 0; i < tem.Length; i++)
            {
                filePaths.Add(tem[i]);
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            string dirs = Application.dataPath + "/../";
            string[] tem = Directory.GetFiles(dirs, filter);
            for (int i = 0; i < tem.Length; i++)
            {
                filePaths.Add(tem[i]);
            }
        }
    }

    /// <summary>
    /// The photos in view load their images when the list is shown and when it scrolls.
    /// </summary>
    void Update()
    {
        // The event fires only while at least one file tile is subscribed, and then only on a
        // flagged refresh or on any change in the root's y.
        if (UpdatePhotoEvent != null && (isUpdate || pos != m_root.transform.localPosition.y))
        {
            isUpdate = false;
            pos = m_root.transform.localPosition.y;
            UpdatePhotoEvent(pos);
        }
    }

    void Start()
    {
        float viewWid = sys._instance.m_phoneViewWid;
        //根据手机的窗口调节panel的属性
        float viewHeight = 847.24f - 13f;
        float panelx = (viewHeight) * -0.5f;
        m_root.GetComponent<UIPanel>().SetRect(0f, panelx, viewWid, viewHeight);
    }


    void init()
    {
        float viewWid = sys._instance.m_phoneViewWid;
        //相片的大小
        m_photoSize.x = viewWid / 5f;
        m_photoSize.y = sys._instance.m_phoneViewHegith / 5f;
        //拖动面板


        if ((viewWid / 960f) <= 0.5f)
        {
            m_root.transform.localPosition = new Vector3((-(viewWid - 2 * 10) / 2), -20f, 0);
            m_root.GetComponent<UIPanel>().clipOffset = new Vector2((viewWid - 2 * 10) * 0.5f, 0);
        }
        else
        {
            m_root.transform.localPosition = new Vector3((-viewWid / 2) + 10 + 8f, -20f, 0);
            m_root.GetComponent<UIPanel>().clipOffset = new Vector2((viewWid - 2 * 10) * 0.5f, 0);
        }

       

        m_drag_view.transform.localPosition = new Vector3((-(viewWid - 2 * 10) / 2), m_root.transform.localPosition.y, 0);
        int m_dragWid = (int)(viewWid - 10 - 10);
        int m_dragHeight = 835;
        m_drag_view.GetComponent<UISprite>().width = m_dragWid;
        m_drag_view.GetComponent<UISprite>().height = m_dragHeight;
        m_drag_view.GetComponent<BoxCollider>().size = new Vector2(m_dragWid, m_dragHeight);
        m_drag_view.GetComponent<BoxCollider>().center = new Vector2(m_dragWid / 2, m_dragHeight / -2);
        // The leftover width is shared among the columns using integer division. For a view 720
        // wide, the drag width is 700, giving 700/145 = 4 per row, and the step is 145 +
        // (700-572)/4 = 177.
        m_HmaxCount = m_dragWid / 145;
        m_offsetX = 145 + ((m_dragWid - (m_HmaxCount * 143)) / m_HmaxCount);

    }
    void show_type()
    {
        // Stopping any SpringPanel keeps an earlier spring motion from moving the root while the
        // layout is reset.
        if (m_root.GetComponent<SpringPanel>() != null)
        {
            m_root.GetComponent<SpringPanel>().enabled = false;
        }
        UpdatePhotoEvent = null;
        //刷新列表
        init();

        int iNum = 0;
        m_pos.Clear();

        // 需要实列化的列表
        List<s_t_value> item = game_data._instance.get_t_Album();
        // The photos saved by the photo mode follow the unlocked entries.
        filePaths.Clear();
        LoadPhotoPath();
        //位置信息计算
        int row = 0;
        int slotCount = 0;
        // Slots are added one full row at a time, so up to m_HmaxCount-1 positions go unused. For
        // example, 10 entries with 4 per row give 3 rows and 12 slots, with rows 245 apart
        // starting at y = -30.
        while (slotCount < item.Count + filePaths.Count)
        {

            for (int j = 0; j < m_HmaxCount; j++)
            {
                m_pos.Add(new Vector3(m_offsetX * j, -245 * row - 30, 0f));
                slotCount++;
            }
            row++;
        }
            //将列表中item相册进行实列化               
            for (int iIt = 0; iIt < item.Count; iIt++)
        {
            string key = "collection" + item[iIt].key;
            // Records without a collection key are not shown, so iNum counts only unlocked
            // records, and the file tiles start at the next free slot.
            if(!PlayerPrefs.HasKey(key))
            {
                continue;
            }
            GameObject tem = UnityEngine.Object.Instantiate(m_pack_res) as GameObject;
            tem.name = item[iIt].id.ToString();
            tem.transform.parent = m_root.transform;
            tem.transform.localPosition = m_pos[iNum];
            tem.transform.localScale = new Vector3(1, 1, 1);
            tem.transform.localEulerAngles = new Vector3(0, 0, 0);
            tem.SetActive(true);
            tem.transform.GetComponent<AlbumShow>().InitData(item[iIt],m_photoSize);
            //产生一定的弹跳运动
            int iQue = iNum / m_HmaxCount;
            // Only tiles in the first four rows get the rise-and-fade, and each one starts 0.1 s
            // after the one before.
            if (iQue < 4)
            {
                sys._instance.add_pos_anim(tem, 0.6f, new Vector3(0f, 100f, 0f), iNum * 0.1f);
                sys._instance.add_alpha_anim(tem, 0.6f, 0f, 1f, iNum * 0.1f);
            }
            iNum++;
        }
        for (int i = 0; i < filePaths.Count; i++)
        {
            GameObject tem = UnityEngine.Object.Instantiate(m_pack_res) as GameObject;
            tem.transform.parent = m_root.transform;
            tem.transform.localPosition = m_pos[iNum + i];
            tem.SetActive(true);
            tem.transform.GetComponent<AlbumShow>().InitData(filePaths[i], m_pos[iNum + i], m_photoSize);
            // Only file tiles subscribe; record tiles get their texture once, in InitData.
            UpdatePhotoEvent += tem.transform.GetComponent<AlbumShow>().ShowPhotoGui;
        }
        Resources.UnloadUnusedAssets();
        // The bar width and the label both use unlocked records over all records. For example, 3
        // of 12 gives a quarter of the parent's width and 25%.
        m_schedule.GetComponent<UISprite>().width = (int)(m_schedule.transform.parent.GetComponent<UISprite>().width
            * ((float)iNum / (float)item.Count));
        m_scheduleNum.GetComponent<UILabel>().text = Mathf.RoundToInt(((float)iNum / (float)item.Count) * 100) + "%";
        StartCoroutine(ManagerCtrl._instance.DelayFunc(0.2f, () => {
            sys._instance.play_sound("sound/Others/Page Jump-1");
        }));
        // With pos equal to the current y, Update would see no movement, so isUpdate forces the
        // first load of the visible file tiles on the next frame.
        pos = m_root.transform.localPosition.y;
        isUpdate = true;
    }

}

internal class PhotoData
{
    public string path;
    public Texture2D Tex;

    public PhotoData(string path, Texture2D Tex)
    {
        this.path = path;
        this.Tex = Tex;
    }
}
