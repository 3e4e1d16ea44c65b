using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour
{

    [SerializeField] private Slider slider;
    [SerializeField] private Image healthbar;

    public int currentHealth;

    private float realSpeed;

    private Animator animator;
    private PlushyStats plushyStats;

    void Start()
    {

        plushyStats = GetComponent<PlushyStats>();

        // Change the colour of the heathbar according to the plushy condition

        if(plushyStats.isAlly)
        {

            healthbar.color = new Color32(26, 192, 65, 255);

        }
        else
        {

            healthbar.color = new Color32(193, 27, 27, 255);

        }

        animator = GetComponent<Animator>();

        // Inicialize the healthbar
        currentHealth = plushyStats.maxHealth;
        realSpeed = plushyStats.speed;

        slider.maxValue = plushyStats.maxHealth;
        slider.value = plushyStats.maxHealth;

    }

    public void TakeDamage(int damage, string rivalElement)
    {

        // Calculate the bonus damage that a plushy gets by the elements weakness rule

        if(plushyStats.element.Equals("fire"))
        {

            // Fire takes 15% less from plant and 25% more from water; water takes less from fire
            // and more from plant; plant takes less from water and more from fire. Example: 20 from
            // water on fire becomes 25.
            if(rivalElement.Equals("plant"))
            {

                damage -= (int)(damage * 0.15f);

            }
            else 
            {

                if(rivalElement.Equals("water"))
                {

                    damage = (int)(damage * 1.25f);

                }

            }

        }
        else
        {

            if(plushyStats.element.Equals("water"))
            {

                if(rivalElement.Equals("fire"))
                {

                    damage -= (int)(damage * 0.15f);

                }
                else 
                {

                    if(rivalElement.Equals("plant"))
                    {

                        damage = (int)(damage * 1.25f);

                    }

                }

            }
            else
            {

                if (plushyStats.element.Equals("plant"))
                {

                    if (rivalElement.Equals("water"))
                    {

                        damage -= (int)(damage * 0.15f);

                    }
                    if (rivalElement.Equals("fire"))
                    {

                        damage = (int)(damage * 1.25f);

                    }

                }

            }

        }

        // Randomly generates a percentage of critical hit and non critical hit, or just normal hit
        int criticalHitPercentage = Random.Range(0, 101);
        if (criticalHitPercentage >= 0 && criticalHitPercentage < 15)
        {

            damage -= (int)(damage * 0.50f);

        }
        else
        {

            if (criticalHitPercentage >= 15 && criticalHitPercentage < 40)
            {

                damage = (int)(damage * 1.50f);

            }

        }
        
        currentHealth -= damage;
        setHealth(currentHealth);
        
        // Animation that shows the plushy destruction when it's health is below 0
        if(currentHealth <= 0)
        {

            plushyStats.speed = 0f;
            animator.SetBool("dying", true);
            StartCoroutine(Die());

        }

    }

    public void setHealth(int health)
    {

        slider.value = health;

    }

    IEnumerator Die()
    {

        yield return new WaitForSeconds(2f);
        Destroy(this.gameObject);
        
    }

}
