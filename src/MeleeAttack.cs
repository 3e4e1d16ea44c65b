/*
 * Moves a plushy toward its nearest rival once the level's strategy time is over, and starts an
 * attack animation when it gets close. Update finds the rival with FindClosestRival, skips it if
 * it is dying, turns to face it and steps toward it through the Rigidbody2D. It raises the
 * animator's attacking flag at most once every three seconds. Attack and StopAttack are public
 * entry points called from outside this class. When no rival is left, the battle is ended once,
 * and two seconds later the shared LevelHandler is told the round is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeleeAttack : MonoBehaviour
{
    /// <summary>
    /// Starts true; the plushy turns when a rival is to its left while this is true, and turns back
    /// when a rival is to its right while it is false.
    /// </summary>
    private bool isFlipped = true;

    private string tagName;
    private float distance;
    private float attackRange = 1f;
    /// <summary>
    /// Earliest Time.time at which a new attack may start; the default of 0 allows one at once.
    /// </summary>
    private float nextAttackTime;
    private Rigidbody2D rb;
    /// <summary>
    /// Speed from PlushyStats, kept here while the live speed is held at zero during strategy time.
    /// </summary>
    private float realSpeed;
    [SerializeField]
    private Transform attackPoint;
    private LayerMask rivalPlushyLayer;

    private Animator animator;

    private GameObject rivalPlushy;
    private PlushyStats plushyStats;

    private LevelHandler levelHandler;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        plushyStats = GetComponent<PlushyStats>();
        levelHandler = FindObjectOfType<LevelHandler>();

        //Set tag and layer depending on the current plushy
        if (plushyStats.isAlly) {
            // Allies hunt objects tagged Enemy and hit the Enemy layer; all other plushies hunt
            // Player.
            tagName = "Enemy";
            rivalPlushyLayer = LayerMask.GetMask("Enemy");
        } else {
            tagName = "Player";
            rivalPlushyLayer = LayerMask.GetMask("Player");
        }

        realSpeed = plushyStats.speed;

        //Block the plushies until the strategy time is over
        plushyStats.speed = 0;
    }

    void Update()
    {
        // Speed is forced to zero every frame until strategy time ends, then restored from
        // realSpeed each frame.
        if (!levelHandler.strategyTimeDone) {
            plushyStats.speed = 0;
        } else {
            plushyStats.speed = realSpeed;

            rivalPlushy = FindClosestRival();

            if (rivalPlushy != null)
            {
                //Ignore the rival if it is dying
                bool died = rivalPlushy.GetComponent<Animator>().GetBool("dying");

                if (!died)
                {
                    distance = Vector2.Distance(rivalPlushy.transform.position, transform.position);

                    LookAtOpponent(rivalPlushy);
                    Vector2 rivalPlushyPos = new Vector2(rivalPlushy.transform.position.x, rivalPlushy.transform.position.y);
                    // The step is capped at speed times the fixed time step even though this runs
                    // in Update; speed 2 with a 0.02 s step moves at most 0.04 units.
                    Vector2 newPosition = Vector2.MoveTowards(rb.position, rivalPlushyPos, plushyStats.speed * Time.fixedDeltaTime);

                    if (distance > 0.5) //Else we get a tremble effect 
                        rb.MovePosition(newPosition);

                    //Attack if the rival plushy is on range
                    if (distance < 2)
                        if (Time.time >= nextAttackTime)
                        {
                            // This only sets the animator flag; damage is dealt when Attack runs,
                            // and only within attackRange of attackPoint, not the 2 units checked
                            // here.
                            animator.SetBool("attacking", true);
                            // Three-second cooldown: an attack started at time 10 blocks the next
                            // one until 13.
                            nextAttackTime = Time.time + 3;
                        }
                }
            }
        }
    }

    public void Attack()
    {
        // Every collider of the rival layer in the circle is hit, so several rivals can be damaged
        // at once, and each must carry a Health component.
        Collider2D[] attackedRivalPlushy = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, rivalPlushyLayer);

        if (attackedRivalPlushy.Length != 0)
        {
            foreach (Collider2D plushyAttacked in attackedRivalPlushy)
            {
                plushyAttacked.GetComponent<Health>().TakeDamage(plushyStats.attackDamage, plushyStats.element);
            }
        }
    }

    public void StopAttack()
    {
        // Clearing the flag lets Update raise it again once the cooldown has passed.
        animator.SetBool("attacking", false);
    }

    public void LookAtOpponent(GameObject rivalPlushy)
    {
        // Mirroring the z scale and turning 180 degrees about y happen together, and isFlipped
        // keeps them from repeating every frame; equal x positions change nothing.
        Vector3 flipped = transform.localScale;
        flipped.z *= -1f;

        if (transform.position.x > rivalPlushy.transform.position.x)
        {
            if (isFlipped)
            {
                transform.localScale = flipped;
                transform.Rotate(0f, 180f, 0f);
                isFlipped = false;
            }
        }

        else if (transform.position.x < rivalPlushy.transform.position.x && !isFlipped)
        {
            transform.localScale = flipped;
            transform.Rotate(0f, 180f, 0f);
            isFlipped = true;
        }
    }

    /// <summary>
    /// Linear search over all objects with the rival tag, comparing squared distances, which orders
    /// them the same as real distances.
    /// </summary>
    public GameObject FindClosestRival()
    {
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag(tagName);
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;

        if (gos != null && gos.Length != 0)
        {
            foreach (GameObject go in gos)
            {
                Vector3 diff = go.transform.position - position;
                float curDistance = diff.sqrMagnitude;
                if (curDistance < distance)
                {
                    closest = go;
                    distance = curDistance;
                }
            }
        }
        else
        {
            // battleEnded makes sure only the first plushy that finds no rivals starts the
            // next-round coroutine.
            if (levelHandler.strategyTimeDone && !levelHandler.battleEnded)
            {
                levelHandler.battleEnded = true;
                StartCoroutine(StartNextRound());
            }
        }

        return closest;
    }

    /// <summary>
    /// After two seconds, records an ally win only if this plushy is an ally, then flags the round
    /// as done.
    /// </summary>
    IEnumerator StartNextRound()
    {
        yield return new WaitForSeconds(2);

        if (plushyStats.isAlly)
        {
            levelHandler.alliesWon = true;
        }

        levelHandler.roundDone = true;
    }

    void OnDrawGizmos()
    {
        // Draws the attack radius in the scene view.
        Gizmos.DrawWireSphere(attackPoint.position, attackRange);
    }
}
