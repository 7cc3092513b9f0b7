/*
 * Spawns patrolling enemies from generateObject at random generating points on a fixed timer and
 * decides when the level is won. Awake reads selectedLevel, resets Global.enemyCounter and, for
 * levels 1 to 10, starts WalkOnAtATime every deerGenerateTime seconds with no initial delay; level
 * 9 also activates secondGenerateObject. Update keeps totalGenPoints, how many generating points
 * can be picked, in step with the level. Each spawn gets a random patrol route plus the walk
 * animations and speed. Once the counter reaches the level's quota the timer stops.
 */
using UnityEngine;

public class GeneratePoints : MonoBehaviour {

	public PatrolPoints[] patrolPoints;

	public GameObject generateObject;
	public GameObject secondGenerateObject;
	public Transform[] generatingPoints;
	public AnimationClip[] walkAnimationList;
	public AnimationClip[] runAnimationList;
	int selectedLevel;
	public Material skb1;
	public Material skb2;
	public Material skb3;
	public Material skb4;
	public Material skb5;

	int totalGenPoints;

	[System.Serializable]
	public class PatrolPoints{
		
		public Transform[] points;
	}

	public float walkSpeed = 1.0f;
	public float runSpeed = 2.0f;

	/// <summary>
	/// Seven seconds between spawn attempts.
	/// </summary>
	private float deerGenerateTime = 7f;

	void Awake(){
		selectedLevel=PlayerPrefs.GetInt("selectedLevel",1);
		Global.enemyCounter=0;

			if (selectedLevel == 1) {
				InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
			} else if (selectedLevel == 2) {
			print ("level2");
				InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
			}

		 else if (selectedLevel == 3) {
			
			print ("level3");
			InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
			
		}

		 else if (selectedLevel == 4) {
			
			print ("level4");
			InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
			
		}

			else if(selectedLevel == 5){
			
			InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
		}
		 else if(selectedLevel == 6){
			
			InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
		}
		 else if(selectedLevel == 7){
			
			InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
			
		}
		 else if(selectedLevel == 8){
			
			InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
			
		}
		 else if(selectedLevel == 9){
				print("9");
			secondGenerateObject.SetActive(true);
			InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
			}

		 else if(selectedLevel == 10){
			
				InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
			}
	
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
			// Random.Range with ints excludes its upper bound, so level 3 picks points 0 to 2,
			// level 9 picks 0 to 4, and the default picks 0 or 1; generatingPoints needs at least
			// that many entries.
			if(selectedLevel == 3){
				totalGenPoints=3;
			}else if(selectedLevel == 5 ){
				totalGenPoints=4;
			}else if(selectedLevel == 7 ){
				totalGenPoints=4;
			}else if(selectedLevel ==9){
				totalGenPoints=5;
			}else{
				totalGenPoints=2;
			}
	}


