using UnityEngine;
using System.IO;

public class AlbumShow : MonoBehaviour
{

    //相册显示界面
    //一个图片对象
    public UITexture m_photo;
    //图片界面的时间
    public UILabel m_time;
    public GameObject m_Mask;
    //图片的路径 
    /// <summary>
    /// 每一张图片实体携带路径信息
    /// </summary>
    private string m_photoPath;
    private Vector3 pos;
    //相册的大小
    private Vector2 m_photoSize;
    private int viveHeight;
    private Texture2D tx;

    private string m_value;

    void Start()
    {
        viveHeight = (int)sys._instance.m_phoneViewHegith;
    }
    void click(GameObject obj)
    {
        HoldingPageManager._instance.m_albumShaer.ShowAlbumMessage(m_photo.mainTexture,m_value, m_Mask.activeSelf);
    }
    /// <summary>
    /// 把相册中的图片读取到当前事例中
    /// </summary>
    /// <param name="path"></param>
    public void InitData(string path, Vector3 pos, Vector2 photoSize)
    {
        this.pos = pos;
        //把图片路径存储到实例对象中
        m_photoPath = path;

        // The date text is taken from the file name: the part after the first '_', with '-' turned
        // into '/', up to the next '_'. For example, "x_a-b-c_y" gives "a/b/c".
        path = path.Substring(path.IndexOf('_') + 1);
        path = path.Replace('-', '/');
        m_time.text = path.Split('_')[0];
        m_photo.height = (int)(m_photo.width * (photoSize.y / photoSize.x));
        m_photoSize = photoSize;
        tx = new Texture2D((int)m_photoSize.x, (int)m_photoSize.y);
    }
    public void InitData(s_t_value data, Vector2 photoSize)
    {
        m_photo.height = (int)(m_photo.width * (photoSize.y / photoSize.x));
        m_photoSize = photoSize;
        string key = "collection" + data.key;
        // Unlocked photos show their unlock date and no mask. Locked ones show the mask, the
        // unlock prompt and the value_0 text for the viewer.
        if (PlayerPrefs.HasKey(key))
        {
            m_value = string.Empty;
            m_Mask.SetActive(false);
            m_time.text = ManagerCtrl._instance.GetGameDate(PlayerPrefs.GetInt(key + "_time")).ToString("yyyy/MM/dd");
        }
        else
        {
            m_value = data.value_0;
            m_Mask.SetActive(true);
            m_time.text = game_data._instance.get_t_language("label_confirmToUnlock02");
        }
           
        m_photo.mainTexture = Resources.Load("album/" + data.key) as Texture;
    }
    /// <summary>
    /// 控制相册的显示控制 节约资源
    /// </summary>
    public void ShowPhotoGui(float PosY)
    {

        // The image is loaded only while it is inside the visible band, which runs from 300 units
        // above it down to one screen height below. Outside that band the texture is released, and
        // made anew when the photo comes back.
        if (PosY - viveHeight < pos.y && PosY > pos.y - 300)
        {
            if (tx == null)
                tx = new Texture2D((int)m_photoSize.x, (int)m_photoSize.y);
            byte[] tem = getImageByte(m_photoPath);
            tx.LoadImage(tem);
            m_photo.mainTexture = tx;
            tem = null;
        }
        else
        {
            m_photo.mainTexture = null;
            Destroy(tx);
        }

    }
    static byte[] getImageByte(string imagePath)
    {
        FileStream files = new FileStream(imagePath, FileMode.Open);
        byte[] imgByte = new byte[files.Length];
        files.Read(imgByte, 0, imgByte.Length);
        files.Close();
        return imgByte;
    }

}
