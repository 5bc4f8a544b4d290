/*
 * Tracks player health as a hit counter seeded from the slider, flashes a damage overlay that then
 * fades each frame, and asks the GameController to fail the game when health reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
	private int i;
	public int startingHealth;
	public Image damageImage;
	public Color flashColor = new Color32 (255, 1, 1, 200);
	public float flashSpeed = 1f;
	public bool damaged;
	public Slider healthSlider;
	public static PlayerHealth Instance;
	public bool dead;

	void Start ()
	{
		Instance = this;

		damaged = false;
		// Health starts at whatever value the slider holds in the scene, truncated to an int.
		startingHealth = (int)healthSlider.value;
		dead = false;
	}

	void Update ()
	{
		if(damaged == true)
		{
			healthSlider.value = startingHealth;
			damageImage.color = flashColor;
			damaged = false;
		}
		else
		{
			
			// Using Time.deltaTime*5 as the lerp factor fades the tint toward clear; at 60 fps
			// about 8% of the remaining colour goes each frame.
			damageImage.color = Color.Lerp(damageImage.color, Color.clear, Time.deltaTime*5);
		}

	}

	public void TakeDamage()
	{
		damaged = true;
		startingHealth--;
		// Death runs only on the hit that brings health to exactly zero.
		if(startingHealth == 0)
			Death();
	}

	void Death()
	{
      	 healthSlider.value= startingHealth;
		if (healthSlider.value == 0) {
			GameObject.Find("GameController").GetComponent<GameController>().GameFail();
		}
	}


}
