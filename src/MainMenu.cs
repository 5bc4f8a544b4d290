using UnityEngine;

/// <summary>
/// Main menu; the level select's Back clears hzapp on its way here.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public static bool hzapp;
}
