using UnityEngine;

/// <summary>
/// A ball's state. It counts as moving while its body has a velocity.
/// </summary>
public class Circle : MonoBehaviour
{
    public CircleStates state = CircleStates.COIN;

    public bool IsMoving()
    {
        return GetComponent<Rigidbody2D>().velocity.magnitude > 0;
    }
}
