using UnityEngine;

public class ReduceOpacity : MonoBehaviour {
	private SpriteRenderer rend;
	public float reduceSpeed;

	// Use this for initialization
	void Awake () {
		rend = GetComponent<SpriteRenderer>();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Alpha drops by reduceSpeed per second; at 0.5 a fully opaque sprite is destroyed after
		// about 2 seconds. A reduceSpeed of zero or less never destroys it.
		rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, rend.color.a - reduceSpeed * Time.deltaTime);
		if (rend.color.a <= 0)
			Destroy(gameObject);
	}
}
