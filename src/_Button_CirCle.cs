/*
 * Circular button that hit-tests by distance from its position and can pulse its own scale between
 * 1 and 1.2 while idle.
 */
using UnityEngine;

public class _Button_CirCle : _Button
{
    float Radius = 0f;

    public bool isPlayButton = false;
    bool isIncrease = true;

    protected override void Start()
    {
        if (Rect == null) Rect = GetComponent<RectTransform>();
        // Radius is half the width in world scale, using only the x scale; for example, a width of
        // 200 at lossyScale 0.5 gives 50.
        Radius = Rect.lossyScale.x * Rect.rect.width / 2f;
    }

    protected override bool CheckIn(Vector2 touch)
    {
        // Points exactly on the circle edge count as inside.
        if ((touch - (Vector2)Rect.position).magnitude > Radius) return false;
        return true;
    }

    protected override void Update()
    {
        base.Update();
        Update_IsPlayButton();
    }

    /// <summary>
    /// Grows or shrinks by 0.2 per second, so each leg from 1 to 1.2 or back takes about one
    /// second. The pulse pauses while pressed, and because Start runs every frame the radius
    /// follows the pulse.
    /// </summary>
    void Update_IsPlayButton()
    {
        if (isPlayButton == false) return;
        if (isPress == true) return;

        if (isIncrease == true)
        {
            transform.localScale += Vector3.one * 0.2f * Time.deltaTime;

            if (transform.localScale.x >= 1.2f)
            {
                transform.localScale = Vector3.one * 1.2f;
                isIncrease = false;
            }
        }
        else
        {
            transform.localScale -= Vector3.one * 0.2f * Time.deltaTime;

            if (transform.localScale.x <= 1f)
            {
                transform.localScale = Vector3.one;
                isIncrease = true;
            }
        }
    }
}
