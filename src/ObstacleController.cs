/*
 * Base class for obstacles and walls. Start finds the level controller and BaseActions and then
 * calls OnStart. Each unpaused FixedUpdate moves a STATIC obstacle by direction × speed, zeroing
 * its rotation around the move through OffRotation/OnRotation, and then calls ChildUpdate.
 * Contacts from anything other than the Player can reverse the direction, and Player contacts go
 * to DoTypicalAction. Spike-tagged obstacles also turn when they enter TurnArrow triggers.
 */
using UnityEngine;

public abstract class ObstacleController : MonoBehaviour
{
    /// <summary>
    /// Distance moved in local units per physics step; with Unity's default 0.02 s step the default
    /// is 1 unit per second.
    /// </summary>
    public float speed = 0.02f;
    public Vector2 direction = new Vector2(1, 0);
    public ObstaclesType type;

    protected BaseLevelController baseLevelController;
    protected AudioService audioService;

    private BaseActions baseActions;

    protected abstract void DoTypicalAction(Collision2D coll);
    protected abstract void OffRotation();
    protected abstract void OnRotation();
    protected abstract void ChildUpdate();
    protected abstract void OnStart();

    private void Start()
    {
        baseLevelController = FindObjectOfType<BaseLevelController>();
        baseActions = FindObjectOfType<BaseActions>();
        OnStart();
    }

    private void Awake()
    {
        audioService = FindObjectOfType<AudioService>();
    }

    private void FixedUpdate()
    {
        if (baseActions.paused)
        {
            return;
        }

        // Only the STATIC type moves along direction.
        if (type == ObstaclesType.STATIC)
        {
            OffRotation();
            gameObject.transform.Translate(direction * speed);
            OnRotation();
        }

        ChildUpdate();
    }

    /// <summary>
    /// check if it is time to change obstacle's direction, know object which hit into it
    /// </summary>
    /// <param name="coll"></param>
    void OnCollisionEnter2D(Collision2D coll)
    {
        // Only the first contact point is used.
        ContactPoint2D contact = coll.contacts[0];
        Collider2D wall = coll.collider;
        Collider2D current = GetComponent<Collider2D>();

        float radius;
        // Radius is the larger half-extent of this obstacle's own bounds.
        if (current.bounds.extents.x > current.bounds.extents.y) radius = current.bounds.extents.x;
        else radius = current.bounds.extents.y;

        // A non-spike obstacle reverses only when the contact lies at least radius away from its
        // own center. For a 2×1 box the radius is 1, so a hit on the short end reverses it and a
        // hit mid-top at 0.5 does not.
        if (type == ObstaclesType.STATIC && !coll.gameObject.CompareTag("Player") && !gameObject.CompareTag("Spike"))
        {
            if (Vector2.Distance(contact.point, current.bounds.center) >= radius)
            {
                ChangeDirection();
            }
        }
        else if (type == ObstaclesType.STATIC && gameObject.CompareTag("Spike") && !coll.gameObject.CompareTag("Player") && !coll.gameObject.CompareTag("TurnArrow"))
        {
            if (wall.bounds.extents.x > wall.bounds.extents.y) radius = wall.bounds.extents.x;
            else radius = wall.bounds.extents.y;
            ObstacleController obstacle = coll.gameObject.GetComponent<ObstacleController>();
            if (Vector2.Distance(contact.point, wall.bounds.center) < radius || (obstacle != null && obstacle.type == ObstaclesType.STATIC))
            {
                ChangeDirection();
            }
        }
        else if (coll.gameObject.CompareTag("Player"))
        {
            DoTypicalAction(coll);
        }

    }

    /// <summary>
    /// Check for turner
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(type == ObstaclesType.STATIC && gameObject.CompareTag("Spike") && collision.transform.CompareTag("TurnArrow"))
        {
            // Takes the arrow's right vector unless it is exactly opposite the current direction,
            // since their sum would then be zero; z is dropped when the vector is stored in the
            // Vector2.
            if (collision.transform.right + new Vector3(direction.x, direction.y) != Vector3.zero)
            {
                direction = collision.transform.right;
            }
        }
    }

    protected void ChangeDirection()
    {
        // Reverses both axes, e.g. (1,0) becomes (-1,0).
        direction = direction * -1;
    }
}
