/*
 * Drives a ranged plushy in battle. While strategy time runs it is held still. After that, each
 * frame it finds the nearest object carrying its rival tag, turns to face it and walks toward it
 * until within 10 units. It then sets the attack animation at most once per 2.25 seconds. Attack
 * spawns the projectile prefab owned by this plushy, and StopAttack clears the attacking flag.
 * When no rival is left after strategy time, the first plushy to notice marks the battle ended
 * and, two seconds later, tells LevelHandler the round is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DistanceAttack : MonoBehaviour
{
    public string tagName;

    private float distance;
    /// <summary>
    /// Seconds between attack starts: an attack at 10.0 s sets nextAttackTime to 12.25 s, and the
    /// next attack can start only after that.
    /// </summary>
    private float fireRate = 2.25f;
    private float nextAttackTime = 0f;

    /// <summary>
    /// Remembers the current facing so LookAtOpponent flips only when the rival crosses to the
    /// other side, not on every frame.
    /// </summary>
    private bool isFlipped = true;

    private Rigidbody2D rb;
    private float realSpeed;

    [SerializeField] private Transform attackPoint;
    [SerializeField] private GameObject attackPrefab;

    private Animator animator;

    public GameObject rivalPlushy;
    private PlushyStats plushyStats;

    private LevelHandler levelHandler;
    
    void Start()
    {

        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        plushyStats = GetComponent<PlushyStats>();
        levelHandler = FindObjectOfType<LevelHandler>();

        // Allies hunt objects tagged "Enemy" and enemies hunt objects tagged "Player".
        if (plushyStats.isAlly)
        {

            tagName = "Enemy";

        }
        else
        {

            tagName = "Player";

        }

        // The configured speed is saved and zeroed so the plushy stands still until strategy time
        // is done; Update restores it then.
        realSpeed = plushyStats.speed;
        plushyStats.speed = 0f;

    }

    // Update is called once per frame
    void Update()
    {
        
        if(!levelHandler.strategyTimeDone)
        {

            plushyStats.speed = 0f;
            return;

        }
        else
        {

            plushyStats.speed = realSpeed;

        }

        rivalPlushy = FindClosestRival();
        
        if(!(rivalPlushy == null))
        {

            // A rival that is dying is skipped for this frame, so the plushy neither moves nor
            // attacks while its target plays the death animation.
            if(!rivalPlushy.GetComponent<Animator>().GetBool("dying"))
            {

                distance = Vector2.Distance(rivalPlushy.transform.position, transform.position);

                LookAtOpponent(rivalPlushy);

                Vector2 targetPosition = new Vector2(rivalPlushy.transform.position.x, rivalPlushy.transform.position.y);
                // Step length is speed times the fixed timestep: with speed 2 and the default 0.02
                // s step, the plushy moves at most 0.04 units per frame.
                Vector2 newPosition = Vector2.MoveTowards(rb.position, targetPosition, plushyStats.speed * Time.fixedDeltaTime);
                if (distance <= 10f)
                {

                    //Atacar


                    if (Time.time > nextAttackTime)
                    {

                        animator.SetBool("attacking", true);
                        nextAttackTime = Time.time + fireRate;

                    }

                }
                else
                {

                    if (distance > 10f)
                    {

                        rb.MovePosition(newPosition);

                    }

                }

            }

        }

    }

    public void Attack()
    {

        // The owner is set on the prefab before Instantiate, so the clone starts with this plushy
        // as plushyAttacking.
        attackPrefab.GetComponent<SpawnableDistanceAttack>().plushyAttacking = this.gameObject;
        Instantiate(attackPrefab, attackPoint.position, attackPoint.rotation);

    }

    public void StopAttack()
    {

        animator.SetBool("attacking", false);

    }

    public void LookAtOpponent(GameObject rivalPlushy)
    {

        // Negating the z scale together with the 180° rotation about Y mirrors the model; both are
        // always applied as a pair.
        Vector3 newScale = transform.localScale;
        newScale.z *= -1f;

        if (transform.position.x > rivalPlushy.transform.position.x)
        {

            if(isFlipped)
            {

                transform.localScale = newScale;
                transform.Rotate(0f, 180f, 0f);
                isFlipped = false;

            }

        }
        else
        {

            if(transform.position.x < rivalPlushy.transform.position.x)
            {

                if(!isFlipped)
                {

                    transform.localScale = newScale;
                    transform.Rotate(0f, 180f, 0f);
                    isFlipped = true;

                }

            }

        }

    }

    public GameObject FindClosestRival()
    {

        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag(tagName);
        GameObject closestGo = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        
        if(gos != null && gos.Length != 0)
        {
            foreach (GameObject go in gos)
            {

                Vector3 diff = (go.transform.position - position);
                // Squared distance is enough for comparing candidates and avoids a square root.
                float curDistance = diff.sqrMagnitude;
                if (curDistance < distance)
                {

                        closestGo = go;
                        distance = curDistance;

                }

            }

        }
        else
        {

            // battleEnded lets only one plushy start StartNextRound; LevelHandler clears it when
            // setting up rounds 2 and 3.
            if(levelHandler.strategyTimeDone && !levelHandler.battleEnded)
            {

                levelHandler.battleEnded = true;

                StartCoroutine(StartNextRound());

            }

        }
        
        return closestGo;

    }

    IEnumerator StartNextRound()
    {

        yield return new WaitForSeconds(2f);

        // A plushy that finds no rivals belongs to the side still standing, so an ally here means
        // the allies won; an enemy leaves alliesWon false.
        if(plushyStats.isAlly)
        {

            levelHandler.alliesWon = true;

        }
        
        levelHandler.roundDone = true;

    }

}
