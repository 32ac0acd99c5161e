using UnityEngine;

/// <summary>
/// Player progress, kept in PlayerPrefs.
/// </summary>
public class UserData
{
    public int Score
    {
        get { return PlayerPrefs.GetInt("Score"); }
        set { PlayerPrefs.SetInt("Score", value); }
    }

    public int BestScore
    {
        get { return PlayerPrefs.GetInt("BestScore"); }
        set { PlayerPrefs.SetInt("BestScore", value); }
    }

    public bool IsPremium
    {
        get { return PlayerPrefs.GetInt("IsPremium") == 1; }
        set { PlayerPrefs.SetInt("IsPremium", value ? 1 : 0); }
    }
}
