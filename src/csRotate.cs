using UnityEngine;

public class csRotate : MonoBehaviour {
	public float XRotateSpeed;
	public float YRotateSpeed;
	public float ZRotateSpeed;
		// Update is called once per frame
	void Update ()
	{
		// Applied every frame, so the speeds are degrees per frame and vary with frame rate.
		transform.Rotate(XRotateSpeed, YRotateSpeed, ZRotateSpeed);
	}
}
