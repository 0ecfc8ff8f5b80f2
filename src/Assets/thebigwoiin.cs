using UnityEngine;

public class thebigwoiin : MonoBehaviour
{
    public gamedm gameManager;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("wiw"))
        {
            gameManager.GameWin();
        }
    }
}
