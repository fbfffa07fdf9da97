using UnityEngine;

public class Coin : MonoBehaviour
{
    public float speed;
    Rigidbody2D rg2d;

    void Start()
    {
        rg2d = GetComponent<Rigidbody2D>();
        // Velocity is set once, and scaling by Time.deltaTime makes it depend on the frame rate at
        // spawn.
        rg2d.velocity = Vector2.down * speed * Time.deltaTime; //ทาให้เหรียญตก
    }
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D Other)
    {

    }
}
