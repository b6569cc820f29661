using UnityEngine;

/// <summary>
/// The face sliders page.
/// </summary>
public class editRoles_gui : MonoBehaviour
{
    public void openEditRoles(GameObject callTarget)
    {
    }
}
