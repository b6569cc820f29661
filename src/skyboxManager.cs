/*
 * Keeps a single registered skybox holder whose changeBox swaps the skybox: it loads a prefab from
 * Resources under app/skybox/ and, only if found, clears m_root's children and parents a fresh
 * instance there at zero position and unit scale.
 */
using UnityEngine;
/// <summary>
/// 天空盒管理类
/// </summary>
public class SkyboxManager : MonoBehaviour
{

    public GameObject m_root;
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            Destroy(this.gameObject);
            _instance = null;
        }
    }
    public static SkyboxManager _instance = null;
    /// <summary>
    /// 改变预制天空盒
    /// </summary>
    /// <param name="name"></param>
    public void changeBox(string name)
    {
        GameObject prefab = Resources.Load("app/skybox/" + name) as GameObject;
        // A missing prefab leaves the current skybox untouched.
        if (prefab == null)
            return;
        sys._instance.remove_child(m_root);
        GameObject pro_object = UnityEngine.Object.Instantiate(prefab);
        pro_object.transform.parent = m_root.transform;
        pro_object.transform.localPosition = Vector3.zero;
        pro_object.transform.localScale = Vector3.one;
        pro_object.SetActive(true);
    }
}
