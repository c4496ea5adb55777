/*
 * Starting in Start, spawns a randomly chosen line sprite near this object every 0.025 seconds,
 * forever.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PackParticleSpawner : MonoBehaviour {
	public List<Sprite> lines;
	public GameObject linePrefab;

	void Awake () { 
	
	}

	void Start(){
		StartCoroutine (SpawnLineObjectEvery (0.025f));
	}

	void Update () {
	
	}

	IEnumerator SpawnLineObjectEvery(float _time)
	{
		while(true)
		{
			// Jitter is at most 0.02 horizontally and 0.05 vertically; as a Vector2, the position
			// gets z of zero.
			Vector2 randomPos = new Vector2(transform.position.x + Random.Range(-0.02f,0.02f),transform.position.y + Random.Range(-0.05f,0.05f));
			GameObject go = (GameObject)Instantiate(linePrefab,randomPos,Quaternion.identity);
			// The integer Random.Range excludes its max, so every index is valid.
			go.GetComponent<SpriteRenderer>().sprite = lines[Random.Range(0,lines.Count)];
			yield return new WaitForSeconds(_time);
		}
	}
}
