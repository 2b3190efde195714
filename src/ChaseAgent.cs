/*
 * Steers an AI opponent on each physics step. Start spawns a random character model under the
 * object, hands its hand bones to SwipeInput and picks an orbit direction. FixedUpdate then does
 * one of three things: it paths back toward FollowTarget with the NavMeshAgent, it paths toward
 * CurrentTarget, or, within 30 units, it turns the agent off and moves the transform directly in
 * small random steps or orbits. IsOnScreen is recomputed on every step from the ball's renderer
 * bounds, and FollowTarget and ball must be assigned while the game runs.
 */
using UnityEngine.AI;
using UnityEngine;

public class ChaseAgent : MonoBehaviour
{
    public GameObject CurrentTarget;
    public GameObject FollowTarget;
    public float FollowDistance;
    public bool IsOnScreen;
    public int CharacterIndex;
    public NavMeshAgent agent;
    public GameObject ball;
    
    // Start is called before the first frame update
    void Start()
    {
        // Destroy takes effect after the current frame, so the children being iterated stay in
        // place for the whole loop.
        foreach (Transform item in gameObject.transform)
        {
            if (item.name == "rw")
            {
                Destroy(item.gameObject);
            }
        }
        // The int overload of Random.Range excludes the upper bound, so with 4 characters the
        // index is 0 to 3.
        CharacterIndex = Random.Range(0,GameManager.gameManager.Characters.Length);
        GameObject rw = Instantiate(GameManager.gameManager.Characters[CharacterIndex], gameObject.transform.position, gameObject.transform.rotation);
        rw.transform.parent = gameObject.transform;
        // These local offsets, rotation and quarter scale are the same values Player uses for the
        // player's model.
        rw.transform.localPosition = new Vector3(0.29f, -1.67f, 0);
        rw.transform.localEulerAngles = new Vector3(0, 0, 0);
        rw.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        // Each level of this bone path has to exist by name, because a miss returns null and the
        // next Find throws.
        gameObject.GetComponent<SwipeInput>().LeftHandPosition = rw.transform.Find("Bip001").Find("Bip001 Pelvis").Find("Bip001 Spine").Find("Bip001 Spine1").Find("Bip001 Neck").Find("Bip001 L Clavicle").Find("Bip001 L UpperArm").Find("Bip001 L Forearm").Find("Bip001 L Hand").gameObject;
        gameObject.GetComponent<SwipeInput>().RightHandPosition = rw.transform.Find("Bip001").Find("Bip001 Pelvis").Find("Bip001 Spine").Find("Bip001 Spine1").Find("Bip001 Neck").Find("Bip001 R Clavicle").Find("Bip001 R UpperArm").Find("Bip001 R Forearm").Find("Bip001 R Hand").gameObject;
        // This is only the initial target; FixedUpdate later replaces it with FollowTarget or
        // "zxc".
        CurrentTarget = GameObject.Find("Player").gameObject;
        agent = gameObject.GetComponent<NavMeshAgent>();  
        // Random.Range(0,2) yields 0 or 1, so about half the opponents are left-handed and orbit
        // at +10 degrees per step while the rest use -10. Both values override the field's initial
        // 13.
        if (Random.Range(0,2)==1)
        {
            gameObject.GetComponent<SwipeInput>().isLeftHand = true;
            RotationSpeed = 10;
        }
        else
        {
            gameObject.GetComponent<SwipeInput>().isLeftHand = false;
            RotationSpeed = -10;
        }
    
    }

