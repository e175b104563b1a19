// Stand-in for Turn_Move (a small asset-store script): turns its object every frame.
using UnityEngine;

/// <summary>Turns the object by TurnY degrees a second around the Y axis, the world's if World, else its own.</summary>
public class Turn_Move : MonoBehaviour
{
    public float TurnY;
    public bool World;

    private void Update()
    {
        transform.Rotate(0f, TurnY * Time.deltaTime, 0f, World ? Space.World : Space.Self);
    }
}
