/*
 * Calls GameOver when a collider tagged kiw enters this trigger.
 */
using UnityEngine;


public class thebigdie : MonoBehaviour
{
    public GameManager gameManager;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("kiw"))
        {
            gameManager.GameOver();
        }
    }
}