    void FixedUpdate()
    {
        // No steering or animation change happens after GameEnded is set.
        if (!GameManager.gameManager.GameEnded)
        {
            // Bounds that only partly intersect the camera frustum still count as on screen.
            // EdgeArrows reads IsOnScreen to hide this opponent's arrow.
            if (IsVisible(ball.GetComponent<Renderer>().bounds, Camera.main))
            {
                IsOnScreen = true;
            }
            else
            {
                IsOnScreen = false;
            }

            // Leash rule: at 18 units or more from FollowTarget, the opponent retargets
            // FollowTarget and paths back to it. Once it is inside 18, CurrentTarget is
            // FollowTarget, which is nearer than 30, so the direct-movement branch runs.
            if(Vector3.Distance(gameObject.transform.position, FollowTarget.transform.position) >= 18)
            {
            
                ShouldLevelRotation = false;
                CurrentTarget = FollowTarget;
                gameObject.GetComponent<NavMeshAgent>().enabled = true;
                if (gameObject.GetComponent<NavMeshAgent>().enabled)
                {
                    agent.destination = FollowTarget.transform.position;
                }
                else
                {
                    gameObject.GetComponent<NavMeshAgent>().enabled = true;
                }
            }
            else if (CurrentTarget  != null)
            {
                // 跑步
                gameObject.GetComponent<AnimationSwitcher>().PlayRun();
                // At 30 units or more from the target, movement goes through the NavMeshAgent;
                // nearer than that, the agent is disabled and the transform is moved by hand.
                if (Vector3.Distance(gameObject.transform.position, CurrentTarget.transform.position) >= 30)
                {
                    gameObject.GetComponent<NavMeshAgent>().enabled = true;
                    if (gameObject.GetComponent<NavMeshAgent>().enabled)
                    {
                        // Pathing is used only when both objects are at y 1 or below, and the
                        // destination keeps this object's own height. Otherwise, on about half of
                        // steps, the opponent slides 0.1 units straight toward the target.
                        if (CurrentTarget && gameObject.transform.position.y <= 1 && CurrentTarget.transform.position.y <= 1 )
                        {
                            try
                            {
                                agent.destination = new Vector3(CurrentTarget.transform.position.x, gameObject.transform.position.y, CurrentTarget.transform.position.z);
                            }
                            catch
                            {
                                Debug.Log(gameObject.name + "___" + gameObject.transform.position + "________" + CurrentTarget.transform.position + " ___" + CurrentTarget.name);
                            }
                        }
                        else
                        {
                            if (Random.Range(0,2)==1)
                            {
                                ShouldLevelRotation = true;
                                gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, CurrentTarget.transform.position, 0.1f);
                            }
                            else
                            {
                                ShouldLevelRotation = false;
                            }
                        }
                    }
                    else
                    {
                        gameObject.GetComponent<NavMeshAgent>().enabled = true;
                    }
                }
                else
                {
                    gameObject.GetComponent<NavMeshAgent>().enabled = false;
                    // r runs from 0 to 3, so one step in four adjusts the distance and three in
                    // four orbit.
                    int r = Random.Range(0, 4);
                    if (r == 0)
                    {
                        ShouldLevelRotation = true;
                        // The opponent closes by 0.25 while it is farther from the target than
                        // from FollowTarget. Otherwise MoveTowards with a negative step pushes it
                        // 0.25 away. For example, at 10 units from FollowTarget and 12 from the
                        // target, it moves closer.
                        FollowDistance = Vector3.Distance(gameObject.transform.position, FollowTarget.transform.position);
                        if (Vector3.Distance(gameObject.transform.position, CurrentTarget.transform.position) > FollowDistance)
                        {
                            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, CurrentTarget.transform.position, 0.25f);
                        }
                        else
                        {
                            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, CurrentTarget.transform.position, -0.25f);
                        }

                    }
                    else
                    {
                        ShouldLevelRotation = true;
                        // Orbits by RotationSpeed degrees per step about world up, around a point
                        // 4 units ahead on its own forward axis.
                        transform.RotateAround(gameObject.transform.position + gameObject.transform.forward * 4, new Vector3(0, 1, 0), RotationSpeed);

                    }
                }
            }
            else if (gameObject.GetComponent<PointDeductor>().IsInZone)
            {
                // This is reached only when CurrentTarget is null and the opponent is marked in
                // zone.
                CurrentTarget = GameObject.Find("zxc").gameObject;
            }
            else
            {
                gameObject.GetComponent<AnimationSwitcher>().PlayIdle();
            }
            // Keeps the yaw and zeroes pitch and roll after direct moves or orbits, so the body
            // stays upright.
            if (ShouldLevelRotation)
            {
                gameObject.transform.eulerAngles = new Vector3(0, gameObject.transform.eulerAngles.y, 0);
            }
        }
    }
    /// <summary>
    /// The six frustum planes are recomputed from the camera on every call.
    /// </summary>
    public bool IsVisible(Bounds bounds, Camera camera)
    {
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, bounds);
    }
    /// <summary>
    /// Degrees per FixedUpdate for the orbit; Start overwrites this with +10 or -10.
    /// </summary>
    public float RotationSpeed = 13;
    /// <summary>
    /// Set by the FixedUpdate branches and read at the end of the same step.
    /// </summary>
    public bool ShouldLevelRotation = true;
    public float MaxDistance = 100000;
}
