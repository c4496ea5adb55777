using UnityEngine;

public class Rotate : MonoBehaviour {
	public int dir;
	public float speed;

	// Use this for initialization
	void Awake () {
	
	}

	// Use this for initialization
	void Start () {
		// The int overload of Random.Range excludes the max, so this yields -1 or 0, giving each
		// direction an even chance.
		dir = Random.Range(-1, 1) == 0 ? 1 : -1;
		// Whole degrees per second, from 10 to 39.
		speed = Random.Range(10, 40);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(new Vector3(0, 0, speed * dir * Time.deltaTime));
	}
}
