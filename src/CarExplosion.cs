using UnityEngine;

/// <summary>
/// Marks a car that blows up after enough shots; PlayerController counts the hits here.
/// </summary>
public class CarExplosion : MonoBehaviour
{
    public int carHitCounter;
}
