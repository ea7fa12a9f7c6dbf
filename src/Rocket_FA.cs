using UnityEngine;

public class Rocket_FA : MonoBehaviour {

	Rigidbody m_rigidbody; // 로켓의 RigidBody
	
	float velocityRocket = 750.0f; // 로켓 속도
	
	int type_Rocket;
	
	public Texture image_TargetGreen;		// 표적 틀 형태
	public Texture image_TargetRed;		// 표적 틀 형태
	
	Vector3 vTarget;
	
	public GameObject explosion;
	public GameObject airExplosion;
	
	Ctrl_WingCommander_FA wingCommand;
	
	Transform pos_View;
	
	public AudioClip rocketSoundClip;
	AudioSource rocketSoundSource;
	
	/// <summary>
	/// Marker size scales with screen height using integer maths: 1080 px gives 36 px.
	/// </summary>
	int size_TI;
	
	int aircraftNum;
	int affiliatedGroup;
	int aircraftOrder;
	
	int signal_IsExplosion;
	
	
	float waitReady = 0.5f;
	float timeReady;
	int signal_Ready;
	
	float waitTO = 10.0f;
	float timeTO;
	int signal_TimeOut;

	void Awake(){
		size_TI = (int)(Screen.height / 30.0f) ;
		
		m_rigidbody = GetComponent<Rigidbody>();	// 로켓에 있는 RigidBody를 m_rigidbody에 할당
		// This is set before the spread below, so the first push follows the unspread heading
		// until FixedUpdate re-aims it.
		m_rigidbody.velocity = transform.forward * velocityRocket;
		
		wingCommand = GameObject.Find("WingCommander_FA").GetComponent<Ctrl_WingCommander_FA>();
		
		pos_View = GameObject.Find("MainView_FA").GetComponent<Transform>();

		
		float target_X = Random.Range(-1.1f,0.9f);	
		float target_Y = Random.Range(-0.2f,0.2f);	
		transform.localEulerAngles += new Vector3(target_X,target_Y,0.0f);
		
		rocketSoundSource = gameObject.AddComponent<AudioSource>();	
		rocketSoundSource.clip = rocketSoundClip;	
		rocketSoundSource.Play();		

		// The collider starts almost point-sized; Update grows it to 5 once waitReady has passed.
		gameObject.GetComponent<SphereCollider>().radius = 0.01f;
		
		// The launcher is taken to be a tagged aircraft within 50 units, and if several are found
		// the last one wins. If none is found, affiliatedGroup stays 0, so the rocket neither
		// marks itself nor detects targets.
		Collider[] hitTargets = Physics.OverlapSphere(transform.position, 50);  // 50 m 이하의 표적 검출
					
		foreach(Collider hit in hitTargets){		// 표적이면면

			if(hit.gameObject.tag == "OurForces" || hit.gameObject.tag == "Enemy"){	// 태그가 OurForces나 Enemy라면
		
			if(hit.GetComponent<Ctrl_Aircraft_FA>().signal_IsEnemy == 0){		// 아군인가?
			aircraftNum = hit.GetComponent<Ctrl_Aircraft_FA>().viewNum_OurForces;	// 로켓의 담당기체번호
			aircraftOrder = hit.GetComponent<Ctrl_Aircraft_FA>().flightOrder;		// 로켓 담당기체의 비행임무
			
			// Only launchers with type_Aircraft 2 give a guided, marked rocket with the timeout;
			// other rockets fly straight.
			if( hit.GetComponent<Ctrl_Aircraft_FA>().type_Aircraft == 2){		// 지상공격기 일 때
			type_Rocket = 1;
			}
			
			affiliatedGroup = 1;										// 속한그룹
			}
			
			if(hit.GetComponent<Ctrl_Aircraft_FA>().signal_IsEnemy == 1){
			aircraftNum = hit.GetComponent<Ctrl_Aircraft_FA>().viewNum_Enemy;
			aircraftOrder = hit.GetComponent<Ctrl_Aircraft_FA>().flightOrder;
			
			if( hit.GetComponent<Ctrl_Aircraft_FA>().type_Aircraft == 2){
			type_Rocket = 1;
			}
			
			affiliatedGroup = 2;
			}
			}
		}
		
		Destroy(gameObject,50.0f);	// 로켓 자동 제거
			
	}
	
