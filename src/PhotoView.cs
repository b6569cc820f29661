/*
 * Displays a captured photo. "bt_seve" saves the texture through PhotoManager, reopens the photo
 * camera, hides this view and destroys the texture. "close" does the same steps without saving.
 */
using UnityEngine;
using Data;

public class PhotoView : MonoBehaviour {

    public UITexture m_tex;
    

    public void ShowPhoto(Texture2D photo)
    {
        // A null photo leaves the previous texture in place.
        if (photo != null)
        {
            m_tex.mainTexture = photo;

        }
        
    }

    public void SetGiftPhoto(Texture photo) 
    {
    }

    void click(GameObject obj) 
    {

        if (obj.name == "bt_seve")
        {

            // The save runs before the texture is destroyed below.
            PhotoManager._instance.SaveAccountDataToPhoto(m_tex.mainTexture as Texture2D);

            PhotoManager._instance.openPhotoCam(null);
            

            gameObject.SetActive(false);
            Destroy(m_tex.mainTexture);

        }
        else if (obj.name == "close")
        {


            PhotoManager._instance.openPhotoCam(null);

            gameObject.SetActive(false);
            Destroy(m_tex.mainTexture);

        }

    }
}
