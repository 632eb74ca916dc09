/*
 * Converts a RectTransform's position and scaled size into a screen rect whose origin is top-left,
 * flipping Y against Screen.height.
 */
using UnityEngine;

public class UIUtils
{

    public static Rect RectTransformToScreenSpace(RectTransform transform)
    {

        Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);

        Rect rect = new Rect(transform.position.x, Screen.height - transform.position.y, size.x, size.y);

        rect.x -= (transform.pivot.x * size.x);
        rect.y -= ((1.0f - transform.pivot.y) * size.y);

        return rect;

    }

}
