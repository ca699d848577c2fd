/*
 * At start, spawns one randomly chosen enemy prefab on the surface below this object, found by a
 * ray along the object's local down axis of at most 10 units; with no hit, nothing spawns.
 */
using UnityEngine;

public class ModularSpawnEnemiesCtrl : MonoBehaviour {
	
    public GameObject[] enemy;
    
    private float newY;
    public void Start () {
        SpawnEnemies();
    }
    
	public void SpawnEnemies() {
		 RaycastHit hit;
        if (Physics.Raycast(transform.position, -transform.up, out hit, 10))
        {
        float distance = hit.distance;
        // E.g. a y of 5 and a hit distance of 3 give a spawn height of 2.
        newY = transform.position.y - distance;
        
        int spawnEnemy = Random.Range(0,enemy.Length);
        Instantiate(enemy[spawnEnemy], new Vector3(transform.position.x,newY,transform.position.z), Quaternion.identity);
        }
	}
}
