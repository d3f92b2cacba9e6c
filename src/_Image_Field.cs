/*
 * Skin switch for a set of child objects: _SetImage activates only the child at the given index
 * and deactivates the rest.
 */
using UnityEngine;

public class _Image_Field : _Image
{
    [SerializeField] GameObject[] Child_Fields;

    public override void _SetImage(int Index)
    {
        if (Type == Type_Skin.No) return;

        for (int i = 0; i < Child_Fields.Length; i++)
        {
            Child_Fields[i].SetActive(false);
        }

        // Index must be within Child_Fields. Activating after the loop keeps the chosen child
        // active even though the loop just turned it off.
        Child_Fields[Index].SetActive(true);
    }
}
