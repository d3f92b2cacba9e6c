using UnityEngine;

public class _MainScene_3_Option : MonoBehaviour
{
    public GameObject Tutorial;

    public void MenuExit()
    {
        gameObject.SetActive(false);
    }
}
