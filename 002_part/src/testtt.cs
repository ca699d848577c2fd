/*
 * Spawns the ele prefab from the Enemies pool of PoolManager at x 20, at z 0 through SpawnEle or
 * at z 52 through SpawnEleBack.
 */
using UnityEngine;

public class testtt : MonoBehaviour {
	public GameObject ele;
	public void Start () {

	}
	public void Update () {

	}
	public void SpawnEle() {
		PathologicalGames.PoolManager.Pools["Enemies"].Spawn(ele.transform, new Vector3(20,0,0), Quaternion.identity);
	}
	
	public void SpawnEleBack() {
		PathologicalGames.PoolManager.Pools["Enemies"].Spawn(ele.transform, new Vector3(20,0,52), Quaternion.identity);
	}
}
