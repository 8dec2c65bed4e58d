/*
 * Fires the Animator's Show trigger over and over, first after delay seconds and then every
 * interval seconds.
 */
using UnityEngine;

public class AnimalStarter : MonoBehaviour
{
    // Start delay
    public float delay;

    // Repeat interval
    public float interval = 3f;

    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
        // InvokeRepeating finds Show by its name string, so renaming Show silently stops it. With
        // delay 2 and interval 3, Show fires at 2, 5, 8 seconds and so on.
        InvokeRepeating("Show", delay, interval);
    }

    public void Show()
    {
        animator.SetTrigger("Show");
    }
}
