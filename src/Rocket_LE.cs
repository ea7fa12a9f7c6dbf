/*
 * Flies a projectile straight along its facing, with a small random spread set at spawn and a
 * one-shot launch sound, and removes it on a hit or after 15.5 seconds. In OnTriggerEnter the
 * isNeutral and isEnemy flags choose which tags count as hits, and touching Land also spawns
 * landExplosion.
 */
using UnityEngine;

public class Rocket_LE : MonoBehaviour
{
    public bool isEnemy; // 적탄인지 확인 bool
    public bool isNeutral; // 고정 익스여부

    public GameObject landExplosion; // 땅에 맞을 때 터질 으쌰 으쌰

    private float velocity; // 탄 속도
    public AudioClip clip_Sound;
    private AudioSource source_Sound;

    private Transform m_transform;


    void Start()
    {
        
        // The audio source is added at runtime, so the prefab needs none, and clip_Sound plays
        // once.
        source_Sound = gameObject.AddComponent<AudioSource>();
        source_Sound.clip = clip_Sound;
        source_Sound.volume = 0.2f;
        source_Sound.loop = false;
        source_Sound.Play();

        m_transform = transform;

        // 탄도의 탄착점을 흩어 놓는다.
        m_transform.localEulerAngles += new Vector3(Random.Range(-0.85f, 0.85f), Random.Range(-0.85f, 0.85f), 0f);

        velocity = 3.5f; // 포 속도

        // Takes one movement step before the first FixedUpdate, using the same easing as
        // FixedUpdate.
        m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 10f), Time.deltaTime * velocity);
        // Removes a rocket that never hits anything after 15.5 seconds.
        Destroy(gameObject, 15.5f);
    }

    void OnTriggerEnter(Collider other)
    {
        // Neutral rockets stop on either side's tag; otherwise only the opposing side's tag
        // destroys the rocket, and same-side colliders are passed through.
        if (!isNeutral)
        {
            if (!isEnemy)
            {
                if (other.gameObject.CompareTag("Enemy")) // 아군 탄인데 적을 맞출 때
                {
                    Destroy(gameObject, 0.1f);
                }
            }
            else
            {
                if (other.gameObject.CompareTag("Player")) // 적 탄인데 아군을 맞출 때
                {
                    Destroy(gameObject, 0.1f);
                }
            }
        }
        else
        {
            if (other.gameObject.CompareTag("Player") ||
            other.gameObject.CompareTag("Enemy")) // 고정표적 적 탄
            {
                Destroy(gameObject, 0.1f);
            }
        }

        // Checked apart from the side rules, so a rocket of any kind that touches ground explodes.
        if (other.gameObject.CompareTag("Land")) // 땅에 맞을 때
        {
            // The explosion is placed one unit behind the rocket along its flight direction.
            Instantiate(landExplosion, m_transform.TransformPoint(Vector3.forward * -1f), Quaternion.Euler(Vector3.up));
            Destroy(gameObject, 0.1f);
        }
    }

    void FixedUpdate()
    {
        // The target is always 10 units ahead, so each step covers deltaTime × velocity of that
        // distance: with a 0.02 s fixed step that is 0.07 × 10 = 0.7 units, about 35 units per
        // second, and the speed stays constant because the target moves with the rocket.
        m_transform.position = Vector3.Lerp(m_transform.position, m_transform.TransformPoint(Vector3.forward * 10f), Time.deltaTime * velocity);
    }
}
