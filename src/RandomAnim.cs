/*
 * Restarts the current layer-0 animation at a random normalized time so copies don't play in step.
 */
using UnityEngine;

public class RandomAnim : MonoBehaviour
{
    void Start()
    {
        Animator animator = GetComponent<Animator>();
        animator.Play(animator.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, Random.Range(0.0f, 1.0f));
    }
}
