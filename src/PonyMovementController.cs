/*
 * Moves the player's pony by tap or click and starts its interactions. Each Update checks that no
 * manager is blocking input, casts a ray from the pointer, and sends the hit to one of three
 * paths: approach another pony to talk, walk to an action object, or walk to the ground point.
 * Once the pony is close enough, StartAction or StartActionObject freezes the NavMeshAgent through
 * BlockPony(false) and hands control to DialogManager or ActionsManager; EndAction and
 * EndActionObject undo this. The same class is also on the receiving side: another pony's
 * controller calls StopMoving and ResumeMoving to hold and release this one. FixedUpdate feeds the
 * animator's speed and random idle switches, and the friend and AI-data helpers pick a
 * per-location array by scene name and the partner's indexInArray.
 */
using UnityEngine;
using System.Collections;

public class PonyMovementController : MonoBehaviour {

  /// <summary>
  /// Update does nothing while this is false; Start sets it true.
  /// </summary>
  public bool canMove;

  Ray ray;
  RaycastHit hit;
  NavMeshAgent ponyAgent;
  GameObject clickDecal;
  Animator animator;
  float speed;

  /// <summary>
  /// On mobile, a held touch only steers once 0.5 s have passed since endTouchTime; for example,
  /// after a lift at t=3.0, holds are ignored until t is past 3.5.
  /// </summary>
  float canMoveDelay = 0.5f;

  int collisionLayers;
  /// <summary>
  /// The touch counters are recounted only on mobile, so on desktop fingerCount keeps its default 0
  /// and the press check below always passes.
  /// </summary>
  int fingerCount;
  int endFingerCount;
  float endTouchTime;
  
  /// <summary>
  /// Once the pony held in ponyAI is closer than this on the XZ plane, Update calls StartAction.
  /// </summary>
  float talkDist = 2f;
  /// <summary>
  /// The pony being approached or talked to. It can carry a PonyAIMovementController (an AI pony)
  /// or a PonyMovementController (another player pony), and callers choose the component by scene
  /// name.
  /// </summary>
  GameObject ponyAI;
  GameObject actionObject;
  /// <summary>
  /// True during a dialogue or object action, or while this pony is held by another. It gates the
  /// desktop click branch and both proximity checks, and the 0.1 s coroutine clears it.
  /// </summary>
  bool action;

  /// <summary>
  /// A tap on another pony only counts when its XZ distance is strictly between 2.25 and 15. At 1.8
  /// or 20 the tap does nothing at all; the pony does not walk to the hit point either.
  /// </summary>
  float minDistToTalk = 2.25f;
  float maxDistToTalk = 15f;

  /// <summary>
  /// Copied each frame from the target's ActionObjectController before the range check.
  /// </summary>
  float actionDist;

  float idleSwitchTimeMin = 5f;
  float idleSwitchTimeMax = 10f;
  /// <summary>
  /// Seconds until the next idle switch, and the time gathered toward it; both are zeroed when the
  /// pony first goes idle.
  /// </summary>
  float idleSwitchTime = 0f;
  float idleCurrentTime = 0f;
  bool idleSet = false;

  /// <summary>
  /// Set by StopMoving to the pony that stopped this one, and cleared by ResumeMoving.
  /// </summary>
  GameObject otherPony;

  void Awake() {
    // Components are cached in Awake; the click decal object must exist with its tag, or the decal
    // code fails later.
    ponyAgent = GetComponent<NavMeshAgent>();
    animator = GetComponent<Animator>();
    clickDecal = GameObject.FindGameObjectWithTag("ClickDecal");
  }

  void Start() {
    // Builds a mask with bits 10, 14, 17 and 30 set, so every raycast here can only hit colliders
    // on those layers.
    collisionLayers = (1 << 10) | (1 << 14) | (1 << 17) | (1 << 30);
    canMove = true;
  }
	
