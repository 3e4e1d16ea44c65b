/*
 * Asset describing one plushy type: its card sprites, its prefab, and base stats that PlushyStats
 * copies into each spawned plushy when it starts.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Plushy", menuName = "Plushy")]
public class Plushies : ScriptableObject
{
    public Sprite cardBorder;
    public Sprite cardBackground;
    public Sprite cardRarity;
    public Sprite cardElement;
    public Sprite cardArtwork;
    public Sprite plushySprite;

    public GameObject plushy;

    public new string name;
    public string element;

    public int cost;
    public int maxHealth;
    public int attackDamage;

    public string range;

    public float speed;
}
