/*
 * Works like the plain enemy spawner, but Start spawns only when a random float from 0 to 100
 * exceeds 1, so roughly 99 of 100 instances place an enemy.
 */
using UnityEngine;

public class ModularSpawnEnemiesSpecialCtrl : MonoBehaviour {
	
    public GameObject[] enemy;
    
    private float newY;
    public void Start () {
        float chance = Random.Range(0.0f,100f);
        if (chance > 1) {
            SpawnEnemies();
        }
    }
    
    public void SpawnEnemies() {
		 RaycastHit hit;
        if (Physics.Raycast(transform.position, -transform.up, out hit, 10))
        {
        float distance = hit.distance;
        newY = transform.position.y - distance;
        
        // The int overload of Random.Range excludes its maximum, so any index of a non-empty enemy
        // array can be picked.
        int spawnEnemy = Random.Range(0,enemy.Length);
        Instantiate(enemy[spawnEnemy], new Vector3(transform.position.x,newY,transform.position.z), Quaternion.identity);
        }
	}
}
