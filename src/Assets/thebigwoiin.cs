/*
 * Calls GameWin when a collider tagged wiw enters this trigger.
 */
using UnityEngine;

public class thebigwoiin : MonoBehaviour
{
    public GameManager gameManager;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("wiw"))
        {
            gameManager.GameWin();
        }
    }
}
