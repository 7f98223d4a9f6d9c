/*
 * Lets the player drag a ball and steers it with physics. Each frame it reads touch input on
 * Android or the mouse in the Windows editor, and raycasts to check that the press landed on this
 * object. While the ball is held it sets the Rigidbody2D velocity toward the pointer, and after
 * release it damps that velocity to a stop. Subclasses supply InitSprite, run once at the end of
 * Start after the sprite table is filled, and DoTypicalAction, run at the end of every frame that
 * is not paused or glued. The circle's state becomes PLAYER on press, COIN on release and
 * COLLECTED when another moving Circle touches it; GLUED freezes it.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class CircleController : MonoBehaviour
{
    /// <summary>
    /// True from a press that hit this object until the release; it gates dragging and the damping
    /// at the end of Update.
    /// </summary>
    private bool clickedOnIt;
    /// <summary>
    /// Records whether the collider has been made solid: a drag makes it solid once, and it goes
    /// back to a trigger only after release and once the velocity is exactly zero.
    /// </summary>
    private bool triggered;

    /// <summary>
    /// Multiplier that turns the offset from ball to pointer into a velocity in UpdateBallPos.
    /// </summary>
    private static int FORCE = 10;

    /// <summary>
    /// Pointer positions in world space: touchPos is the latest drag point, lastPosition the one
    /// before it, and deltaPosition their difference at each drag step.
    /// </summary>
    protected Vector2 touchPos;
    protected Vector2 deltaPosition;
    protected Vector2 lastPosition;

    public Circle circle;
    public BaseLevelController baseLevelController;
    public BaseActions baseActions;
    /// <summary>
    /// Filled in Start, so subclasses can read it from InitSprite onward but not earlier.
    /// </summary>
    protected Dictionary<CircleSprites, Sprite> circleSprites;
    private AudioService audioService;

    private Rigidbody2D rb;
    protected abstract void InitSprite();
    protected abstract void DoTypicalAction(bool clicked);

    /// <summary>
    /// InitSprite runs last, so a subclass override already finds every sprite loaded.
    /// </summary>
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        circle = GetComponent<Circle>();
        baseActions = FindObjectOfType<BaseActions>();

        circleSprites = new Dictionary<CircleSprites, Sprite>();
        circleSprites.Add(CircleSprites.SIMPLE, Resources.Load<Sprite>("CircleStates/New/Kulka"));
        circleSprites.Add(CircleSprites.SIMPLE_SELECTED, Resources.Load<Sprite>("CircleStates/New/Kulka_zaznaczona"));
        circleSprites.Add(CircleSprites.GROW, Resources.Load<Sprite>("CircleStates/New/Kulka_powiekszajaca"));
        circleSprites.Add(CircleSprites.GROW_SELECTED, Resources.Load<Sprite>("CircleStates/New/Kulka_powiekszajaca_zaznaczona"));
        circleSprites.Add(CircleSprites.GLUED, Resources.Load<Sprite>("CircleStates/New/Kulka_sklejona"));
        InitSprite();
    }

    /// <summary>
    /// Awake runs before any Start, so the audio service is in place before Collect can play a
    /// sound.
    /// </summary>
    private void Awake()
    {
        audioService = FindObjectOfType<AudioService>();
    }

    void Update()
    {
        // While paused the ball takes no input; its velocity is zeroed only when the failure panel
        // is showing. baseLevelController is never looked up here and must be assigned from
        // outside.
        if (baseActions.paused)
        {
            if(baseLevelController.failurePanel.activeSelf)
            {
                rb.velocity = Vector2.zero;
            }

            return;
        }

        // The collider is solid only while the ball is being dragged or still moving after a drag;
        // a ball at rest stays a trigger.
        if (clickedOnIt && !triggered)
        {
            gameObject.GetComponent<CircleCollider2D>().isTrigger = false;
            triggered = true;
        }
        else if (!clickedOnIt)
        {
            // An exact zero is reachable because the damping below snaps any speed under 0.01 to
            // zero.
            if (rb.velocity.magnitude == 0 && triggered)
            {
                gameObject.GetComponent<CircleCollider2D>().isTrigger = true;
                triggered = false;
            }
        }

        // A glued ball shows the GLUED sprite, is stopped and loses any hold on every frame. It
        // returns before input and DoTypicalAction, so subclass sprite changes never cover it.
        if (circle.state == CircleStates.GLUED)
        {
            Sprite newSprite;
            circleSprites.TryGetValue(CircleSprites.GLUED, out newSprite);
            GetComponent<SpriteRenderer>().sprite = newSprite;
            rb.velocity = Vector2.zero;
            clickedOnIt = false;
            return;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            // Only the first touch is read, and only one phase branch runs per frame.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
                // The hit must be this exact transform; a collider on another object, a child
                // included, does not count.
                if (hit.transform != null && hit.transform.Equals(transform))
                {
                    lastPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    circle.state = CircleStates.PLAYER;
                    clickedOnIt = true;
                    baseLevelController.UnlockAchievement("YOUR_ACHIEVEMENT_ID");
                }
            }
            else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (clickedOnIt)
                {
                    clickedOnIt = false;
                    circle.state = CircleStates.COIN;
                }
            }
            else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Stationary)
            {
                if (clickedOnIt)
                {
                    lastPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    UpdateBallPos(lastPosition);
                }
            }
            else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (clickedOnIt)
                {
                    touchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    deltaPosition = touchPos - lastPosition;
                    UpdateBallPos(touchPos);
                }
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
                if (hit.transform != null && hit.transform.Equals(transform))
                {
                    lastPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    circle.state = CircleStates.PLAYER;
                    clickedOnIt = true;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (clickedOnIt)
                {
                    clickedOnIt = false;
                    circle.state = CircleStates.COIN;
                }
            }
            else if (Input.GetMouseButton(0))
            {
                if (clickedOnIt)
                {
                    touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    deltaPosition = touchPos - lastPosition;
                    UpdateBallPos(touchPos);
                }
            }
        }

        // When the ball is free its velocity shrinks by 12% per frame and snaps to zero below
        // 0.01. From the 30 cap this takes about 63 frames (30 × 0.88^63 ≈ 0.01), so stopping time
        // depends on frame rate.
        if (!clickedOnIt)
        {
            if (rb.velocity.magnitude > 0f)
            {
                rb.velocity = Vector3.Scale(rb.velocity, new Vector2(0.88f, 0.88f));
            }

            if (rb.velocity.magnitude != 0)
            {
                if (rb.velocity.magnitude < 0.01f)
                {
                    rb.velocity = Vector2.zero;
                }
            }
        }

        // Subclasses get the held flag every unpaused, unglued frame and set their sprite or size
        // from it.
        DoTypicalAction(clickedOnIt);
    }

    /// <summary>
    /// move ball to player position
    /// </summary>
    /// <param name="targetPos"></param>
    private void UpdateBallPos(Vector2 targetPos)
    {
        // The velocity is ten times the offset from ball to target, capped at a length of 30. Ball
        // at (0,0), target (2,1): velocity (20,10), length about 22.4, kept. Target (4,0): (40,0)
        // is rescaled to (30,0).
        float vectorX = targetPos.x - transform.position.x;
        float vectorY = targetPos.y - transform.position.y;
        Vector2 newV = new Vector2(vectorX * FORCE, vectorY * FORCE);

        if (newV.magnitude > 30)
        {
            newV = newV.normalized;
            newV = Vector3.Scale(newV, new Vector2(30f, 30f));
        }

        rb.velocity = newV;
        // Stores the latest moved point; on a stationary touch this replaces the finger position
        // set just before the call.
        lastPosition = touchPos;
    }

    /// <summary>
    /// The trigger and collision stay callbacks both run every physics step of contact, so either
    /// kind of contact can collect the ball.
    /// </summary>
    private void OnTriggerStay2D(Collider2D coll)
    {
        Collect(coll.gameObject);
    }

    private void OnCollisionStay2D(Collision2D coll)
    {
        Collect(coll.gameObject);
    }

    /// <summary>
    /// Only a contact that carries a Circle reporting IsMoving eats this ball. The state is set to
    /// COLLECTED before CheckForEnd is called, and Destroy takes effect only after the current
    /// update, so the state change is already in place when the level check runs.
    /// </summary>
    private void Collect(GameObject go)
    {
        if (go != null)
        {
            Circle c = go.GetComponent<Circle>();
            if (c != null && c.IsMoving())
            {
                audioService.PlaySound(Sounds.EAT);
                circle.state = CircleStates.COLLECTED;
                Destroy(gameObject);
                baseLevelController.CheckForEnd();
            }
        }
    }
}
