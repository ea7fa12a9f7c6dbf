/*
 * Plays the explosion clip once on an AudioSource it adds, spawns fire at the same pose for land
 * explosions, and destroys itself after destroyingTime seconds.
 */
using UnityEngine;

public class Explosion_LE : MonoBehaviour
{
	public float destroyingTime;
	public bool isLandExplosion;
	public GameObject fire;
	public AudioClip clip_Explosion;
	private AudioSource source_Explosion;

	void Start()
	{
		this.source_Explosion = this.gameObject.AddComponent<AudioSource>();
		this.source_Explosion.clip = this.clip_Explosion;
		this.source_Explosion.volume = 1.0f;
		this.source_Explosion.loop = false;
		this.source_Explosion.Play();

		if(this.isLandExplosion)
		{
			Instantiate(this.fire, this.transform.position, this.transform.rotation);
		}
		Destroy(this.gameObject, this.destroyingTime);
	}
}
