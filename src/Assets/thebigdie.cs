using UnityEngine;


public class thebigdie : MonoBehaviour
{
    public gamedm gameManager;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("kiw"))
        {
            gameManager.GameOver();
        }
    }
}
