/*
 * Sets up a plushy from its Plushies asset at start. It records the starting position, sets the
 * sprite and greys out plushies that are not allies. It then copies element, health, damage and
 * speed into public fields, which other components read and change; speed is one of them.
 */
using UnityEngine;

public class PlushyStats : MonoBehaviour
{
    public Plushies plushies;

    [SerializeField]
    public bool isAlly;

    public float x;
    public float y;
    public float z;

    public string element;
    public int maxHealth;
    public int attackDamage;
    public float speed;

    void Start()
    {
        //Save initial position
        x = gameObject.transform.position.x;
        y = gameObject.transform.position.y;
        z = gameObject.transform.position.z;

        SpriteRenderer sr = GetComponent<SpriteRenderer>();

        sr.sprite = plushies.plushySprite;        

        if (!isAlly)
        {
            //Change color of enemy's plushies
            sr.material.color = new Color32(186, 186, 186, 255);
        }

        element = plushies.element;
        maxHealth = plushies.maxHealth;
        attackDamage = plushies.attackDamage;
        speed = plushies.speed;        
    }

    /// <summary>
    /// Puts the plushy back at the position saved in Start.
    /// </summary>
    public void StartPosition()
    {
        transform.position = new Vector3(x, y, z);
    }
}
