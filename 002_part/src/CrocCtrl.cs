/*
 * Jump switches off the parent's collider the first time it is called; hasCollided makes any later
 * call do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class CrocCtrl : MonoBehaviour
{

	private Animator anim;

	private bool hasCollided;

	public virtual void Start()
	{
		anim = (Animator)GetComponent(typeof(Animator));
	}

	public virtual void Jump()
	{
		if (!hasCollided)
		{
			hasCollided = true;
			transform.parent.collider.enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
