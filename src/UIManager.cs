using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance { get; private set; }

    public MenuPages currentPageId { get; private set; }

    [SerializeField]
    private List<MenuPage> pages;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        OpenPage(MenuPages.MainPage);
    }

    public void OpenPage(MenuPages _pageId)
    {
        pages.Find(page => page.id == currentPageId).Hide();
        currentPageId = _pageId;
        pages.Find(page => page.id == _pageId).Show();
    }
}
