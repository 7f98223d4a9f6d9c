/*
 * A ball that swells while held and shrinks back after release. InitSprite records the starting x
 * scale, which acts as the floor for shrinking, and DoTypicalAction picks the grow sprites by the
 * held flag each frame.
 */
using UnityEngine;

public class GrowingCircleController : CircleController
{
    private Sprite newSprite;
    private float initScaleX;
    private bool isGrowing = true;

    protected override void InitSprite()
    {
        initScaleX = transform.localScale.x;
    }

    /// <summary>
    /// change sprite and call IncBall or DecBall
    /// </summary>
    /// <param name="clicked"></param>
    protected override void DoTypicalAction(bool clicked)
    {
        if (clicked)
        {
            circleSprites.TryGetValue(CircleSprites.GROW_SELECTED, out newSprite);
            GetComponent<SpriteRenderer>().sprite = newSprite;

            IncBall();
        }
        else
        {
            circleSprites.TryGetValue(CircleSprites.GROW, out newSprite);
            GetComponent<SpriteRenderer>().sprite = newSprite;
            // Only the x scale is compared; y grows and shrinks by the same factors.
            if (transform.localScale.x > initScaleX)
            {
                DecBall();
            }
        }
    }

    /// <summary>
    /// make ball bigger
    /// </summary>
    private void IncBall()
    {
        // Grows 2% per frame until the x scale reaches 1.2 and can overshoot it slightly, e.g.
        // 1.19 becomes about 1.214.
        if (transform.localScale.x < 1.2)
        {
            transform.localScale = Vector3.Scale(transform.localScale, new Vector3(1.02f, 1.02f, 1));
        }
    }

    /// <summary>
    /// make ball smaller
    /// </summary>
    private void DecBall()
    {
        // Shrinks 5% per frame and can end just under the start, e.g. a start of 1.0 and a scale
        // of 1.02 become 0.969, then shrinking stops.
        transform.localScale = Vector3.Scale(transform.localScale, new Vector3(0.95f, 0.95f, 1));
    }
}
