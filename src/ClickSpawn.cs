/*
 * Spawns one copy of the prefab at a random spawn point each time Spawnclick is called.
 */
using UnityEngine.UI;
using UnityEngine;

public class ClickSpawn : MonoBehaviour
{
    public GameObject enemies;
    public Transform[] enemyPositions;

    void Update()
    {

    }

    public void Spawnclick()
    {
        SpawningCoin();
    }

    private void SpawningCoin()
    {
        // The integer Range excludes its maximum, so the index stays inside the array.
        int spawnIndex = Random.Range(0, enemyPositions.Length);
        GameObject spawnedCoin = Instantiate(enemies, enemyPositions[spawnIndex].transform.position, Quaternion.identity);
        spawnedCoin.transform.parent = enemyPositions[spawnIndex];

    }
}
