/*
 * On Start, sets the object's Rigidbody2D falling straight down at speed; the other methods are
 * empty.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public float speed;
    Rigidbody2D rg2d;

    void Start()
    {
        rg2d = GetComponent<Rigidbody2D>();
        rg2d.velocity = Vector2.down * speed; //ทาให้เหรียญตก
    }
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D Other)
    {

    }
}
