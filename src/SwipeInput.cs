/*
 * Reads mouse or touch drags on the object named Player, sorts each drag step into up, down, left
 * or right, and swaps the hand that holds the weapon when the drag traces a full circle. OnGUI
 * sets the eight turn flags and isLeftHand, and Update reads isLeftHand each frame to move
 * WeaponHand to the chosen anchor. Tracing up, left, down, right, up (counterclockwise on screen)
 * moves the weapon to the right hand, and right, down, left, up, right (clockwise) moves it back
 * to the left. Releasing the button clears all progress.
 */
using UnityEngine;

public class SwipeInput : MonoBehaviour
{
    /// <summary>
    /// Read by Update to pick the anchor; OnGUI flips it only when one set of four turn flags is
    /// complete.
    /// </summary>
    public bool isLeftHand = true;
    public GameObject LeftHandPosition;
    public GameObject RightHandPosition;
    public GameObject Weapon;
    public GameObject WeaponHand;

    /// <summary>
    /// Start point of the current drag step. It is set on mouse down and moved to the latest judged
    /// point after each step, so each judgment measures only the motion since the last one.
    /// </summary>
    Vector2 dragStart = Vector2.zero;

    Vector2 end = Vector2.zero;

    /// <summary>
    /// Minimum drag time before a step is judged; timer adds Time.deltaTime on each drag event and
    /// is zeroed after every judgment.
    /// </summary>
    public float offsetTime = 0.01f;
    private float timer;

    enum slideVector { nullVector, Up, down, left, right };

    /// <summary>
    /// currentVector and previousVector are always set together to the direction just judged, and
    /// both go back to nullVector on mouse up; currentVector stops the same direction from being
    /// judged twice, and previousVector decides which turn flag is set.
    /// </summary>
    slideVector currentVector;

    private slideVector previousVector;

