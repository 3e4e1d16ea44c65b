using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Projectile fired by a plushy with DistanceAttack. It aims at and damages that shooter's current
/// rivalPlushy.
/// </summary>
public class SpawnableDistanceAttack : MonoBehaviour
{
    public GameObject plushyAttacking;

    private float speed = 2.5f;
    private Rigidbody2D rigidbody;

    void Start()
    {
        rigidbody = GetComponent<Rigidbody2D>();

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
        if (collision.gameObject.tag == plushyAttacking.GetComponent<DistanceAttack>().tagName)
        {
            // Any object with the rival tag triggers this. The damage goes to the shooter's
            // current rivalPlushy, not to the collider touched.
            plushyAttacking.GetComponent<DistanceAttack>().rivalPlushy.GetComponent<Health>().TakeDamage(plushyAttacking.GetComponent<PlushyStats>().attackDamage, plushyAttacking.GetComponent<PlushyStats>().element);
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
