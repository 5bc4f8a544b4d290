/*
 * Holds game-wide state as static fields that scripts read and write directly, such as pause, game
 * over, firing and the intro flag anim. Start and Update are empty. Because the fields are static,
 * their values survive scene loads unless code resets them.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
    public static bool anim;
    public static bool blast;
    public static int cameraToggle;
    public static bool carActive;
    public static bool crosshairActive;
    public static int enemyCounter;
    public static int enemyPerLevel;
    public static bool firing;
    public static bool fire;
    /// <summary>
    /// gamepausedisable starts at 1 and Level at 1, and Steering_Flag starts true. objectiveText
    /// starts empty. The other fields start at zero, false or null.
    /// </summary>
    public static int gamepausedisable = 1;
    public static bool gamecomplete;
    public static bool gameover;
    public static bool gamepause;
    public static int Level = 1;
    public static int health;
    public static int headShots;
    public static int headShotsCounter;
    public static int ispause;
    public static string objectiveText = string.Empty;
    public static bool PlayerActive;
    public static string Player_Last_Unlock;
    public static bool reload;
    public static float senstivity = 1f;
    public static bool settingPressed;
    public static string SoundValue;
    public static bool flag;
    public static float Timing;
    public static bool Hit;
    public static int Sound_Impact;
    public static bool Steering_Flag = true;

    private void Start()
    {
    }

    private void Update()
    {
    }
}
