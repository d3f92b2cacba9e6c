using UnityEngine;

/// <summary>
/// Moves from one point to the other at Speed, then destroys itself so the next one spawns.
/// </summary>
public class _Main_bgObj_2_Dock : _Main_BackgroundObject
{
    public float Speed = 1f;

    Vector3 Posi_End;
    bool isMoving = false;

    public void _0_TwoPointSet(Vector3 start, Vector3 end)
    {
        transform.position = start;
        Posi_End = end;
        isMoving = true;
    }

    void Update()
    {
        if (isMoving == false) return;

        transform.position = Vector3.MoveTowards(transform.position, Posi_End, Speed * Time.deltaTime);
        if (transform.position == Posi_End)
        {
            isMoving = false;
            Destroy(gameObject);
        }
    }
}