	void OnGUI(){
	
			Vector3 gamePos = Camera.main.WorldToScreenPoint(transform.position);   // 유니티 월드상의 좌표를 화면상 좌표로 변경
			Vector3 gameVec = pos_View.position - transform.position;

//-------------------------------------적기 위치 표현

			if(type_Rocket == 1){

			// Marks only when the rocket lies in front of the view, since points behind the camera
			// project mirrored.
			if(Vector3.Dot(gameVec, pos_View.forward) <= 0 ){
			
			if( gamePos.x < size_TI/2 ||					        // 표적이 화면 왼쪽을 벗어났거나
				gamePos.x > Screen.width - size_TI/2 ||		// 표적이 화면 오른쪽을 벗어났거나
				gamePos.y < size_TI/2 ||					        // 표적이 화면 아래쪽을 벗어났거나
				gamePos.y > Screen.height - size_TI/2 )		// 표적이 화면 위쪽을 벗어났다.
				{
				
				}else{										// 표적이 화면에 잡혀 있을 때 
			
			////////////////////// 적기 위치 표시
			if(affiliatedGroup == 1){
			// GUI y runs from the top, hence Screen.height - y. With size_TI 36 the square is 24
			// px, and its 12 px offset centres it on the rocket.
			GUI.DrawTexture(new Rect(gamePos.x - size_TI/3,Screen.height - gamePos.y - size_TI/3, 
				size_TI /1.5f, size_TI/1.5f),image_TargetGreen,ScaleMode.StretchToFill,true,0);
				}
				
			if(affiliatedGroup == 2){
			GUI.DrawTexture(new Rect(gamePos.x - size_TI/3,Screen.height - gamePos.y - size_TI/3, 
				size_TI /1.5f, size_TI/1.5f),image_TargetRed,ScaleMode.StretchToFill,true,0);
				}
			}

			}
			}
	
	}
	
	
	
	void OnCollisionEnter (Collision other) {		// 지면에 맞았을 때
	if(other.gameObject.tag == "Land"){
	if(signal_IsExplosion == 0){								
			Instantiate(explosion, transform.position, other.transform.rotation);
			signal_IsExplosion = 1;
			}
	// Zeroed speed holds the rocket for the 1.5 s before removal; the signal stops a second
	// explosion.
	velocityRocket = 0 ;
	m_rigidbody.velocity = transform.forward * velocityRocket; 	// 폭발하기 직전에 속도를 제한한다.
		Destroy(gameObject,1.5f);							// 폭발시에는 1.5초 후에 사라진다.
	}

	}
	
	void GuidedToTarget(){

	// flightOrder 2 steers at an air target and 3 at a land unit. aircraftNum 0 or a null lookup
	// leaves vTarget at its previous value.
	if(affiliatedGroup == 1){
	
	if(aircraftOrder == 2){	
	
	if(aircraftNum != 0 && wingCommand.FindMyAirTargetTransform_OurForces(aircraftNum) != null){
	vTarget = wingCommand.FindMyAirTargetTransform_OurForces(aircraftNum).position;
	}		
	}
	
	
	if(aircraftOrder == 3){				
	
	if(aircraftNum != 0 && wingCommand.FindMyLandUnitTransform_OurForces(aircraftNum) != null){
	vTarget = wingCommand.FindMyLandUnitTransform_OurForces(aircraftNum).position;
	}
	}
		
	}

	if(affiliatedGroup == 2){
		
	if(aircraftOrder == 2){	
	if(aircraftNum != 0 && wingCommand.FindMyAirTargetTransform_Enemy(aircraftNum) != null){
	vTarget = wingCommand.FindMyAirTargetTransform_Enemy(aircraftNum).position;
	}
	}
	
	if(aircraftOrder == 3){	
	if(aircraftNum != 0 && wingCommand.FindMyLandUnitTransform_Enemy(aircraftNum) != null){
	vTarget = wingCommand.FindMyLandUnitTransform_Enemy(aircraftNum).position;
	}
	}
	
	}
	
	if(aircraftOrder == 2 || aircraftOrder == 3){
	
	// Compares distances from points 10 units above and below to choose pitch; positive X rotation
	// pitches down. At 50°/s and a 0.02 s step this is 1° per step.
	if(Vector3.Distance(vTarget, transform.TransformPoint(Vector3.up * 10)) > Vector3.Distance(vTarget, transform.TransformPoint(Vector3.up * -10))){	// 타겟이 로켓의 아래에 있으면
	transform.Rotate(Time.deltaTime * 50,0,0);			// 아래로 회전함
	}
	if(Vector3.Distance(vTarget, transform.TransformPoint(Vector3.up * 10)) < Vector3.Distance(vTarget, transform.TransformPoint(Vector3.up * -10))){	// 타겟이 로켓의 위에 있으면
	transform.Rotate(Time.deltaTime * -50,0,0);			// 위로 회전함
	}
	
	if(Vector3.Distance(vTarget, transform.TransformPoint(Vector3.right * 10)) < Vector3.Distance(vTarget, transform.TransformPoint(Vector3.right * -10))){	// 타겟이 로켓의 오른쪽에 있으면
	transform.Rotate(0,Time.deltaTime * 50,0);			// 오른쪽으로 회전함
	}
	if(Vector3.Distance(vTarget, transform.TransformPoint(Vector3.right * 10)) > Vector3.Distance(vTarget, transform.TransformPoint(Vector3.right * -10))){	// 타겟이 로켓의 왼쪽에 있으면
	transform.Rotate(0,Time.deltaTime * -50,0);			// 왼쪽으로 회전함
	}
	}
	
	
	
	}
	
