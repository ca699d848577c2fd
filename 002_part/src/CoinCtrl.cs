/*
 * Collectible coin. When an object tagged Player or finger enters its trigger, the coin adds one
 * to GameCtrl.goldCount and spawns a floating text and a pickup effect at its position. While the
 * player's coin magnet is on, the coin is pulled toward the player from within 10 units. Start
 * records the coin's own position and its root's position so that OnDespawned can restore them for
 * reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CoinCtrl : MonoBehaviour
{

	public GameObject ptText;

	public GameObject coinFx;

	public AudioClip getSFX;

	private GameObject barty;

	private BartyPowerUpCtrl powerUpCtrl;

	private GameObject GameCtrller;

	private GameCtrl GameCtrl;

	private Vector3 initPos;

	private Vector3 initRootPos;

	public virtual void Start()
	{
		GameCtrller = GameObject.FindGameObjectWithTag("GameController");
		GameCtrl = (GameCtrl)GameCtrller.GetComponent("GameCtrl");
		barty = GameObject.FindGameObjectWithTag("Player");
		powerUpCtrl = (BartyPowerUpCtrl)barty.GetComponent(typeof(BartyPowerUpCtrl));
		initPos = transform.position;
		initRootPos = transform.root.position;
	}

	/// <summary>
	/// Restores the spawn positions, of the coin and of its group's root, for pooled reuse.
	/// </summary>
	public virtual void OnDespawned()
	{
		transform.root.position = initRootPos;
		transform.position = initPos;
	}

	public virtual void Update()
	{
		if (powerUpCtrl.isCoinMagnetOn)
		{
			float dist = Vector3.Distance(barty.transform.position, transform.position);
			if (dist < 10)
			{
				// Moves at most 15 units per second, which is 0.25 units a frame at 60 fps. A coin
				// 10 units from a standing player reaches it in about two-thirds of a second.
				transform.position = Vector3.MoveTowards(transform.position, barty.transform.position, (15 * Time.deltaTime));
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "finger")
		{
			StartCoroutine(GetCoin());
		}
	}

	public virtual IEnumerator GetCoin()
	{
		yield return new WaitForSeconds(0);
		GameCtrl.goldCount = GameCtrl.goldCount + 1;
		GameObject newWordObj = (GameObject)Instantiate(ptText);
		newWordObj.GetComponent<FlyingObjectCtrl>().Init(transform.position);
		GameObject newObj = (GameObject)Instantiate(coinFx);
		newObj.transform.position = transform.position;
	}

	public virtual void Main()
	{
	}
}
