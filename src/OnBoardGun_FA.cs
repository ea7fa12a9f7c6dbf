using UnityEngine;

public class OnBoardGun_FA : MonoBehaviour {

	int isEnemy;
	
	Ctrl_Aircraft_FA aircraft;
	
	
	public GameObject bullet;
   
	public int type_Target;
	
	Ctrl_WingCommander_FA wingCommand;
	
	
	
	float distance_Gunfire = 950; 		// 발사가능거리
	float limitedAngle = 30.0f;			// 발사가능각도
	
	float timeFire;						// 시간을 체크한다.
	float waitFire = 0.05f;				// 일정시간 이상이면 발포를 할 수 있다.
	int signal_GunFire;					// 발포하는 신호
	int countFire;						// 발포횟수
	int targetNum;						// 타겟

	int signal_HaveTarget;					// 타겟을 가지고 있는가?

	void Awake(){
		
		wingCommand = GameObject.Find("WingCommander_FA").GetComponent<Ctrl_WingCommander_FA>();
		aircraft = GetComponentInParent<Ctrl_Aircraft_FA>();
		isEnemy = aircraft.signal_IsEnemy;

	}
	
	void Update () {
	
		
	
		if(isEnemy == 0){	
		if(signal_HaveTarget == 0){	
		
		// Random.Range excludes its upper bound and starts at 1, so slot 0 is never chosen. One
		// slot is tried per frame until one passes.
		int target_Enemy = Random.Range(1, wingCommand.unitOn_Enemy.Length );	// 오브젝트 풀링으로 생성한 배열의 수Length 만큼 범위를 잡는다.
		
		if(wingCommand.unitOn_Enemy[target_Enemy] == 1 &&												// 활성화 
		Vector3.Distance(transform.position, wingCommand.transform_Enemy[target_Enemy].position) < distance_Gunfire && 	// 거리당 발사
		wingCommand.status_Enemy[target_Enemy] == 1 &&												// 적기가 살아있으면
		 Vector3.Angle(transform.forward,wingCommand.transform_Enemy[target_Enemy].position - transform.position) < limitedAngle 	// 각도 제한
		 ){
		
		// Aim is set only here, at acquisition; it is not updated while the target is held.
		transform.LookAt(wingCommand.transform_Enemy[target_Enemy].position);
		targetNum = target_Enemy;
		signal_HaveTarget = 1;
		return;
		}
		
		}
		}
	
		
		else{
		if(signal_HaveTarget == 0){		
		
		int target_OurForces = Random.Range(1, wingCommand.unitOn_OurForces.Length );	// 오브젝트 풀링으로 생성한 배열의 수Length 만큼 범위를 잡는다.
		
		
		if(wingCommand.unitOn_OurForces[target_OurForces] == 1 &&												// 활성화된 기체만
		Vector3.Distance(transform.position, wingCommand.transform_OurForces[target_OurForces].position) < distance_Gunfire &&	// distance_Gunfire 거리 내에 있으며
		wingCommand.status_OurForces[target_OurForces] == 1 &&															// 살아있으며
		 Vector3.Angle(transform.forward, wingCommand.transform_OurForces[target_OurForces].position - transform.position) < limitedAngle		// limitedAngle 각도 내에 있을 때
		 ) {
		
		transform.LookAt(wingCommand.transform_OurForces[target_OurForces].position);
		targetNum = target_OurForces;
		signal_HaveTarget = 1;
		return;
		}
		
		}
		}
//--------------------------------------------------------------
		
	if(signal_HaveTarget == 1 ){			// 타겟을 대상으로 할 때
		
		signal_GunFire = 1;
		
		bool targetLost;
		if(isEnemy == 0){
		// Only range and alive status end tracking; the 30° cone and the active flag are not
		// rechecked.
		targetLost = Vector3.Distance(transform.position, wingCommand.transform_Enemy[targetNum].position) >= distance_Gunfire ||	// 거리 내에 없거나
			wingCommand.status_Enemy[targetNum] != 1;																		// 타겟이 죽었으면
		}else{
		targetLost = Vector3.Distance(transform.position, wingCommand.transform_OurForces[targetNum].position) >= distance_Gunfire ||	// 거리 내에 없거나
			wingCommand.status_OurForces[targetNum] != 1;																	// 타겟이 죽었으면
		}
		
	if(targetLost)
		{
		
		signal_GunFire = 0;
		signal_HaveTarget = 0;	
		targetNum = 0;
		}
		
	}
		
//--------------------------------------------------------------
	
	if(signal_GunFire == 1 ){
	
		timeFire += Time.deltaTime;									// 발포시간을 잰다.

		if(timeFire > waitFire){										// 특정시간 이상이면
			int side = Random.Range(0,2);									// 좌 우 발포 랜덤선정
			
		// Both bounds are re-rolled on every check. Counts 0–22 never fire, 25–31 always do, and
		// 23–24 and 32–36 fire only on a lucky roll.
		if(countFire > Random.Range(22,25) && countFire < Random.Range(32,38)){ // 특정 발포수 후에 쉰다. 발포변경
		
		// Either way three bullets spawn at the gun's pose, and each bullet's own spawn spread
		// pulls them apart.
		if(side == 0){
			Instantiate(bullet, transform.position, transform.rotation);										 
			Instantiate(bullet, transform.position, transform.rotation);										 
			Instantiate(bullet, transform.position, transform.rotation);										 
		}
		
		if(side == 1){
			Instantiate(bullet, transform.position, transform.rotation);										 
			Instantiate(bullet, transform.position, transform.rotation);										 
			Instantiate(bullet, transform.position, transform.rotation);										 
		}
		
		}
		
		
		countFire++;
		timeFire = 0;
		signal_GunFire = 0;	
		}	
		
		// Counts past 80–84 end the cycle and drop the target, so the next burst starts with a new
		// random pick.
		if(countFire > Random.Range(80,85)){							// 특정 발포수 후에 쉰다 발포 정지
		signal_GunFire = 0;
		signal_HaveTarget = 0;
		countFire = 0;
		}	
		
		}
	}
}