    /// <summary>
    /// First set, each set by its turn in order: up to left, left to down, down to right, right to
    /// up; when all four are true the weapon moves to the right hand.
    /// </summary>
    public bool upleft;
    public bool leftdown;
    public bool downright;
    public bool rightup;
    /// <summary>
    /// Second set, for right to down, down to left (downletf), left to up and up to right; when all
    /// four are true the weapon moves to the left hand.
    /// </summary>
    public bool rightdown;
    public bool downletf;
    public bool leftup;
    public bool upright;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only position is copied, so WeaponHand keeps its own rotation; the copy runs every
        // frame, so the hand stays on its anchor while the player moves.
        if (isLeftHand)
        {
            WeaponHand.transform.position = LeftHandPosition.transform.position;
        }
        else
        {
            WeaponHand.transform.position = RightHandPosition.transform.position;
        }
        
    }
    void OnGUI()
    {
        // Other objects carrying this script ignore input here.
        if(gameObject.name == "Player")
        {
            //record mouse down position
            if (Event.current.type == EventType.MouseDown)
            {
                dragStart = Event.current.mousePosition;
            }
            // The completion check runs at the start of each GUI event, before that event's drag
            // is judged, so a circle finished by one event switches hands on the next. Completing
            // one set clears the other, and the completed set stays true until a wrong turn or
            // mouse up.
            if (upleft && leftdown && downright && rightup)
            {
                isLeftHand = false;
                rightdown = false;
                downletf = false;
                leftup = false;
                upright = false;
            }
            if(rightdown && downletf && leftup && upright)
            {
                isLeftHand = true;
                upleft = false;
                leftdown = false;
                downright = false;
                rightup = false;
            }

            if (Event.current.type == EventType.MouseDrag)
            {
                //Accumulate simultaneous time
                timer += Time.deltaTime;

                //if it's time to judge
                if (timer > offsetTime)
                {
                    //record current mouse position
                    end = Event.current.mousePosition;

                    //Judge whether it is left, right, up and down according to the change of the mouse position
                    Vector2 offset = dragStart - end;

                    // GUI coordinates grow to the right and downward, and offset is start minus
                    // end, so moving left gives a positive hor and moving down gives a negative
                    // ver. The tests split the plane along the diagonals; a move of 5 left and 2
                    // down gives hor 5 and ver -2, which passes only the left test. The four tests
                    // exclude each other, so at most one branch runs per step, and a zero move or
                    // one exactly on a diagonal matches none.
                    float hor = offset.x;
                    float ver = offset.y;
                    if (ver < hor && ver > -hor)//left
                    {
                        //No need to repeat the judgment
                        if (currentVector == slideVector.left)
                        {
                            // Returning skips the reset of timer and dragStart, so while the
                            // direction holds, offset keeps growing from the same start point.
                            return;
                        }

                        // A turn counts only from the direction before it in order, and any other turn
                        // clears that set, so the circle has to be unbroken.
                        if (previousVector == slideVector.Up)//up
                        {
                            upleft = true;
                        }
                        else
                        {
                            upleft = false;
                            leftdown = false;
                            downright = false;
                            rightup = false;
                        }

                        // previousVector can match at most one of up and down, so every turn
                        // clears at least one set and at most one set moves forward.
                        if (previousVector == slideVector.down)//down
                        {
                            downletf = true;
                        }
                        else
                        {
                            rightdown = false;
                            downletf = false;
                            leftup = false;
                            upright = false;
                        }

                        previousVector = slideVector.left;
                        currentVector = slideVector.left;
                    }
                    if (ver < hor && ver < -hor)//down
                    {
                        //No need to repeat the judgment
                        if (currentVector == slideVector.down)
                        {
                            return;
                        }

                        if (previousVector == slideVector.left)//left
                        {
                            leftdown = true;
                        }
                        else
                        {
                            upleft = false;
                            leftdown = false;
                            downright = false;
                            rightup = false;
                        }

                        if (previousVector == slideVector.right)//right
                        {
                            rightdown = true;
                        }
                        else
                        {
                            rightdown = false;
                            downletf = false;
                            leftup = false;
                            upright = false;
                        }
                        
                        previousVector = slideVector.down;
                        currentVector = slideVector.down;
                    }
                    if (ver > hor && ver < -hor)//right
                    {
                        //No need to repeat the judgment
                        if (currentVector == slideVector.right)
                        {
                            return;
                        }

                        if (previousVector == slideVector.down)//down
                        {
                            downright = true;
                        }
                        else
                        {
                            upleft = false;
                            leftdown = false;
                            downright = false;
                            rightup = false;
                        }

                        if (previousVector == slideVector.Up)//up
                        {
                            upright = true;
                        }
                        else
                        {
                            rightdown = false;
                            downletf = false;
                            leftup = false;
                            upright = false;
                        }

                        previousVector = slideVector.right;
                        currentVector = slideVector.right;
                    }
                    if (ver > hor && ver > -hor)//up
                    {
                        //No need to repeat the judgment
                        if (currentVector == slideVector.Up)
                        {
                            return;
                        }

                        // Right then up is the last counterclockwise turn: after up, left, down,
                        // right, up, all four first-set flags are true.
                        if (previousVector == slideVector.right)//right
                        {
                            rightup = true;
                        }
                        else
                        {
                            upleft = false;
                            leftdown = false;
                            downright = false;
                            rightup = false;
                        }

                        // Left then up is the third clockwise turn; that circle completes only on
                        // the next turn from up to right.
                        if (previousVector == slideVector.left)//left
                        {
                            leftup = true;
                        }
                        else
                        {
                            rightdown = false;
                            downletf = false;
                            leftup = false;
                            upright = false;
                        }
                        previousVector = slideVector.Up;
                        currentVector = slideVector.Up;
                    }

                    //Start judging the next slide after judging
                    timer = 0f;

                    //When resetting, prepare for the next move
                    dragStart = end;
                }
            }

            //When the mouse is released, the current state is reset
            if (Event.current.type == EventType.MouseUp)
            {
                // With both directions cleared, the first step of the next drag matches no earlier
                // direction, so it sets no flag.
                currentVector = slideVector.nullVector;
                previousVector = slideVector.nullVector;

                upleft = false;
                leftdown = false;
                downright = false;
                rightup = false;
                rightdown = false;
                downletf = false;
                leftup = false;
                upright = false;
            }
        }
        
    }
}
