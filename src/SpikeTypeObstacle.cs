/*
 * Spike obstacle that spins and pulses in size on every physics step and reports true to the level
 * controller when the player touches it. Its bouncing and turning on arrows come from the base
 * class, keyed on the Spike tag rather than on this type.
 */
using UnityEngine;

public class SpikeTypeObstacle : ObstacleController
{
    protected bool upscale = true;

    public float actualScale = 0.6f;
    public float growSize = 0.15f;
    public float rotateSpeed = 0.6f;

    private Vector3 lastRotation;

    protected override void OnStart(){}

    protected override void DoTypicalAction(Collision2D coll)
    {
        baseLevelController.TouchedHandler(true);
    }

    protected override void ChildUpdate()
    {
        // Spins clockwise by rotateSpeed degrees per step while the scale pulses between
        // actualScale and actualScale + growSize in 0.002 steps, e.g. 75 steps each way, about 1.5
        // s at 50 steps per second.
        transform.Rotate(new Vector3(0, 0, -rotateSpeed));
        if (transform.localScale.x < actualScale)
        {
            upscale = true;
        }
        else if (transform.localScale.x >= actualScale + growSize)
        {
            upscale = false;
        }

        if (upscale)
        {
            transform.localScale += new Vector3(0.002f, 0.002f, 0);
        }
        else
        {
            transform.localScale -= new Vector3(0.002f, 0.002f, 0);
        }
    }

    /// <summary>
    /// Saves and zeroes the rotation so the base class's Translate moves along the unrotated
    /// direction; OnRotation restores it.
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
