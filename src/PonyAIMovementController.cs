using UnityEngine;

/// <summary>
/// Lets a computer-run pony wander about where it was placed: it walks to a random point near
/// there, waits a few seconds and walks on. StopMoving holds it facing the pony that came to talk,
/// until ResumeMoving.
/// </summary>
public class PonyAIMovementController : MonoBehaviour {

	float wanderRadius = 5f;
	float waitTimeMin = 3f;
	float waitTimeMax = 8f;
	// Distance on the ground plane at which a point counts as reached.
	float reachDist = 0.5f;
	
	NavMeshAgent agent;
	Vector3 home;
	Vector3 destination;
	bool walking;
	float waitUntil;
	GameObject player;
	
	void Awake () {
		agent = GetComponent<NavMeshAgent>();
	}
	
	void Start () {
		home = transform.position;
		waitUntil = Time.time + Random.Range(waitTimeMin, waitTimeMax);
	}
	
	void Update () {
		if (player) {
			FacePlayer();
			return;
		}
		
		if (walking) {
			Vector2 dist = new Vector2(destination.x - transform.position.x, destination.z - transform.position.z);
			if (dist.magnitude < reachDist) {
				walking = false;
				waitUntil = Time.time + Random.Range(waitTimeMin, waitTimeMax);
			}
		}
		else if (Time.time >= waitUntil) {
			destination = home + new Vector3(Random.Range(-wanderRadius, wanderRadius), 0, Random.Range(-wanderRadius, wanderRadius));
			agent.SetDestination(destination);
			walking = true;
		}
	}
	
	/// <summary>
	/// Called when the player's pony picks this one to talk to: it stops where it is and keeps
	/// facing the player.
	/// </summary>
	public void StopMoving (GameObject go) {
		player = go;
		walking = false;
		agent.Stop();
		agent.ResetPath();
		agent.enabled = false;
		FacePlayer();
	}
	
	/// <summary>
	/// Walks on at once. The pony's NavMeshObstacle, which the talk switched on, goes off first so
	/// it does not block its own agent.
	/// </summary>
	public void ResumeMoving () {
		player = null;
		GetComponent<NavMeshObstacle>().enabled = false;
		agent.enabled = true;
		waitUntil = Time.time;
	}
	
	void FacePlayer () {
		transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
	}
}
