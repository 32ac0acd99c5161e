public enum MenuPages
{
    MainPage,
    InGamePage
}
