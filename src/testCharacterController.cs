using UnityEngine;

public class testCharacterController : MonoBehaviour
{
    public CharacterController character;
    public Vector3 direction = Vector3.zero;
    // Use this for initialization
    void Start ()
    {
        character = GetComponent<CharacterController>();

    }
	
    // Update is called once per frame
	void Update ()
	{
        // Adds a downward acceleration of 13 units per second squared to the stored velocity.
        direction.y -= 13.0f * Time.deltaTime;
        // Move takes a displacement, so the velocity is scaled by the frame time.
        character.Move(direction * Time.deltaTime);
        Debug.Log("character " + character.isGrounded);
	}
    public void test()
    {

    }
}
