/*
 * Plays a one-shot clip at 0.65 volume that fades by 0.3 per second, to zero after about 2.2 s;
 * the object goes at 3.5 s.
 */
using UnityEngine;

public class PassEffect_LE : MonoBehaviour
{
	public AudioClip clip_PassEffect;
	AudioSource source_PassEffect;
	
	void Start()
	{
		source_PassEffect = gameObject.AddComponent <AudioSource> ();
		
		source_PassEffect.clip = clip_PassEffect;
		source_PassEffect.volume = 0.65f;
		source_PassEffect.loop = false;
		
		source_PassEffect.Play();
		
		Destroy(gameObject, 3.5f);
	}
	
	void Update()
	{
		source_PassEffect.volume -= Time.deltaTime * 0.3f;
	}
}
