/*
 * Destroys any object tagged Coin that enters this object's 2D trigger.
 */
using UnityEngine;

public class Cleaner : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Coin"))
            Destroy(other.gameObject);
    }
}
