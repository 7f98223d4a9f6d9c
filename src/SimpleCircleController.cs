/*
 * Plain ball that shows the selected sprite while held and the normal sprite otherwise, switching
 * on every frame.
 */
using UnityEngine;

public class SimpleCircleController : CircleController
{
    private Sprite newSprite;

    /// <summary>
    /// change ball sprite
    /// </summary>
    /// <param name="clicked"></param>
    protected override void DoTypicalAction(bool clicked)
    {
        if (clicked)
        {
            circleSprites.TryGetValue(CircleSprites.SIMPLE_SELECTED, out newSprite);
            GetComponent<SpriteRenderer>().sprite = newSprite;
        }
        else
        {
            circleSprites.TryGetValue(CircleSprites.SIMPLE, out newSprite);
            GetComponent<SpriteRenderer>().sprite = newSprite;
        }
    }

    /// <summary>
    /// Nothing to prepare; DoTypicalAction sets the sprite from the first unpaused frame.
    /// </summary>
    protected override void InitSprite(){}

}
