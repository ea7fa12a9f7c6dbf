/*
 * Starts the background clip on the object's AudioSource in Awake. Unless exceptClient is set,
 * Update then overrides the volume each frame, 0.3 while the main menu's soundOn is true and
 * silent otherwise, so the volume field only stays in effect with exceptClient.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainBGM_LE : MonoBehaviour
{	
	public bool soundLoop;
	public float volume;
	public bool exceptClient;
	public AudioClip clip_BGM;
	private AudioSource source_BGM;
	private MainClientManager_LE mainClient;
	
	void Awake()
	{
		if(!exceptClient)
		{
			this.mainClient = GameObject.Find("MainClientManager_LE").GetComponent<MainClientManager_LE>();
		}

		this.source_BGM = this.gameObject.GetComponent<AudioSource>();

		this.source_BGM.clip = this.clip_BGM;
		if(soundLoop)
		{
			this.source_BGM.loop = true;
		}
		else
		{
			this.source_BGM.loop = false;
		}            
		this.source_BGM.volume = this.volume;
		this.source_BGM.Play();
	}

	void Update()
	{
		if(!exceptClient)
		{
			if(this.mainClient.soundOn)
			{
				this.source_BGM.volume = 0.3f;
			}
			else
			{
				this.source_BGM.volume = 0.0f;
			}
		}
	}
}
