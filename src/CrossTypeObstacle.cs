/*
 * Rotating obstacle that spins a fixed amount on every physics step. When the player touches it,
 * it reports the touch to the level controller with true.
 */
using UnityEngine;

class CrossTypeObstacle : ObstacleController
{
    public float rotateSpeed = 0.6f;
    public bool rotateRight = true;

    private Vector3 lastRotation;

    protected override void OnStart()
    {
        // A positive z rotation in Unity turns counterclockwise, so the speed is negated to spin
        // clockwise.
        if (rotateRight)
        {
            rotateSpeed = -rotateSpeed;
        }
    }

    protected override void DoTypicalAction(Collision2D coll)
    {
        baseLevelController.TouchedHandler(true);
    }

    protected override void ChildUpdate()
    {
        transform.Rotate(new Vector3(0, 0, rotateSpeed));
    }

    /// <summary>
    /// Saves the rotation and zeroes it, so the base class's Translate, done in local space, moves
    /// along the unrotated direction; OnRotation puts the saved angle back afterward.
    /// </summary>
    protected override void OffRotation()
    {
        lastRotation = transform.rotation.eulerAngles;
        transform.rotation = Quaternion.Euler(Vector3.zero);
    }

    protected override void OnRotation()
    {
        transform.rotation = Quaternion.Euler(lastRotation);
    }
}
