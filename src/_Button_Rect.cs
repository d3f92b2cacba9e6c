/*
 * Rectangular button that hit-tests with an axis-aligned box around its position, sized from its
 * rect and world scale.
 */
using UnityEngine;

public class _Button_Rect : _Button
{
    float RectX = 0f;
    float RectY = 0f;

    protected override void Start()
    {
        var Diagonals = Rect.rect.max - Rect.rect.min;
        Diagonals.x *= Rect.lossyScale.x;
        Diagonals.y *= Rect.lossyScale.y;

        RectX = Diagonals.x / 2f;
        // Half extents; for example, a 300 by 100 rect at scale 1 accepts offsets up to 150 and
        // 50. Rotation is not taken into account.
        RectY = Diagonals.y / 2f;
    }

    protected override bool CheckIn(Vector2 touch)
    {
        Vector2 middle = touch - (Vector2)Rect.position;
        if (Mathf.Abs(middle.x) > RectX) return false;
        if (Mathf.Abs(middle.y) > RectY) return false;
        return true;
    }
}