	void DetectLand () {
		
		RaycastHit hit;
		
		// The forward ray reaches 50 units and the others 25; only the first ray that hits is
		// tested.
		if(Physics.Raycast (transform.position, transform.TransformDirection (Vector3.forward), out hit, 50) ||
		Physics.Raycast (transform.position, transform.TransformDirection (Vector3.up), out hit, 25) ||		
		Physics.Raycast (transform.position, transform.TransformDirection (-Vector3.up), out hit, 25) ||		
		Physics.Raycast (transform.position, transform.TransformDirection (Vector3.right), out hit, 25) ||		
		Physics.Raycast (transform.position, transform.TransformDirection (-Vector3.right), out hit, 25)) {		
		
		if (hit.collider.gameObject.tag == "Land" && signal_IsExplosion == 0 ) {
		signal_IsExplosion= 1;
		gameObject.GetComponent<Collider>().isTrigger = false;
		Instantiate(explosion, transform.position, hit.collider.transform.rotation);
		m_rigidbody.velocity = transform.forward * 0.0f;
		Destroy(gameObject,0.1f);
		}
		}
		
		
	}
	
	
	
	void DetectTarget () {
		
		RaycastHit hit;
		
		if(Physics.Raycast (transform.position, transform.TransformDirection (Vector3.forward), out hit, 50) ||
		Physics.Raycast (transform.position, transform.TransformDirection (Vector3.up), out hit, 25) ||		
		Physics.Raycast (transform.position, transform.TransformDirection (-Vector3.up), out hit, 25) ||		
		Physics.Raycast (transform.position, transform.TransformDirection (Vector3.right), out hit, 25) ||		
		Physics.Raycast (transform.position, transform.TransformDirection (-Vector3.right), out hit, 25)) {		
		
		if(affiliatedGroup == 1){
		// Only the opposing side's tag triggers; if the first hit is terrain or a friendly, any
		// other collider is never checked.
		if (hit.collider.gameObject.tag == "Enemy" && signal_IsExplosion == 0 ) {
		signal_IsExplosion= 1;
		Instantiate(airExplosion, transform.position, hit.collider.transform.rotation);
		Destroy(gameObject,0.1f);
		}
		}
		
		if(affiliatedGroup == 2){
		if (hit.collider.gameObject.tag == "OurForces" && signal_IsExplosion == 0 ) {
		signal_IsExplosion= 1;
		Instantiate(airExplosion, transform.position, hit.collider.transform.rotation);
		Destroy(gameObject,0.1f);
		}
		}
		}
		
	}
	
	
	void Update () {
		
		if(signal_Ready == 0){		// 준비가 되지 않은 상태라면
		timeReady += Time.deltaTime;		// 준비시간 카운트를 센다.
		
		if(timeReady > waitReady){						// 카운트한 시간이 준비시간 이상이면
		gameObject.GetComponent<SphereCollider>().radius = 5.0f;	// collidor의 범위가 넓어 발사직후 폭발되던것을 방지하기위해
		signal_Ready = 1;					// 로켓 준비 신호 발행
		timeReady = 0;						// 시간 초기화
		}
		
		}
		
		
		
		if(type_Rocket == 1){
		
		// The timeout bursts the rocket in the air, so it does not linger after a miss.
		if(signal_TimeOut == 0){		// 어느정도 시기동안 감지하지 못하면 폭발함으로써 너무 오래 남지 않게됨
		timeTO += Time.deltaTime;		// 폭발 카운트를 센다.
		
		if(timeTO > waitTO){						// 카운트한 시간이 폭발시간 이상이면
			signal_IsExplosion = 1;		// 폭발 신호 발행
			Instantiate(airExplosion, transform.position, transform.rotation);
			Destroy(gameObject,0.1f);
		signal_TimeOut = 1;					// 타임 오버신호 발행
		timeTO = 0;							// 시간 초기화
		}
		
		}
		}
	}
	
	void FixedUpdate () {
	
		// Steering runs before velocity is reapplied, so the new heading takes effect in the same
		// step.
		if(type_Rocket == 1 && signal_Ready == 1){			// 지상 공격기이며 준비가 되었을 때
			GuidedToTarget();
		}
	
		DetectLand();
		DetectTarget();
		
	
		
		if(signal_IsExplosion == 0){					// 폭발하지 않았다면
		m_rigidbody.velocity = transform.forward * velocityRocket; 	// 정지질량 제거
		}
		
	}
}
