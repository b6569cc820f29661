/*
 * Hands out a pending item when the page is enabled and displays its icon and name. The id is
 * stored under the "produce" key, and the key is deleted after one use, so each stored id grants
 * one item.
 */
using UnityEngine;

public class StartGiftSharePage : MonoBehaviour
{
    public GameObject m_pack_res;
    public GameObject m_root;

    void OnEnable()
    {
        if (PlayerPrefs.HasKey("produce"))
        {
            // The key is read before it is deleted, so a re-enable with no new key shows nothing.
            show_type(PlayerPrefs.GetInt("produce"));
            PlayerPrefs.DeleteKey("produce");
        }
    }
    void show_type(int _Itemid)
    {
        m_pack_res.SetActive(true);
        // The icon path is "ui/icon/" plus the record's id, and the label text comes from the
        // record's language key.
        s_t_compose _s_item = game_data._instance.get_t_compose(_Itemid);
        m_pack_res.GetComponent<UITexture>().mainTexture = Resources.Load("ui/icon/" + _s_item.id) as Texture;
        m_pack_res.transform.Find("Sprite/Label").GetComponent<UILabel>().text = game_data._instance.get_t_language(_s_item.key);
        game_player._instance.add_item(_Itemid, 1);

    }
    void OnDestroy()
    {
        // Destroys the first PropSynthesisManager component found in the scene along with this
        // page's object.
        Destroy(FindObjectOfType<PropSynthesisManager>());
        Destroy(this.gameObject);
    }
}
