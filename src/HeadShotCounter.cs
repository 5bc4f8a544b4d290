using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows headshots made against the headshot target as "counter / total".
/// </summary>
public class HeadShotCounter : MonoBehaviour {
    int headShots;
    public Text killText;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
       headShots= Constants.headShots;
       killText.text =Constants.headShotsCounter +" / " + headShots;
    }

   
}
