/*
 * Drives one chasing enemy: each frame its NavMeshAgent heads for obj1 while the distance to
 * target1 is measured. Beyond 8 units, or while isfire is set, it plays the run clip; otherwise,
 * unless isDie is set, it plays the attack clip, applies 0.1 damage to playerDamage every frame
 * and freezes the Rigidbody's position and rotation.
 */
using UnityEngine;

public class NavMesh : MonoBehaviour {

	public GameObject obj1;
	private UnityEngine.NavMeshAgent agent;
	public float distance;
	public Transform target1;
	public Animation anim;
	public FPSPlayer playerDamage;
	public bool isfire;
	public AnimationClip attackAnim;
	public AnimationClip idleAnim;
	public AnimationClip runAnim;
    public bool isDie;
	public static NavMesh instance;

	// Use this for initialization
	void Start () {
		isfire =  false;
		instance = this;
		
		anim =  GetComponent<Animation>();
		agent = GetComponent<UnityEngine.NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () {
		agent.SetDestination (obj1.transform.position);
		distance = Vector3.Distance (transform.position, target1.position);
		if (distance > 8f || isfire ) {
			anim.Play (runAnim.name, PlayMode.StopAll);
		} else {
			Attack();
		}
	}

	void Attack()
	{
        if (isDie == false)
        {
			anim.Play(attackAnim.name, PlayMode.StopAll);
			playerDamage.ApplyDamage(0.1f);
			
			GetComponent<Rigidbody>().constraints =   RigidbodyConstraints.FreezePositionX |  RigidbodyConstraints.FreezePositionY |  RigidbodyConstraints.FreezePositionZ |  RigidbodyConstraints.FreezeRotation;
		}
    }
}
