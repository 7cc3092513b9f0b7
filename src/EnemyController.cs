/*
 * Drives a ranged enemy each frame: once the player is within activationDistance it turns toward
 * them, and runs at them if runTowrdsPlayer is set, while farther than attackDist, and stops and
 * shoots once within it. Update picks the mode. Attack gates shooting on a burst pause and on a
 * line-of-sight check from IsPlayerInFront. BulletFire spawns bullets, spends the magazine and
 * calls ReloadGun when it is empty. Reload state lives in isReloading and tempReloadTime, and
 * BulletFire clears it once Time.time passes the stored deadline.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour {

	private float localSpeed = 5f;

	public AnimationClip idleAnim;

	public AnimationClip attackAnim;

	public AnimationClip reloadAnim;

	public AnimationClip runAnim;

	public Transform bullet; 

	public Transform bulletPosition; 

	public Transform flamePos;

	public int activationDistance = 40;

	public float attackDist = 30;

	public Transform player;

	public float runSpeed = 2f;

	public Transform seePlayerFrom;

	public float bulletSpeed = 100;

	public int totalBulletsFireInSingleShoot = 1;

	public int currentBulletsInMagazine = 30;  

	public int maximumBulletsInMagazine = 30;

	public int totalBullets = 900000; 

	public float fireRate = 0.2f; 

	public float reloadTime = 2f; 

	public Status status;

	/// <summary>
	/// Absolute Time.time deadline written by ReloadGun, not a duration.
	/// </summary>
	private float tempReloadTime = 2f;

	void Start(){
		if (player == null) {
			player=GameObject.Find("Player").transform;
		}
		// tempspeed keeps the starting localSpeed so Update can restore it after Attack has set it
		// to zero.
		tempspeed = localSpeed;
	}
	private float tempspeed;

	public bool runTowrdsPlayer;

	void Update () {

		// A dead enemy returns before any animation call, so it keeps whatever clip was last
		// playing.
		if (status.hp <= 0) {
			return;
		}
		if(restart.isPause || HealthBar.curHealth<=0)
		{
			animation.Play(idleAnim.name,PlayMode.StopAll);
			return ;
		}


		if (Vector3.Distance (player.position, transform.position) <= activationDistance) {
			float distance=Vector3.Distance(transform.position,player.position);

			if(distance>attackDist){

				if(runTowrdsPlayer){
					RunTowardsPlayer();
				}

				localSpeed = tempspeed;
				// Slerp with a factor of deltaTime*9 eases the turn over several frames instead of
				// snapping to face the player.
				transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(player.position - transform.position ), Time.deltaTime*9);
				// Keeps only the yaw so the enemy stays upright when the player is above or below
				// it.
				transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
			}
			else if(distance<=attackDist){
				localSpeed = 0;
				Attack();
			}
			else{
				animation.Play(idleAnim.name,PlayMode.StopAll);
			}	

		}
		else{

			animation.Play(idleAnim.name,PlayMode.StopAll);
		}

		
	}

	private float time;

	void RunTowardsPlayer(){
		animation.Play(runAnim.name,PlayMode.StopAll);

		// Forward is pointed straight at the player, and Translate in local space then moves
		// runSpeed units per second along that line.
		transform.forward = player.position - transform.position;
		transform.Translate(Vector3.forward*runSpeed*Time.deltaTime);

	}

	float nextFire;
	float stopFiringForSomeTime;
	int countBullets;


	void Attack(){
	
		// Shoots only when the burst pause has ended and the linecast reaches the player;
		// otherwise idle plays, unless a reload is under way, so the reload clip is not cut off.
		if(Time.time>stopFiringForSomeTime && IsPlayerInFront()){

			BulletFire();
		}
		else if(!isReloading){
	        animation.Play(idleAnim.name,PlayMode.StopAll);
		}

		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(player.position - transform.position), Time.deltaTime*9);
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);

	}
     
	public GameObject flame;

	void Spark(){

		GameObject fla = Instantiate (flame, flamePos.transform.position, flamePos.transform.rotation) as GameObject;
		
		Destroy (fla,7.0e-08f);

		print ("Spark");
		Invoke("Spark",25f);
	}



	bool isReloading;

	float fireTime;

public PatrolBehavior patrolBehavior;

	private Vector3 _dir;

	public AnimationClip animIdle;

	public AnimationClip animFire;

	void BulletFire(){

		// Reloading ends lazily here, on the first shot attempt after the deadline, not on a
		// timer.
		if (isReloading && tempReloadTime< Time.time) {
			isReloading=false;
		}

		// nextFire spaces shots; with fireRate 0.2 there are at most five shots per second.
		if (Time.time > nextFire && !isReloading) {

			if(currentBulletsInMagazine>0){

				animation.Play(attackAnim.name,PlayMode.StopAll);
				
				for(var i=1;i<=totalBulletsFireInSingleShoot;i++)
				{
					Transform instantiatedBullet = Instantiate(bullet, bulletPosition.position,player.rotation) as Transform;

					// Velocity aims at the player's position at this moment, scaled to
					// bulletSpeed, so a moving player can step out of the path; each bullet is
					// removed after 2.5 seconds.
					Vector3 _dir=(player.position - bulletPosition.position).normalized*bulletSpeed;
					instantiatedBullet.rigidbody.velocity = _dir;
					Destroy(instantiatedBullet.gameObject,2.5f);
					
					currentBulletsInMagazine--;
				}
				

				nextFire = Time.time + fireRate;
				// countBullets counts shots, not bullets: it reaches 15 on the fifteenth shot,
				// resets, and stops fire for a random 2 to 5 seconds.
				countBullets++;
				if(countBullets>14){
					countBullets = 0;
					stopFiringForSomeTime = Random.Range(2f,5f)+Time.time;
				}
			}
			else{
				ReloadGun();
			}
		}
	}
	


	/// <summary>
	/// With no reserve left only isReloading is set, and the old deadline stays, so the next
	/// BulletFire after it clears the flag and comes back here.
	/// </summary>
	void ReloadGun(){

		isReloading = true;

		if(totalBullets>0){

			animation.Play(reloadAnim.name,PlayMode.StopAll);
			tempReloadTime = Time.time+reloadTime;
			// With a reserve of 900000 and a magazine size of 30, the reserve drops to 899970 and
			// the magazine fills to 30; a reserve of 12 gives a magazine of 12 and a reserve of 0.
			if(totalBullets>=maximumBulletsInMagazine){
				totalBullets-=maximumBulletsInMagazine;
				currentBulletsInMagazine = maximumBulletsInMagazine;
			}
			else{
				currentBulletsInMagazine = totalBullets;
				totalBullets = 0;
			}
		}
	}


	public float distance = 20f;

	public LayerMask mask;

	bool IsPlayerInFront(){

		RaycastHit hit;

		// Linecast from seePlayerFrom to the player against the layers in mask; true only if the
		// first collider hit is tagged Player, so anything in between blocks the shot.
		bool isHit = Physics.Linecast(seePlayerFrom.position,player.position,out hit,mask.value);

		if(isHit){

			if(hit.collider.tag == "Player"){
				// Scene-view debug line for half a second: green when the player is seen, red when
				// nothing was hit at all.
				Debug.DrawLine(seePlayerFrom.position, player.position,Color.green,0.5f);
				return true;
			}

		}
		else{
			Debug.DrawLine(seePlayerFrom.position, player.position,Color.red,0.5f);
		}

		return false;
	}

	/// <summary>
	/// Editor gizmos when selected: blue sphere for activationDistance, red sphere for attackDist.
	/// </summary>
	void OnDrawGizmosSelected(){
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere (transform.position, activationDistance);

		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (transform.position, attackDist);
	}


	public float fireRatio = 5f;
	float turnSpeed = 5f;


}
