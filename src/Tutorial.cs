/*
 * Spawns a pooled enemy at a random point 10.5 units from the origin, checks once per real-time
 * second, and activates the object given to SetNextObject once that enemy is inactive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	private GameObject activeThis;

	public void SetNextObject(GameObject nextObject)
	{
		activeThis = nextObject;
	}

	IEnumerator Waiting(GameObject enemy)
	{
		while (true)
		{
			yield return new WaitForSecondsRealtime(1.0f);

			if (!enemy.activeSelf)
			{
				activeThis.SetActive(true);
				break;
			}
		}
	}

	public void SpawnSelectedEnemy(int index)
	{
		Vector3 pos = UnityEngine.Random.onUnitSphere * 10.5f;
		GameObject enemy = EnemyPoolList.Instance.SpawnEnemy(index, pos);

		StartCoroutine(Waiting(enemy));
	}
}
