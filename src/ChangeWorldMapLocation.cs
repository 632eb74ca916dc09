/*
 * Releasing the mouse over this object moves the world map to Location unless Locked is set.
 */
using UnityEngine;

public class ChangeWorldMapLocation : MonoBehaviour
{
    public bool Locked = false;
    public WorldMap.eLocation Location;

    public void OnMouseDown()
    {
    }

    public void OnMouseUp()
    {
        if (!Locked)
            GameManager.Instance.GoToWorldMapLocation(this.Location);
    }
}
