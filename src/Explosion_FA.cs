/*
 * On creation, plays the assigned clip through a newly added audio source and schedules its own
 * removal after 30 seconds.
 */
using UnityEngine;

public class Explosion_FA : MonoBehaviour {
	public AudioClip explosionSoundClip;
	private AudioSource explosionSoundSource;

	public GameObject decal;
	public GameObject deathZone;

	public int typeExplosion;
	//0: Aircraft Explosion, 1: Artillery Explosion

	// ------------------------------------

	void Awake () {
		explosionSoundSource = this.gameObject.AddComponent<AudioSource>();
		explosionSoundSource.clip = explosionSoundClip;
		explosionSoundSource.Play();

		Destroy (this.gameObject, 30);

		// Only type 0 spawns a decal and a death zone at this pose; as separate root objects, they
		// outlive this one.
		if (typeExplosion == 0){
			//Aircraft Crash
			Instantiate(decal, this.transform.position, this.transform.rotation);
			Instantiate(deathZone, this.transform.position, this.transform.rotation);
		}
	}
}
