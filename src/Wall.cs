/*
 * Wall with no extra motion or rotation handling; a player touch is reported to the level
 * controller with false.
 */
using UnityEngine;

public class Wall : ObstacleController
{
    protected override void OnStart(){}

    protected override void ChildUpdate(){}

    protected override void DoTypicalAction(Collision2D coll)
    {
        baseLevelController.TouchedHandler(false);
    }

    protected override void OffRotation(){}

    protected override void OnRotation(){}
}
