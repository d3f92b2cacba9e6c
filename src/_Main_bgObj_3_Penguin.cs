using UnityEngine;

/// <summary>
/// Slides from Posi_Sliding to Posi_Diving at Speed, then destroys itself so the next one spawns.
/// </summary>
public class _Main_bgObj_3_Penguin : _Main_BackgroundObject
{
    public float Speed = 1f;

    public Vector3 Posi_Sliding;
    public Vector3 Posi_Diving;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, Posi_Diving, Speed * Time.deltaTime);
        if (transform.position == Posi_Diving)
            Destroy(gameObject);
    }
}
