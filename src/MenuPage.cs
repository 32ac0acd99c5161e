using UnityEngine;

public class MenuPage : MonoBehaviour
{
    public MenuPages id;

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
