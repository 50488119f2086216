/*
 * Drives a wolf enemy every frame. While isDie is false, it idles until the player comes within
 * activationDist or isfire is set. It then turns toward the player and moves forward until within
 * attackDist, where Attack takes over. Start caches the Animation component that Update and Attack
 * use.
 */
using UnityEngine;

public class WolfAttack : MonoBehaviour
{
    
    public Transform player;

    public Transform enemy;

    public int activationDist;

    public int attackDist;

    public AnimationClip attackAnim;

    public AnimationClip idleAnim;

    public AnimationClip runAnim;
    Animation anim;

    public FPSPlayer playerDamage;

    public bool isDie = false;

    public static WolfAttack instance;

    public bool isfire = false;
    RaycastHit hit;

    void Start()
    {
        isfire = false;
        instance = this;
        anim = GetComponent<Animation>();
        
    }


    void Update()
    {

        if (!isDie)
        {
            // isfire makes the wolf chase at any distance, so with activationDist 10 a player 30
            // away is still pursued.
            if(Vector3.Distance(player.transform.position, enemy.transform.position) <= activationDist || isfire)
            {
                
                enemy.rotation = Quaternion.Slerp(enemy.rotation, Quaternion.LookRotation(player.position - enemy.position), Time.deltaTime * 9.0f);
                // Keeps only the yaw so the wolf stays upright while turning.
                enemy.eulerAngles = new Vector3(0f, enemy.eulerAngles.y, 0f);

                if (Vector3.Distance(player.transform.position, enemy.transform.position) > attackDist)
                {
                    
                    // Translate moves along the local forward axis, at 2 units per second.
                    GetComponent<Rigidbody>().transform.Translate(Vector3.forward * 2 * Time.deltaTime);
                    enemy.LookAt(player);
                    anim.Play(runAnim.name, PlayMode.StopAll);
                    

                }
                else
                {
                    Attack();
                }
            }
            else
            {
                anim.Play(idleAnim.name, PlayMode.StopAll);
            }

        }
        
    }

    void Attack()
    {
        if (!isDie)
        {
            anim.Play(attackAnim.name, PlayMode.StopAll);
            // Runs every frame in range, so at 60 fps the player takes about 6 damage per second.
            playerDamage.ApplyDamage(0.1f);
            // These constraints stop physics moving or rotating the body. Update's Translate sets
            // the transform directly, so it still works.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezePositionY;
        }
    }

}
