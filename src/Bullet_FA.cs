using UnityEngine;

public class Bullet_FA : MonoBehaviour {

	Rigidbody m_rigidbody; // // 자신의 RigidBody
	
	public int type_Bullet;			
	
	public float velocityBullet; // 총알 속도
	
	public GameObject bulletHit;	
	
	int signal_IsHit;
	
	void Awake(){
		
		m_rigidbody = GetComponent<Rigidbody>();	// 총알에 있는 RigidBody를 m_rigidbody에 할당
		
		float target_X = 0.0f;
		float target_Y = 0.0f;
		
		// Spread is rolled once at spawn, so type_Bullet must already be set on the prefab. Type 1
		// is tilted further and spreads six times wider sideways (±1.2 against ±0.2).
		if(type_Bullet == 0){
		target_X = Random.Range(-0.8f,-0.2f);	// 총알이 나갈 때 X축 회전값을 랜덤하게 조정하여 탄착을 분산시킨다.
		target_Y = Random.Range(-0.2f,0.2f);	// 총알이 나갈 때 Y축 회전값을 랜덤하게 조정하여 탄착을 분산시킨다.
		}
		
		if(type_Bullet == 1){
		target_X = Random.Range(-1.8f,-1.2f);	// 총알이 나갈 때 X축 회전값을 랜덤하게 조정하여 탄착을 분산시킨다.
		target_Y = Random.Range(-1.2f,1.2f);	// 총알이 나갈 때 Y축 회전값을 랜덤하게 조정하여 탄착을 분산시킨다.
		}

		transform.localEulerAngles += new Vector3(target_X,target_Y,0.0f);
		
		Destroy(gameObject, 5.0f);	// 5초후 제거함
		
	}

	
	
	void OnTriggerEnter(Collider other){
	if(other.gameObject.tag == "Enemy" || other.gameObject.tag == "OurForces"){
	Destroy(gameObject, 0.01f);
	}
	}
	
	void FixedUpdate () {
		
		// Overwritten every physics step, so gravity and contacts never change the bullet's speed
		// or heading.
		m_rigidbody.velocity = transform.forward * velocityBullet; // 총알의 정지질량 제거
		
		
		
		RaycastHit hit;
		
		// Rays are tried in order and stop at the first hit, so only that one collider is tested
		// for Land.
		if(Physics.Raycast (transform.position, transform.TransformDirection (Vector3.forward), out hit, 15) ||	
		Physics.Raycast (transform.position, transform.TransformDirection (Vector3.up), out hit, 15) ||		
		Physics.Raycast (transform.position, transform.TransformDirection (-Vector3.up), out hit, 15) ||		
		Physics.Raycast (transform.position, transform.TransformDirection (Vector3.right), out hit, 15) ||		
		Physics.Raycast (transform.position, transform.TransformDirection (-Vector3.right), out hit, 15)) {		
		
		
		if (hit.collider.gameObject.tag == "Land" && signal_IsHit == 0 ) {
		signal_IsHit= 1;
		gameObject.GetComponent<Collider>().isTrigger = false;
		m_rigidbody.velocity = transform.forward * 0.0f;
		Instantiate(bulletHit, transform.position, hit.collider.transform.rotation);
		Destroy(gameObject);
		}
		}
		
	}
}
