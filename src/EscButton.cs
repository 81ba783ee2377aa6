/*
 * Toggles an Escape-key panel, playing Appearance on one press and the Reverse trigger on the
 * next.
 */
using UnityEngine;

public class EscButton : MonoBehaviour
{
    Animator animator;
    bool exist;
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (!exist) {
                animator.enabled = true;
                animator.Play("Appearance");
                // Clearing a stale Reverse trigger keeps the panel from hiding right after it
                // appears.
                animator.ResetTrigger("Reverse");
                exist = true;
            }
            else {
                animator.SetTrigger("Reverse");
                exist = false;
            }
        }
    }
}
