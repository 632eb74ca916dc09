/* This monobehaviour is attached to all the loops
 * 1. Enabling collider inside the loop
 * 2. Disabling collider when a player is out of the loop
 */
using UnityEngine;

/// <summary>
/// Switches between the outer and inner edge colliders as the player enters or leaves the loop.
/// </summary>
public class Loop : MonoBehaviour
{
    public EdgeCollider2D ColliderIN;
    public EdgeCollider2D ColliderOUT;
    public BoxCollider2D TriggerIN;
    public BoxCollider2D TriggerOUT;
    public BoxCollider2D TriggerUP;

    // Use this for initialization
    void Start()
    {
    }

    void Awake()
    {
        // All the references are taken during awake and cached
        ColliderOUT = GetComponent<EdgeCollider2D>();
        // GetComponentsInChildren also returns this object's own collider, so the name check is
        // what picks out the child "LoopIN".
        EdgeCollider2D[] edges = GetComponentsInChildren<EdgeCollider2D>();
        foreach (EdgeCollider2D edge in edges)
        {
            if (edge.gameObject.name == "LoopIN")
            {
                ColliderIN = edge;
                break;
            }
        }
        BoxCollider2D[] boxes = GetComponentsInChildren<BoxCollider2D>();
        foreach (BoxCollider2D box in boxes)
        {
            // Child names must match exactly. A trigger that is not found stays null, and Update
            // reads all three.
            if (box.gameObject.name == "TriggerIN")
            {
                TriggerIN = box;
            }
            else if (box.gameObject.name == "TriggerOUT")
            {
                TriggerOUT = box;
            }
            else if (box.gameObject.name == "TriggerUP")
            {
                TriggerUP = box;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Enabling and disabling collider if player is inside the loop bounds
        if (GameManager.Instance.PlayerInsideBounds(TriggerIN.bounds))
        {
            ColliderOUT.enabled = false;
            ColliderIN.enabled = true;
        }
        else if (GameManager.Instance.PlayerInsideBounds(TriggerOUT.bounds) ||
            GameManager.Instance.PlayerInsideBounds(TriggerUP.bounds))
        {
            ColliderOUT.enabled = true;
            ColliderIN.enabled = false;
        }
    }
}
