/*
 * Randomises a debris fragment at Start: it gets a spin of up to 10 rad/s, a scale of 0.03 to 0.05
 * per axis times 3 to 5, a tilt of up to one degree per axis, and removal after five seconds.
 */
using UnityEngine;

public class Fragments_FA : MonoBehaviour {
	private Rigidbody m_rigidBody;

	// ---------------------------------------------------

	void Start () {
		m_rigidBody = this.gameObject.GetComponent<Rigidbody>();
		m_rigidBody.angularVelocity = Random.insideUnitSphere * 10;

		Vector3 vec = new Vector3(Random.Range(0.03f, 0.05f), Random.Range(0.03f, 0.05f), Random.Range(0.03f, 0.05f));
		transform.localScale = vec*Random.Range(3f, 5f);

		Vector3 vec2 = new Vector3(Random.value, Random.value, Random.value);
		transform.Rotate(vec2);

		Destroy(this.gameObject, 5);
	}
}
