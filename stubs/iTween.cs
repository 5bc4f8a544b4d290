// A small working replacement for the iTween plug-in: only the camera fade that the scripts call.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    float amount, fadeTime = 1f;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>The full-screen fade overlay, an Image whose alpha is its opacity; made once a scene.</summary>
    public static GameObject CameraFadeAdd()
    {
        GameObject fade = GameObject.Find("iTween Camera Fade");
        if (fade == null)
        {
            fade = new GameObject("iTween Camera Fade");
            fade.AddComponent<Image>().color = Color.clear;
            fade.AddComponent<iTween>();
        }
        return fade;
    }

    /// <summary>Sets the overlay to args "amount" and fades it to clear over args "time" seconds (1 when absent).</summary>
    public static void CameraFadeFrom(Hashtable args)
    {
        iTween fade = CameraFadeAdd().GetComponent<iTween>();
        fade.amount = (float)args["amount"];
        fade.fadeTime = args.ContainsKey("time") ? (float)args["time"] : 1f;
        fade.GetComponent<Image>().color = new Color(0f, 0f, 0f, fade.amount);
    }

    void Update()
    {
        Image overlay = GetComponent<Image>();
        Color c = overlay.color;
        c.a = Mathf.Clamp01(c.a - amount * Time.deltaTime / fadeTime);
        overlay.color = c;
    }
}
