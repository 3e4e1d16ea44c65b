using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Projectile fired by a plushy with DistanceAttack. It aims at that shooter's current rivalPlushy
/// and damages the rival it touches.
/// </summary>
public class SpawnableDistanceAttack : MonoBehaviour
{
    public GameObject plushyAttacking;

    private float speed = 2.5f;
    private Rigidbody2D rigidbody;
    private string tagName;
    private int attackDamage;
    private string element;

    void Start()
    {
        rigidbody = GetComponent<Rigidbody2D>();
        // Taken from the shooter at spawn, as it may be destroyed before this hits.
        tagName = plushyAttacking.GetComponent<DistanceAttack>().tagName;
        attackDamage = plushyAttacking.GetComponent<PlushyStats>().attackDamage;
        element = plushyAttacking.GetComponent<PlushyStats>().element;

        //Move the bullet towards the rival plushy
        Vector3 v_diff = (plushyAttacking.GetComponent<DistanceAttack>().rivalPlushy.transform.position - transform.position);
        // Velocity is fixed at spawn at 2.5 units per second. The projectile does not follow a
        // moving target.
        Vector3 direction = v_diff.normalized * speed;
        rigidbody.velocity = new Vector2(direction.x, direction.y);

        //Rotate the sprite
        Vector3 vectorToTarget = plushyAttacking.GetComponent<DistanceAttack>().rivalPlushy.transform.position - transform.position;
        vectorToTarget.z = 0;
        vectorToTarget = vectorToTarget.normalized;
        transform.up = vectorToTarget;

        StartCoroutine(Destroy());
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == tagName)
        {
            // The damage goes to the rival touched.
            collision.gameObject.GetComponent<Health>().TakeDamage(attackDamage, element);
            Destroy(gameObject);
        }
    }

    IEnumerator Destroy()
    {
        // Removes the projectile after 15 seconds if it hits nothing.
        yield return new WaitForSeconds(15f);
        Destroy(gameObject);
    }
}
