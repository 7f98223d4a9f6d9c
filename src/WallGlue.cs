/*
 * Glue wall. When the player touches it, it sets the ball's Circle state to GLUED, which makes
 * CircleController freeze that ball every frame, sets its own speed to zero and plays the punch
 * sound.
 */
using UnityEngine;

public class WallGlue : ObstacleController
{
    protected override void OnStart(){}

    protected override void ChildUpdate(){}

    protected override void DoTypicalAction(Collision2D coll)
    {
        // The base class calls this only for Player contacts, so this check repeats that
        // condition.
        if(coll.gameObject.CompareTag("Player"))
        {
            Debug.Log("test");
            coll.transform.GetComponent<Circle>().state = CircleStates.GLUED;
            speed = 0;
            audioService.PlaySound(Sounds.PUNCH);
        }
    }

    protected override void OffRotation(){}

    protected override void OnRotation(){}

}
