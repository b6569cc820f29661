using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bottom item strip of the makeup shop.
/// </summary>
public class ButtonExhibit : MonoBehaviour
{
    public void open_shop(List<sBoothTypes> boothType, int startType)
    {
    }

    public void close_shop()
    {
    }
}