	void Update () {
    // Every manager named here must have a live instance, and any one of these flags suspends all
    // pointer handling.
    if(canMove && !GUIManager.instance.guiHit && !PauseManager.instance.pause && !TimeManager.instance.zeroSpeed && !InterfaceManager.instance.guiInterface && !TutorialManager.instance.tutorial) {
      // Outside the farm scene input is always handled; in the farm only when a BuildManager
      // exists and is not in building mode.
      if(Application.loadedLevelName != PWGlobal.Location["FARM"] || (BuildManager.instance && !BuildManager.instance.building)) {
        if(PWUtilities.IsMobile()) {
    			fingerCount = 0;
          endFingerCount = 0;
    			foreach(Touch touch in Input.touches) {
    				if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
    					fingerCount++;
    				}
    				else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
    					endFingerCount++;
    				}
    			}
          // Because && binds before ||, this is endFingerCount > 1 or (one finger still down and
          // one ended). Either case stamps endTouchTime and starts the canMoveDelay window.
          if(endFingerCount > 1 || fingerCount == 1 && endFingerCount == 1) {
            endTouchTime = Time.time;
          }
    		}
        
        // Only the press frame shows the decal. The ray reaches 100 units here, and the decal
        // appears only when the hit height is within [0, 0.15], lifted 0.05 above the hit.
        if(Input.GetMouseButtonDown(0) && fingerCount < 2) {
          ray = Camera.main.ScreenPointToRay(Input.mousePosition);
          if(Physics.Raycast(ray, out hit, 100, collisionLayers)) {
            if(hit.point.y >= 0 && hit.point.y <= 0.15f) {
              clickDecal.transform.position = new Vector3(hit.point.x, hit.point.y + 0.05f, hit.point.z);
              clickDecal.particleEmitter.Emit(1);
            }
          }
        }
        if(PWUtilities.IsMobile()) {
          // Mobile steering needs a held touch, fewer than two fingers, and the delay since the
          // last lift to have passed.
          if(Input.GetMouseButton(0) && fingerCount < 2 && Time.time - endTouchTime > canMoveDelay) {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionLayers)) { 
              // AI ponies can only be picked when the active pony's isChild is 0; otherwise an AI
              // hit falls through to the later branches.
              if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].isChild == 0 && LayerMask.LayerToName(hit.collider.gameObject.layer) == "AI") {
                // Tapping the same pony again does nothing. Switching to a new one first releases
                // the old one so it is not left frozen, then stops the new one and paths to it.
                if(ponyAI != hit.collider.gameObject) {
                  float dist = CalculateDistance(transform.position, hit.collider.transform.position);
                  if(dist > minDistToTalk && dist < maxDistToTalk) {
                    if(ponyAI != null) {
                      ponyAI.GetComponent<PonyAIMovementController>().ResumeMoving();
                    }
                    ponyAI = hit.collider.gameObject;
                    ponyAI.GetComponent<PonyAIMovementController>().StopMoving(this.gameObject);
                    ponyAgent.SetDestination(ponyAI.transform.position);
                  }
                }
              }
              else if(LayerMask.LayerToName(hit.collider.gameObject.layer) == "Player" && hit.collider.gameObject != this.gameObject) {
                if(ponyAI != hit.collider.gameObject) {
                  float dist = CalculateDistance(transform.position, hit.collider.transform.position);
                  if(dist > minDistToTalk && dist < maxDistToTalk) {
                    if(ponyAI != null) {
                      ponyAI.GetComponent<PonyMovementController>().ResumeMoving();
                    }
                    ponyAI = hit.collider.gameObject;
                    ponyAI.GetComponent<PonyMovementController>().StopMoving(this.gameObject);
                    ponyAgent.SetDestination(ponyAI.transform.position);
                  }
                }
              }
              else if (hit.collider.gameObject.tag == "ActionObject") {
                if(actionObject != hit.collider.gameObject) {
                  actionObject = hit.collider.gameObject;
                  ponyAgent.SetDestination(actionObject.transform.position);
                }
              }
              else {
                ponyAgent.SetDestination(hit.point);
                if(ponyAI) {
                  if(Application.loadedLevelName != PWGlobal.Location["FARM"]) {
                    ponyAI.GetComponent<PonyAIMovementController>().ResumeMoving();
                  }
                  else {
                    ponyAI.GetComponent<PonyMovementController>().ResumeMoving();
                  }
                  ponyAI = null;
                }
                if(actionObject) {
                  actionObject = null;
                }
              }
            }
          }
        }
        else {
          // Desktop follows the same routing on every held frame, but skips the raycast handling
          // while action is true.
          if(Input.GetMouseButton(0)) { 
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if(Physics.Raycast(ray, out hit, Mathf.Infinity, collisionLayers) && !action) {
              if(DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].isChild == 0 && LayerMask.LayerToName(hit.collider.gameObject.layer) == "AI") {
                if(ponyAI != hit.collider.gameObject) {
                  float dist = CalculateDistance(transform.position, hit.collider.transform.position);
                  if(dist > minDistToTalk && dist < maxDistToTalk) {
                    if(ponyAI != null) {
                      ponyAI.GetComponent<PonyAIMovementController>().ResumeMoving();
                    }
                    ponyAI = hit.collider.gameObject;
                    ponyAI.GetComponent<PonyAIMovementController>().StopMoving(this.gameObject);
                    ponyAgent.SetDestination(ponyAI.transform.position);
                  }
                }
              }
              else if(LayerMask.LayerToName(hit.collider.gameObject.layer) == "Player" && hit.collider.gameObject != this.gameObject) {
                if(ponyAI != hit.collider.gameObject) {
                  float dist = CalculateDistance(transform.position, hit.collider.transform.position);
                  if(dist > minDistToTalk && dist < maxDistToTalk) {
                    if(ponyAI != null) {
                      ponyAI.GetComponent<PonyMovementController>().ResumeMoving();
                    }
                    ponyAI = hit.collider.gameObject;
                    ponyAI.GetComponent<PonyMovementController>().StopMoving(this.gameObject);
                    ponyAgent.SetDestination(ponyAI.transform.position);
                  }
                }
              }
              else if (hit.collider.gameObject.tag == "ActionObject") {
                if(actionObject != hit.collider.gameObject) {
                  actionObject = hit.collider.gameObject;
                  ponyAgent.SetDestination(actionObject.transform.position);
                }
              }
              else {
                ponyAgent.SetDestination(hit.point);
                if(ponyAI) {
                  if(Application.loadedLevelName != PWGlobal.Location["FARM"]) {
                    ponyAI.GetComponent<PonyAIMovementController>().ResumeMoving();
                  }
                  else {
                    ponyAI.GetComponent<PonyMovementController>().ResumeMoving();
                  }
                  ponyAI = null;
                }
                if(actionObject) {
                  actionObject = null;
                }
              }
            }
          }
        }
        // Runs every frame, so talking starts as soon as the approach brings the ponies within
        // talkDist. The action flag keeps it from starting twice.
        if(ponyAI && !action) {
          float dist = CalculateDistance(transform.position, ponyAI.transform.position);
          if(dist < talkDist) {
            StartAction();
          }
        }
        // For example, with aoc.actionDist 1.5 and a distance of 1.2, StartActionObject runs with
        // the object's actionType.
        if(actionObject && !action) {
          float dist = CalculateDistance(transform.position, actionObject.transform.position);
          ActionObjectController aoc = actionObject.GetComponent<ActionObjectController>();
          actionDist = aoc.actionDist;
          if(dist < actionDist) {
            StartActionObject(aoc.actionType);
          }
        }
      }
      else {
        // Reached in the farm when building mode is on or no BuildManager exists. The agent's
        // configured speed, not its velocity, is tested here, so the agent is stopped whenever
        // that setting is positive.
        if(ponyAgent.speed > 0) {
          ponyAgent.Stop();
        }
      }
    }
	}

  void FixedUpdate() {
    // Velocity magnitude divided by the fixed step. For example, 0.003 / 0.02 gives 0.15, which is
    // below 0.2 and counts as idle.
    speed = ponyAgent.velocity.magnitude / Time.deltaTime;
    if(speed < 0.2f) {
      if(!idleSet) {
        // Integer Random.Range excludes its maximum, so this picks 0 or 1. With both timers
        // zeroed, the next idle step fires switchIdle at once.
        animator.SetInteger("idleNum", Random.Range(0, 2));
        idleSwitchTime = 0.0f;
        idleCurrentTime = 0.0f;
        idleSet = true;
      }
      else {
        RandomIdle();
      }
    }
    else {
      idleSet = false;
    }
    animator.SetFloat("speed", speed);
  }

  void RandomIdle() {
    // Time is gathered each idle step until it reaches the switch time. Then a new wait in [5, 10)
    // seconds and a new idleNum are chosen, and the animator trigger fires.
    if(idleCurrentTime >= idleSwitchTime) {
      idleSwitchTime = Random.Range(idleSwitchTimeMin, idleSwitchTimeMax);
      animator.SetInteger("idleNum", Random.Range(0,2));
      animator.SetTrigger("switchIdle");
      idleCurrentTime = 0;
    }
    else {
      idleCurrentTime += Time.deltaTime;
    }
  }

  public void StopMove() {
    // Only acts when the agent has a path, and it also zeroes the animator speed right away
    // instead of waiting for FixedUpdate.
    if(ponyAgent.hasPath) {
      ponyAgent.Stop();
      animator.SetFloat("speed", 0);
    }
  }

  /// <summary>
  /// Measures distance on the XZ plane only. For example, (0,5,0) and (3,0,4) are 5 apart, whatever
  /// their heights.
  /// </summary>
  public float CalculateDistance(Vector3 vector1, Vector3 vector2) {
    Vector2 vector1_2D = new Vector2(vector1.x, vector1.z);
    Vector2 vector2_2D = new Vector2(vector2.x, vector2.z);
    return Vector2.Distance(vector1_2D, vector2_2D);
  }

  /// <summary>
  /// Freezes this agent, faces the partner, and enables NavMeshObstacles on both so other agents
  /// path around them. Outside the farm it passes friendship data from the location arrays to
  /// DialogManager; in the farm it sends the active pony's record with a fixed status.
  /// </summary>
  void StartAction() {
    action = true;
    BlockPony(false);
    GetComponent<LookAtTarget>().target = ponyAI.transform;
    GetComponent<NavMeshObstacle>().enabled = true;
    ponyAI.GetComponent<NavMeshObstacle>().enabled = true;
    if(Application.loadedLevelName != PWGlobal.Location["FARM"]) {
      // These helpers read the partner's PonyAIInfo.indexInArray, so ponyAI must still be set
      // here.
      bool isFriend = CheckIfCurrentPonyIsFriend();
      string status = GetFriendshipStatus();
      DialogManager.instance.SetPonies(this.gameObject, ponyAI, GetCurrentPonyAIData());
      DialogManager.instance.SetLook(!isFriend, status);
    }
    else {
      DialogManager.instance.SetPoniesFarm(this.gameObject, ponyAI, DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony]);
      DialogManager.instance.SetLook(false, "BELOVED");
    }    
  }

  /// <summary>
  /// Must be called while ponyAI is set. It releases the partner, clears ponyAI, and lets the
  /// coroutine restore this agent after 0.1 s.
  /// </summary>
  public void EndAction() {
    GetComponent<LookAtTarget>().target = null;
    GetComponent<NavMeshObstacle>().enabled = false;
    if(Application.loadedLevelName != PWGlobal.Location["FARM"]) {
      ponyAI.GetComponent<PonyAIMovementController>().ResumeMoving();
    }
    else {
      ponyAI.GetComponent<PonyMovementController>().ResumeMoving();
    }
    ponyAI = null;
    StartCoroutine(WaitAndEnablePonyAgent());
  }

  /// <summary>
  /// Shared by EndAction and ResumeMoving. The agent comes back on, and action clears only after
  /// the wait.
  /// </summary>
  IEnumerator WaitAndEnablePonyAgent() {
    yield return new WaitForSeconds(0.1f);
    BlockPony(true);
    action = false;
  }
 
  /// <summary>
  /// Picks the location array that matches the loaded scene. If no scene matches, the freshly built
  /// PonyAI is returned.
  /// </summary>
  PonyAI GetCurrentPonyAIData() {
    PonyAI ponyAIData = new PonyAI();
    if(Application.loadedLevelName == PWGlobal.Location["CITY"]) {
      ponyAIData = DataManager.instance.gc.poniesAI.poniesAICity[ponyAI.GetComponent<PonyAIInfo>().indexInArray];
    }
    else if(Application.loadedLevelName == PWGlobal.Location["PARK"]) {
      ponyAIData = DataManager.instance.gc.poniesAI.poniesAIPark[ponyAI.GetComponent<PonyAIInfo>().indexInArray];
    }
    else if(Application.loadedLevelName == PWGlobal.Location["EC"]) {
      ponyAIData = DataManager.instance.gc.poniesAI.poniesAIEntCenter[ponyAI.GetComponent<PonyAIInfo>().indexInArray];
    }
    else if(Application.loadedLevelName == PWGlobal.Location["PONDS"]) {
      ponyAIData = DataManager.instance.gc.poniesAI.poniesAIPonds[ponyAI.GetComponent<PonyAIInfo>().indexInArray];
    }
    else if(Application.loadedLevelName == PWGlobal.Location["FOREST"]) {
      ponyAIData = DataManager.instance.gc.poniesAI.poniesAIForest[ponyAI.GetComponent<PonyAIInfo>().indexInArray];
    }
    return ponyAIData;
  }

  bool CheckIfCurrentPonyIsFriend() {
    bool isFriend = false;
    // Stays -1 when no scene matches; then the active pony's friendsArray is searched by id,
    // stopping at the first match.
    int ponyAIId = -1;
    if(Application.loadedLevelName == PWGlobal.Location["CITY"]) {
      ponyAIId = DataManager.instance.gc.poniesAI.poniesAICity[ponyAI.GetComponent<PonyAIInfo>().indexInArray].id;
    }
    else if(Application.loadedLevelName == PWGlobal.Location["PARK"]) {
      ponyAIId = DataManager.instance.gc.poniesAI.poniesAIPark[ponyAI.GetComponent<PonyAIInfo>().indexInArray].id;
    }
    else if(Application.loadedLevelName == PWGlobal.Location["EC"]) {
      ponyAIId = DataManager.instance.gc.poniesAI.poniesAIEntCenter[ponyAI.GetComponent<PonyAIInfo>().indexInArray].id;
    }
    else if(Application.loadedLevelName == PWGlobal.Location["PONDS"]) {
      ponyAIId = DataManager.instance.gc.poniesAI.poniesAIPonds[ponyAI.GetComponent<PonyAIInfo>().indexInArray].id;
    }
    else if(Application.loadedLevelName == PWGlobal.Location["FOREST"]) {
      ponyAIId = DataManager.instance.gc.poniesAI.poniesAIForest[ponyAI.GetComponent<PonyAIInfo>().indexInArray].id;
    }
    for(int i = 0; i < DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray.Count; i++) {
      if(ponyAIId == DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray[i].id) {
        isFriend = true;
        break;
      }
    }
    return isFriend;
  }

  string GetFriendshipStatus() {
    // Returns an empty string when the loaded scene is none of the five locations.
    string status = string.Empty;
    if(Application.loadedLevelName == PWGlobal.Location["CITY"]) {
      status = DataManager.instance.gc.poniesAI.poniesAICity[ponyAI.GetComponent<PonyAIInfo>().indexInArray].friendshipStatus;
    }
    else if(Application.loadedLevelName == PWGlobal.Location["PARK"]) {
      status = DataManager.instance.gc.poniesAI.poniesAIPark[ponyAI.GetComponent<PonyAIInfo>().indexInArray].friendshipStatus;
    }
    else if(Application.loadedLevelName == PWGlobal.Location["EC"]) {
      status = DataManager.instance.gc.poniesAI.poniesAIEntCenter[ponyAI.GetComponent<PonyAIInfo>().indexInArray].friendshipStatus;
    }
    else if(Application.loadedLevelName == PWGlobal.Location["PONDS"]) {
      status = DataManager.instance.gc.poniesAI.poniesAIPonds[ponyAI.GetComponent<PonyAIInfo>().indexInArray].friendshipStatus;
    }
    else if(Application.loadedLevelName == PWGlobal.Location["FOREST"]) {
      status = DataManager.instance.gc.poniesAI.poniesAIForest[ponyAI.GetComponent<PonyAIInfo>().indexInArray].friendshipStatus;
    }
    return status;
  }

  // add to friends list
  public void AddCurrentPonyToFriendsList() {
    if(Application.loadedLevelName == PWGlobal.Location["CITY"]) {
      DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray.Add(DataManager.instance.gc.poniesAI.poniesAICity[ponyAI.GetComponent<PonyAIInfo>().indexInArray]);
    }
    else if(Application.loadedLevelName == PWGlobal.Location["PARK"]) {
      DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray.Add(DataManager.instance.gc.poniesAI.poniesAIPark[ponyAI.GetComponent<PonyAIInfo>().indexInArray]);
    }
    else if(Application.loadedLevelName == PWGlobal.Location["EC"]) {
      DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray.Add(DataManager.instance.gc.poniesAI.poniesAIEntCenter[ponyAI.GetComponent<PonyAIInfo>().indexInArray]);
    }
    else if(Application.loadedLevelName == PWGlobal.Location["PONDS"]) {
      DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray.Add(DataManager.instance.gc.poniesAI.poniesAIPonds[ponyAI.GetComponent<PonyAIInfo>().indexInArray]);
    }
    else if(Application.loadedLevelName == PWGlobal.Location["FOREST"]) {
      DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray.Add(DataManager.instance.gc.poniesAI.poniesAIForest[ponyAI.GetComponent<PonyAIInfo>().indexInArray]);
    }
    DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friends++;
  }

  // remove from friends list
  public void RemoveCurrentPonyFromFriendList() {
    if(Application.loadedLevelName == PWGlobal.Location["CITY"]) {
      DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray.Remove(DataManager.instance.gc.poniesAI.poniesAICity[ponyAI.GetComponent<PonyAIInfo>().indexInArray]);
    }
    else if(Application.loadedLevelName == PWGlobal.Location["PARK"]) {
      DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray.Remove(DataManager.instance.gc.poniesAI.poniesAIPark[ponyAI.GetComponent<PonyAIInfo>().indexInArray]);
    }
    else if(Application.loadedLevelName == PWGlobal.Location["EC"]) {
      DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray.Remove(DataManager.instance.gc.poniesAI.poniesAIEntCenter[ponyAI.GetComponent<PonyAIInfo>().indexInArray]);
    }
    else if(Application.loadedLevelName == PWGlobal.Location["PONDS"]) {
      DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray.Remove(DataManager.instance.gc.poniesAI.poniesAIPonds[ponyAI.GetComponent<PonyAIInfo>().indexInArray]);
    }
    else if(Application.loadedLevelName == PWGlobal.Location["FOREST"]) {
      DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friendsArray.Remove(DataManager.instance.gc.poniesAI.poniesAIForest[ponyAI.GetComponent<PonyAIInfo>().indexInArray]);
    }
    DataManager.instance.gc.ponies[DataManager.instance.gc.info.activePony].friends--;
  }

  // generate new pony in this position in ponies array
  public void GenerateNewPonyAI() {
    if(Application.loadedLevelName == PWGlobal.Location["CITY"]) {
      DataManager.instance.gc.poniesAI.poniesAICity[ponyAI.GetComponent<PonyAIInfo>().indexInArray] = PonyAIGenerator.instance.GenerateRandomPony(DataManager.instance.gc.poniesAI.poniesAICity[ponyAI.GetComponent<PonyAIInfo>().indexInArray].id, TimeManager.instance.time);
    }
    else if(Application.loadedLevelName == PWGlobal.Location["PARK"]) {
      DataManager.instance.gc.poniesAI.poniesAIPark[ponyAI.GetComponent<PonyAIInfo>().indexInArray] = PonyAIGenerator.instance.GenerateRandomPony(DataManager.instance.gc.poniesAI.poniesAIPark[ponyAI.GetComponent<PonyAIInfo>().indexInArray].id, TimeManager.instance.time);
    }
    else if(Application.loadedLevelName == PWGlobal.Location["EC"]) {
      DataManager.instance.gc.poniesAI.poniesAIEntCenter[ponyAI.GetComponent<PonyAIInfo>().indexInArray] = PonyAIGenerator.instance.GenerateRandomPony(DataManager.instance.gc.poniesAI.poniesAIEntCenter[ponyAI.GetComponent<PonyAIInfo>().indexInArray].id, TimeManager.instance.time);
    }
    else if(Application.loadedLevelName == PWGlobal.Location["PONDS"]) {
      DataManager.instance.gc.poniesAI.poniesAIPonds[ponyAI.GetComponent<PonyAIInfo>().indexInArray] = PonyAIGenerator.instance.GenerateRandomPony(DataManager.instance.gc.poniesAI.poniesAIPonds[ponyAI.GetComponent<PonyAIInfo>().indexInArray].id, TimeManager.instance.time);
    }
    else if(Application.loadedLevelName == PWGlobal.Location["FOREST"]) {
      DataManager.instance.gc.poniesAI.poniesAIForest[ponyAI.GetComponent<PonyAIInfo>().indexInArray] = PonyAIGenerator.instance.GenerateRandomPony(DataManager.instance.gc.poniesAI.poniesAIForest[ponyAI.GetComponent<PonyAIInfo>().indexInArray].id, TimeManager.instance.time);
    }
  }

  /// <summary>
  /// Every case except NONE sets action and freezes the agent. SLEEP and SHOWER open their
  /// interface only while farmCapacity is above poniesInside, and PLANT only when ripePlant is 1.
  /// Otherwise they show a message (for PLANT only in the farm) and end at once. TOY stays frozen
  /// until something calls EndActionObject. NONE leaves action false, so Update calls it again
  /// every frame while in range.
  /// </summary>
  public void StartActionObject(PWGlobal.ActionType type) {
    switch(type) {
      case PWGlobal.ActionType.NONE:
        break;
      case PWGlobal.ActionType.SLEEP:
        action = true;
        BlockPony(false);
        BuildedItemData bidSleep = actionObject.GetComponent<BuildedItemData>();
        if(bidSleep.farmCapacity > bidSleep.poniesInside) {
          ActionsManager.instance.ShowSleepInterface(this, actionObject);
        }
        else {
          InterfaceManager.instance.ShowMessage(Localization.Get("MSG_FARM_FULL"));
          EndActionObject();
        }
        break;
      case PWGlobal.ActionType.PLANT:
        action = true;
        BlockPony(false);
        PlantGrowController pgc = actionObject.GetComponent<PlantGrowController>();
        if(pgc.ripePlant == 1) {
          ActionsManager.instance.ShowPickUpPlantInterface(this, actionObject);
        }
        else {
          if(Application.loadedLevelName == PWGlobal.Location["FARM"]) {
            InterfaceManager.instance.ShowMessage(Localization.Get("MSG_NOTHING_TO_PICKUP"));
          }
          EndActionObject();
        }
        break;
      case PWGlobal.ActionType.SHOWER:
        action = true;
        BlockPony(false);
        BuildedItemData bidShower = actionObject.GetComponent<BuildedItemData>();
        if(bidShower.farmCapacity > bidShower.poniesInside) {
          ActionsManager.instance.ShowShowerInterface(this, actionObject);
        }
        else {
          InterfaceManager.instance.ShowMessage(Localization.Get("MSG_FARM_FULL"));
          EndActionObject();
        }
        break;
      case PWGlobal.ActionType.TOY:
        action = true;
        BlockPony(false);
        break;
    }
  }

  /// <summary>
  /// Clears the target before unfreezing, so the proximity check cannot restart the same action on
  /// the next frame.
  /// </summary>
  public void EndActionObject() {
    actionObject = null;
    BlockPony(true);
    action = false;
  }

  /// <summary>
  /// With false, the agent is stopped, its path is cleared, and it is disabled. With true, it is
  /// re-enabled with position and rotation updates on, but no path is restored.
  /// </summary>
  public void BlockPony(bool active) {
    if(!active) {
      ponyAgent.Stop();
      ponyAgent.ResetPath();
    }
    ponyAgent.updatePosition = active;
    ponyAgent.updateRotation = active;
    ponyAgent.enabled = active;
  }

  /// <summary>
  /// Marks an action as running and disables the agent without clearing its path or touching the
  /// update flags.
  /// </summary>
  public void LoadAction() {
    action = true;
    ponyAgent.enabled = false;
  }

  /// <summary>
  /// Called by another pony's controller when it picks this one. This pony is frozen like
  /// BlockPony(false) and turns to face that pony.
  /// </summary>
  public void StopMoving(GameObject go) {
    action = true;
    otherPony = go;
    ponyAgent.Stop();
    ponyAgent.ResetPath();
    ponyAgent.updatePosition = false;
    ponyAgent.updateRotation = false;
    ponyAgent.enabled = false;
    ponyAgent.GetComponent<LookAtTarget>().target = go.transform;
  }

  /// <summary>
  /// Also disables the obstacle that the other pony's StartAction enabled, then re-enables the
  /// agent after 0.1 s.
  /// </summary>
  public void ResumeMoving() {
    otherPony = null;
    ponyAgent.GetComponent<LookAtTarget>().target = null;
    ponyAgent.GetComponent<NavMeshObstacle>().enabled = false;
    StartCoroutine(WaitAndEnablePonyAgent());
  }
}
