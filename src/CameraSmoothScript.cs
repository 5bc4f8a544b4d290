/*
 * Runs an opening camera sequence. On start it clears the shared anim flag and fades the camera
 * in. Six seconds later it fades again, sets the flag and switches on the GameController's player,
 * UI, HUD camera, minimap, player controls and joystick. It then deactivates its own object. A
 * second handler does a shorter version of the same switch-on, with no wait.
 */
using System.Collections;
using UnityEngine;

public class CameraSmoothScript : MonoBehaviour
{
    public Transform[] path;

    /// <summary>
    /// Each line looks up an object named "GameController" that carries a GameController component.
    /// If no such object is in the scene, the first lookup throws and the remaining objects stay
    /// off.
    /// </summary>
    private IEnumerator AnimFinish()
    {
        yield return new WaitForSeconds(6f);
        iTween.CameraFadeAdd();
        iTween.CameraFadeFrom(iTween.Hash("amount", 0.4f));
        Constants.anim = true;
        UnityEngine.GameObject.Find("GameController").GetComponent<GameController>().Player.SetActive(true);
        UnityEngine.GameObject.Find("GameController").GetComponent<GameController>().UI.SetActive(true);
        UnityEngine.GameObject.Find("GameController").GetComponent<GameController>().HudCamera.SetActive(true);
        UnityEngine.GameObject.Find("GameController").GetComponent<GameController>().minimap.SetActive(true);
        UnityEngine.GameObject.Find("GameController").GetComponent<GameController>().PlayerControls.SetActive(true);
        UnityEngine.GameObject.Find("GameController").GetComponent<GameController>().joyStick.SetActive(true);
        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// Switches on only the UI, HUD camera, player and minimap, leaving player controls and
    /// joystick untouched, then hides this object.
    /// </summary>
    private void onCompleteAnimation()
    {
        Constants.anim = true;
        iTween.CameraFadeAdd();
        iTween.CameraFadeFrom(iTween.Hash("amount", 0.4f));
        UnityEngine.GameObject.Find("GameController").GetComponent<GameController>().UI.SetActive(true);
        UnityEngine.GameObject.Find("GameController").GetComponent<GameController>().HudCamera.SetActive(true);
        UnityEngine.GameObject.Find("GameController").GetComponent<GameController>().Player.SetActive(true);
        UnityEngine.GameObject.Find("GameController").GetComponent<GameController>().minimap.SetActive(true);
        base.gameObject.SetActive(false);
    }

    private void Start()
    {
        // anim reads false for the whole six-second wait and turns true only once the sequence
        // finishes.
        Constants.anim = false;
        iTween.CameraFadeAdd();
        iTween.CameraFadeFrom(iTween.Hash("amount", 0.4f));
        base.StartCoroutine(this.AnimFinish());
    }

    private void Update()
    {
    }
}
