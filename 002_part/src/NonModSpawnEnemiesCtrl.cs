/*
 * From start and then every 6 seconds, casts a ray of up to 20 units down from this object, logs
 * the tag of what it hits, and returns early on an area tagged noSpawnArea.
 */
using UnityEngine;

public class NonModSpawnEnemiesCtrl : MonoBehaviour {
    public void Start () {
        // InvokeRepeating finds the method by its name string, so renaming SpawnEnemies stops the
        // repeat without a compile error.
        InvokeRepeating("SpawnEnemies", 0.0f, 6);
    }
    
	public void SpawnEnemies() {
		 RaycastHit hit;
        if (Physics.Raycast(transform.position, -transform.up, out hit, 20))
        {
        float distance = hit.distance;
        float newY = transform.position.y - distance;
        
       	Debug.Log(hit.collider.tag);
       	
       	if (hit.collider.gameObject.tag == "noSpawnArea") {
			return;
       	}
        
        }
	}
}