	void WalkOnAtATime(){

		// A paused or ended tick spawns nothing and leaves the counter alone, but the repeat keeps
		// running.
		if (restart.isPause || Global.attack || Global.isSucess||Global.selectGuns) {
			return;
		}

		// Incremented before spawning, so the counter includes this spawn when quotas are checked
		// below.
		Global.enemyCounter++;



		// While totalGenPoints is still 0, Random.Range(0, 0) returns 0, so the first point is
		// used.
		GameObject instance = GameObject.Instantiate (generateObject, generatingPoints [Random.Range (0, totalGenPoints)].transform.position, Quaternion.identity) as GameObject;

			PatrolBehavior patrolBehavior = instance.GetComponent<PatrolBehavior> ();
			patrolBehavior.patrolPoints = patrolPoints [Random.Range (0, patrolPoints.Length)].points;

			patrolBehavior.patrolWalkAnimationList = walkAnimationList;
			patrolBehavior.patrolWalkSpeed = walkSpeed;

		// Quotas are 6, 8 and 10 for levels 1 to 3, 12 for levels 4 to 6, then 14, 16, 18 and 20;
		// on level 1 with no skipped ticks the sixth spawn comes about 35 seconds in. Success is
		// set only if no stag-tagged object exists on that one call, since the repeat is cancelled
		// right after.
		GameObject[] totalStag=GameObject.FindGameObjectsWithTag("stag");

			if(selectedLevel==1){

				if(Global.enemyCounter>=6){
					CancelInvoke("WalkOnAtATime");
					print ("cleared level");
					if(totalStag.Length == 0){
						Global.isSucess=true;
						print ("won");
					}
				}

			}else if(selectedLevel==2){
				if(Global.enemyCounter>=8){
					CancelInvoke("WalkOnAtATime");
					
					if(totalStag.Length == 0){
						Global.isSucess=true;
						print ("won");
					}
				}
			}else if(selectedLevel==3){
					if(Global.enemyCounter>=10){
					CancelInvoke("WalkOnAtATime");
				
					if(totalStag.Length == 0){
						Global.isSucess=true;
						print ("won");
					}
				}
			}
		 else if(selectedLevel==4){
			if(Global.enemyCounter>=12){
				CancelInvoke("WalkOnAtATime");
				if(totalStag.Length == 0){
					Global.isSucess=true;
					print ("won");
				}
			}
		}
			else if(selectedLevel==5){
				if(Global.enemyCounter>=12){
					CancelInvoke("WalkOnAtATime");
					
					if(totalStag.Length == 0){
						Global.isSucess=true;
						print ("won");
					}
				}
			}
		 else if(selectedLevel==6){
			if(Global.enemyCounter>=12){
				CancelInvoke("WalkOnAtATime");
				
				if(totalStag.Length == 0){
					Global.isSucess=true;
					print ("won");
				}
			}
		}
		 else if(selectedLevel==7){
			if(Global.enemyCounter>=14){
				CancelInvoke("WalkOnAtATime");
				
				if(totalStag.Length == 0){
					Global.isSucess=true;
					print ("won");
				}
			}
		}
		 else if(selectedLevel==8){
			if(Global.enemyCounter>=16){
				CancelInvoke("WalkOnAtATime");
				
				if(totalStag.Length == 0){
					Global.isSucess=true;
					print ("won");
				}
			}
		}
		 else if(selectedLevel==9){
			if(Global.enemyCounter>=18){
				CancelInvoke("WalkOnAtATime");
				
				if(totalStag.Length == 0){
					Global.isSucess=true;
					print ("won");
				}
			}
		}
		 else if(selectedLevel==10){
			if(Global.enemyCounter>=20){
				CancelInvoke("WalkOnAtATime");
				
				if(totalStag.Length == 0){
					Global.isSucess=true;
					print ("won");
				}
			}
		}



	}

	/// <summary>
	/// Spawns at any generating point, and Random.Range(0, 2) gives 0 or 1, so about half the
	/// spawns run with runAnimationList and runSpeed. At nine or more stag-tagged objects it
	/// restarts its own repeat after 13 seconds at 15-second intervals.
	/// </summary>
	void WalkAndRun(){

		GameObject instance = GameObject.Instantiate (generateObject,generatingPoints[Random.Range(0,generatingPoints.Length)].transform.position ,Quaternion.identity) as GameObject;

		PatrolBehavior patrolBehavior	= instance.GetComponent<PatrolBehavior>();
		patrolBehavior.patrolPoints = patrolPoints [Random.Range(0,patrolPoints.Length)].points;

		if(Random.Range(0,2)==1){
			patrolBehavior.patrolWalkAnimationList = runAnimationList;
			patrolBehavior.patrolWalkSpeed = runSpeed;
		}else{
			patrolBehavior.patrolWalkAnimationList = walkAnimationList;
			patrolBehavior.patrolWalkSpeed = walkSpeed;
		}

		GameObject[] totalStag=GameObject.FindGameObjectsWithTag("stag");

		if(totalStag.Length>=9){
			CancelInvoke("WalkAndRun");
			InvokeRepeating("WalkAndRun",13f,15f);
		}


	
	}
}
