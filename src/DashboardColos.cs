using UnityEngine;

public class DashboardColos : MonoBehaviour
{
    // The panel starts closed; the options menu opens it.
    public void Awake()
    {
        gameObject.SetActive(false);
    }
}
