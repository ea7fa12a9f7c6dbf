/*
 * Plays a water explosion sound, snaps the effect to y = 0, destroys it after 7 seconds, and
 * meanwhile eases font toward a point below it.
 */
using UnityEngine;

public class WaterExplosion_NE : MonoBehaviour
{
    public Transform font;
    public AudioClip clip_Explosion;
    private AudioSource source_Explosion;
    private Transform m_transform;

    void Awake()
    {
        m_transform = transform;

        source_Explosion = gameObject.GetComponent<AudioSource>();
        source_Explosion.clip = clip_Explosion;
        source_Explosion.volume = 1f;
        source_Explosion.Play();

        Destroy(gameObject, 7f);
        m_transform.position = new Vector3(m_transform.position.x, 0f, m_transform.position.z);
    }

    // 물기둥 폰트 상승
    void FixedUpdate()
    {
        // Each step moves font 0.15 × deltaTime of the remaining way toward a point 15 units along
        // the negative local up axis; with a 0.02 s step that is 0.3% per step.
        font.position = Vector3.Lerp(font.position, m_transform.TransformPoint(Vector3.up * -15f), Time.deltaTime * 0.15f);
    }
}
