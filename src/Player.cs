/*
 * Drives one figure on the pitch, which can be an outfield player, an official or a flat shape.
 * MoveTo sets a target, speed and facing and picks a locomotion clip, and Update then steps the
 * figure toward the target each frame. Players hold, kick, head and throw a ball: DoKick detaches
 * the ball, and the AnimateKick coroutine releases it once the animation has run. Referees and
 * linesmen play gesture clips instead. The paused, move, idle, animatingAction, ball and
 * ballAttached fields are shared between the frame loop, the coroutines and the public calls.
 * SaveState and RestoreStateLast work as a last-in, first-out undo stack, and PlayerInfo is a
 * separate plain record of per-player settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : PitchObject
{
    public static float kickLimit = 5.0f;
    public static float passLimit = 4.0f;
    public static float kickHeightLimit = 4.0f;

    /// <summary>
    /// MoveTo tests only Dive and Jump explicitly. Forward, Backward and Sidestep fall through to
    /// the clip choice driven by the rotation argument.
    /// </summary>
    public enum AnimationTypes
    {
        Forward,
        Backward,
        Sidestep,
        Dive,
        Jump
    }

    /// <summary>
    /// Only the three Referee and three Linesman values get special handling, through the referee
    /// and linesman properties. Every other value counts as a player, and whether the figure is
    /// drawn as a shape comes from the separate isShape flag, not from this type.
    /// </summary>
    public enum PlayerTypes
    {
        PlayerType1,
        PlayerType2,
        PlayerType3,
        Goalkeeper,
        PlayerType4,
        PlayerType5,
        Referee,
        Linesman,
        Square,
        Circle,
        X,
        O,
        Referee2,
        Referee3,
        Linesman2,
        Linesman3
    }

    /// <summary>
    /// Seconds of unpaused time that AnimateKick waits before handing the ball to BeKicked. Pass
    /// and shot both use kickAnimationDuration.
    /// </summary>
    public static float kickAnimationDuration = 0.3f;
    public static float headAnimationDuration = 0.6f;
    public static float throwAnimationDuration = 0.8f;
    public static float goalThrowAnimationDuration = 0.3f;

    /// <summary>
    /// Movement speeds in world units per second, ordered walk &lt; fastWalk &lt; jog &lt; run &lt;
    /// sprint. GetMovementSpeed maps a 1-5 selector onto them, and MoveTo uses them as upper bounds
    /// when it picks which clip to play.
    /// </summary>
    public static float walk = 2.0f;
    public static float fastWalk = 3.0f;
    public static float jog = 5.0f;
    public static float run = 8.0f;
    public static float sprint = 10.0f;

    private Transform rightHand;
    private Transform spine;
    private Transform card;
    private TextMesh playerText;

    public PlayerTypes type;

    /// <summary>
    /// True for any of the six official types. Officials get no attach-ball action in GetActions
    /// and never show a number in SetText.
    /// </summary>
    public bool offical
    {
        get
        {
            return referee || linesman;
        }
    }

    public bool referee
    {
        get
        {
            return (type == PlayerTypes.Referee || type == PlayerTypes.Referee2 || type == PlayerTypes.Referee3);
        }
    }

    public bool linesman
    {
        get
        {
            return (type == PlayerTypes.Linesman || type == PlayerTypes.Linesman2 || type == PlayerTypes.Linesman3);
        }
    }

    /// <summary>
    /// When set, every animation step is skipped (Pause/Resume, IdleCycle, the clip choice in
    /// MoveTo and the kick clip), but movement and ball handling still run.
    /// </summary>
    public bool isShape;
    public ConnectorTouchLine connectorTouchline;
    public ConnectorPlayer connectorPlayer;
    public bool home;

    private bool _showPlayerName;
    private string _playerName;
    private bool _showPlayerNumber;
    private int _playerNumber;
    public bool playerHighlighted;
    private bool _touchlineConnected;

    /// <summary>
    /// Each setter redraws the label at once. Before Start, playerText is null, so SetText does
    /// nothing and Start calls it again to catch up.
    /// </summary>
    public bool showPlayerName { get { return _showPlayerName; } set { _showPlayerName = value; SetText(); } }
    public string playerName { get { return _playerName; } set { _playerName = value; SetText(); } }
    public bool showPlayerNumber { get { return _showPlayerNumber; } set { _showPlayerNumber = value; SetText(); } }
    public int playerNumber { get { return _playerNumber; } set { _playerNumber = value; SetText(); } }

    /// <summary>
    /// Each true assignment adds a new ConnectorTouchLine component. A false assignment asks the
    /// current one to clean up and then destroys the component, and it is a no-op when none is
    /// stored.
    /// </summary>
    public bool touchlineConnected
    {
        get { return _touchlineConnected; }
        set
        {
            _touchlineConnected = value;
            if (value)
            {
                connectorTouchline = gameObject.AddComponent<ConnectorTouchLine>();
            }
            else if (connectorTouchline)
            {
                connectorTouchline.Destroy();
                UnityEngine.Object.Destroy(connectorTouchline);
            }
        }
    }
    public bool customStrip { get; set; }
    public StripManager.StripColor customStripColor { get; set; }
    public StripManager.StripType customStripType { get; set; }

    /// <summary>
    /// MoveTo always stores this with y set to 0, so movement stays on the ground plane.
    /// </summary>
    public Vector3 targetPosition;
    public RaycastHit actionHit;
    /// <summary>
    /// Update steps toward targetPosition only while this is true. It is cleared on arrival or by
    /// Reset.
    /// </summary>
    public bool move;
    /// <summary>
    /// Already resolved to world units per second. It is either the caller's value or the value
    /// mapped through GetMovementSpeed.
    /// </summary>
    public float speed;
    public bool passMove;
    /// <summary>
    /// The current idle clip is swapped for a random one after idleCycle seconds, and
    /// idleCycleTimer counts up to that value.
    /// </summary>
    private bool idle;
    private float idleCycle;
    private float idleCycleTimer;

    /// <summary>
    /// Set while a kick coroutine or RefActionWait is running, so that IdleCycle does not
    /// cross-fade over the action clip.
    /// </summary>
    private bool animatingAction;

    /// <summary>
    /// Used only for test kicks, which spawn a fresh ball instead of using the held one.
    /// </summary>
    public GameObject ballPrefab;
    /// <summary>
    /// ball is the ball this player holds or will receive. ballTemp holds a second ball passed in
    /// while one is already held, and Update promotes it once ball becomes null.
    /// </summary>
    public GameObject ball;
    public GameObject ballTemp;
    /// <summary>
    /// True while the ball is parented to this transform at the foot offset (0, 0.1, 0.2).
    /// </summary>
    public bool ballAttached;
    private float kickForce;
    private float kickTargetDistance;
    private Vector3 kickVector;
    private int kickRefineCounter;
    /// <summary>
    /// Set by MoveTo for Dive moves and makes Update hold the player at the target until timer
    /// reaches 1.25 s.
    /// </summary>
    private bool diving;

    public RaycastHit testHit;
    public bool startTesting;
    public int counter;
    /// <summary>
    /// Seconds since the last MoveTo, reset there and advanced in Update while moving.
    /// </summary>
    public float timer;

    private bool paused;
    /// <summary>
    /// Snapshot stack: SaveState pushes, RestoreStateLast pops the newest, and Reset empties it.
    /// </summary>
    private List<PlayerState> stateStore;

    /// <summary>
    /// Start looks up bones and the card by name anywhere under the player. It needs a child named
    /// PlayerText holding a TextMesh, because FindChild returns null without one and the chained
    /// call would then fail.
    /// </summary>
    void Start()
    {
        idle = true;
        stateStore = new List<PlayerState>();

        rightHand = FindModelElement("Bip01 R Hand");
        spine = FindModelElement("Bip01 Spine1");
        card = FindModelElement("Card");
        playerText = gameObject.transform.FindChild("PlayerText").GetComponentInChildren<TextMesh>();
        SetText();

        animatingAction = false;
    }

    /// <summary>
    /// The ball-grab check runs before the pause test, so a stopped player still picks up a ball
    /// that has come to rest (inert) while paused.
    /// </summary>
    void Update()
    {
        if (!move && !ballAttached)
        {
            if (ball && ball.GetComponent<Ball>().inert)
            {
                ballAttached = true;
                ball.transform.parent = transform;
                ball.transform.localPosition = new Vector3(0.0f, 0.1f, 0.2f);
            }
        }

        if (paused)
        {
            return;
        }

        // A queued pass becomes the active ball only after the previous ball reference is cleared,
        // which DoKick does on a real kick.
        if (ballTemp && ball == null)
        {
            ball = ballTemp;
            ballTemp = null;
        }
        IdleCycle();
        if (move)
        {
            timer = timer + Time.deltaTime;
            // The distance is measured before this frame's step, so arrival is detected on the
            // frame the player starts within 0.1 units, and position then snaps exactly to the
            // target.
            Vector3 distanceVector = targetPosition - transform.position;

            transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
            if (ball && ballAttached)
            {
                // Spins the carried ball about the player's right axis, at a rate of 5 × speed per
                // second, so it appears to roll while dribbling.
                ball.transform.RotateAround(transform.right, 5.0f * Time.deltaTime * speed);
            }
            if (distanceVector.magnitude < 0.1f)
            {
                // A non-dive stops as soon as it is close enough. A dive stays in move mode until
                // 1.25 s have passed, so its clip can finish. Zeroing idleCycle and idleCycleTimer
                // makes the following IdleCycle call pick an idle clip at once.
                if (!diving || (diving && timer >= 1.25))
                {
                    transform.position = targetPosition;
                    move = false;
                    idle = true;
                    idleCycle = 0.0f;
                    idleCycleTimer = 0.0f;
                    IdleCycle();
                }
            }
        }
    }

    /// <summary>
    /// Returns to a standing, ball-free, unpaused state and throws away all saved snapshots.
    /// </summary>
    public override void Reset()
    {
        ball = null;
        ballAttached = false;
        move = false;
        idle = true;
        idleCycle = 0.0f;
        idleCycleTimer = 0.0f;
        IdleCycle();
        stateStore = new List<PlayerState>();
        Resume();
    }

    /// <summary>
    /// The paused flag stops Update's movement and freezes AnimateKick's timer. Setting every
    /// clip's speed to 0 freezes the model mid-pose, and shapes have no clips to freeze.
    /// </summary>
    public override void Pause()
    {
        paused = true;

        if (isShape)
        {
            return;
        }

        foreach (AnimationState animationState in transform.FindChild("PlayerModel").animation)
        {
            animationState.speed = 0f;
        }
    }

    /// <summary>
    /// Every clip goes back to speed 1, not to the per-clip playback speeds that MoveTo assigned.
    /// </summary>
    public override void Resume()
    {
        paused = false;

        if (isShape)
        {
            return;
        }

        foreach (AnimationState animationState in transform.FindChild("PlayerModel").animation)
        {
            animationState.speed = 1f;
        }
    }

    public override void SaveState()
    {
        stateStore.Add(new PlayerState(this));
    }

    /// <summary>
    /// Does nothing on an empty stack. Otherwise it applies the newest snapshot to this player and
    /// drops it, so repeated calls step further back.
    /// </summary>
    public override void RestoreStateLast()
    {
        if (stateStore.Count == 0)
        {
            return;
        }

        PlayerState state = stateStore[stateStore.Count - 1];
        state.Restore(this);
        stateStore.Remove(state);
    }

    /// <summary>
    /// Shows or hides the selection marker model under the Selected child.
    /// </summary>
    public void Select(bool on)
    {
        transform.FindChild("Selected").FindChild("Model").renderer.enabled = on;
    }

    /// <summary>
    /// Switches the beam renderer and the spotlight together and records the state in
    /// playerHighlighted.
    /// </summary>
    public void Highlight(bool on)
    {
        Transform highlight = transform.FindChild("Highlighter");

        highlight.FindChild("Beam").renderer.enabled = on;
        highlight.FindChild("Spotlight").light.enabled = on;

        playerHighlighted = on;
    }

    /// <summary>
    /// Actions that need no ground target, so each gets an empty RaycastHit. Officials can drop a
    /// ball but not attach one.
    /// </summary>
    public List<PlayerAction> GetActions()
    {
        List<PlayerAction> passive = new List<PlayerAction>();

        if (!offical)
        {
            passive.Add(new PlayerActionAttachBall(this, new RaycastHit()));
        }

        passive.Add(new PlayerActionDropBall(this, new RaycastHit()));

        return passive;
    }

    /// <summary>
    /// Actions aimed at a clicked point. The four basic moves come first, then the referee,
    /// linesman or player set, and PlayerActionRotate always comes last.
    /// </summary>
    public List<PlayerAction> GetActions(RaycastHit hit)
    {
        List<PlayerAction> active = new List<PlayerAction>();

        active.Add(new PlayerActionForward(this, hit));
        active.Add(new PlayerActionBackward(this, hit));
        active.Add(new PlayerActionStepLeft(this, hit));
        active.Add(new PlayerActionStepRight(this, hit));

        if (referee)
        {
            active.Add(new PlayerActionRefShowYellow(this, hit));
            active.Add(new PlayerActionRefShowRed(this, hit));
            active.Add(new PlayerActionRefDirect(this, hit));
            active.Add(new PlayerActionRefIndirect(this, hit));
        }
        else if (linesman)
        {
            active.Add(new PlayerActionLinesOffside1(this, hit));
            active.Add(new PlayerActionLinesOffside2(this, hit));
            active.Add(new PlayerActionLinesOffsideNear(this, hit));
            active.Add(new PlayerActionLinesOffsideFar(this, hit));
            active.Add(new PlayerActionLinesThrowinLeft(this, hit));
            active.Add(new PlayerActionLinesThrowinRight(this, hit));
        }
        else
        {
            active.Add(new PlayerActionJump(this, hit));
            active.Add(new PlayerActionDiveLeft(this, hit));
            active.Add(new PlayerActionDiveRight(this, hit));
            active.Add(new PlayerActionDribble(this, hit));
            active.Add(new PlayerActionHead(this, hit));
            active.Add(new PlayerActionHeadPass(this, hit));
            active.Add(new PlayerActionPass(this, hit));
            active.Add(new PlayerActionPassShoot(this, hit));
            active.Add(new PlayerActionShoot(this, hit));
            active.Add(new PlayerActionShootPass(this, hit));
            active.Add(new PlayerActionGoalShot(this, hit));
            active.Add(new PlayerActionThrow1h(this, hit));
            active.Add(new PlayerActionThrow1hPass(this, hit));
            active.Add(new PlayerActionThrow2h(this, hit));
            active.Add(new PlayerActionThrow2hPass(this, hit));
        }     

        active.Add(new PlayerActionRotate(this, hit));

        return active;
    }

    /// <summary>
    /// Same as the full overload with attachBall true, so a ball already held is attached as the
    /// move starts.
    /// </summary>
    public void MoveTo(AnimationTypes animationType, Vector3 target, float speed, bool absoluteSpeed, float rotation, GameObject ball)
    {
        MoveTo(animationType, target, speed, absoluteSpeed, rotation, ball, true);
    }

    /// <summary>
    /// Faces the target, sets speed, switches from idle to move and then, unless the figure is a
    /// shape, picks the matching clip. Update does the actual travel.
    /// </summary>
    public void MoveTo(AnimationTypes animationType, Vector3 target, float speed, bool absoluteSpeed, float rotation, GameObject ball, bool attachBall)
    {
        timer = 0.0f;
        targetPosition = new Vector3(target.x, 0.0f, target.z);
        Vector3 distanceVector = targetPosition - transform.position;
        // LookRotation points at the target and the extra yaw turns the body: 180 walks backward
        // facing away, and 90 or -90 sidesteps.
        transform.rotation = Quaternion.LookRotation(distanceVector) * Quaternion.Euler(0f, rotation, 0f);
        // With absoluteSpeed false the value is a 1-5 selector. For example, 3 becomes jog = 5
        // units/s.
        this.speed = absoluteSpeed ? speed : GetMovementSpeed(speed);
        idle = false;
        move = true;
        // A ball passed in is only stored. Update attaches it later, once the player has stopped
        // and the ball is inert. Otherwise the held ball is attached right away when attachBall is
        // set.
        if (ball)
        {
            this.ball = ball;
        }
        else if (attachBall && this.ball)
        {
            ballAttached = true;
            this.ball.transform.parent = transform;
            this.ball.transform.localPosition = new Vector3(0.0f, 0.1f, 0.2f);

        }

        diving = false;

        if (isShape)
        {
            return;
        }

        string linesPrefix = string.Empty;

        // Linesmen use clips prefixed "lines ". For forward and backward moves an "l " or "r "
        // variant is chosen from which side of x = 0 they stand on and whether z increases. For
        // example, at x = 10 moving toward larger z with rotation 0, swap is true, which gives
        // "lines l walk fwd".
        if (linesman)
        {
            linesPrefix = "lines ";

            if (Mathf.Abs(rotation) != 90f)
            {
                bool swapAnimationDirection = false;

                if (target.z > transform.position.z)
                {
                    if (transform.position.x > 0.0f)
                    {
                        swapAnimationDirection = true;
                    }
                }
                else
                {
                    if (transform.position.x <= 0.0f)
                    {
                        swapAnimationDirection = true;
                    }
                }

                if (rotation != 180f)
                {
                    linesPrefix += swapAnimationDirection ? "l " : "r ";
                }
                else
                {
                    linesPrefix += swapAnimationDirection ? "r " : "l ";
                }
            }
        }

        // Only rotations of exactly 90 or -90 choose a dive clip. Any other rotation leaves the
        // current clip playing.
        if (animationType == AnimationTypes.Dive)
        {
            diving = true;
            if (rotation == 90.0f)
            {
                transform.FindChild("PlayerModel").animation.CrossFade("goal dive left", 0.0f);
            }
            else if (rotation == -90.0f)
            {
                transform.FindChild("PlayerModel").animation.CrossFade("goal dive right", 0.0f);
            }
        }
        else if (animationType == AnimationTypes.Jump)
        {
            transform.FindChild("PlayerModel").animation.CrossFade("jump", 0.2f);
            transform.FindChild("PlayerModel").animation.CrossFade("jump", 0.0f);
        }
        else if (rotation == 0f)
        {
            if (this.speed <= Player.walk)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "walk fwd", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "walk fwd"].speed = ObjectManager.pitchManager.objectScale == 1 ? 1.5f : 0.9f;
            }
            else if (this.speed <= Player.fastWalk)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "walk fwd fast", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "walk fwd fast"].speed = ObjectManager.pitchManager.objectScale == 1 ? 1.8f : 1.15f;
            }
            else if (this.speed <= Player.jog)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "jog fwd", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "jog fwd"].speed = ObjectManager.pitchManager.objectScale == 1 ? 1.35f : 0.9f;
            }
            else if (this.speed <= Player.run)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "run fwd", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "run fwd"].speed = ObjectManager.pitchManager.objectScale == 1 ? 1.4f : 1.05f;
            }
            else if (this.speed <= Player.sprint)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "sprint fwd", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "sprint fwd"].speed = ObjectManager.pitchManager.objectScale == 1 ? 1.4f : 0.85f;
            }
        }
        else if (rotation == 180f)
        {
            if (this.speed <= Player.walk)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "walk bwd", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "walk bwd"].speed = ObjectManager.pitchManager.objectScale == 1 ? 1.4f : 0.75f;
            }
            else if (this.speed <= Player.fastWalk)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "walk bwd", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "walk bwd"].speed = ObjectManager.pitchManager.objectScale == 1 ? 2.0f : 1.1f;
            }
            else if (this.speed <= Player.jog)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "jog bwd", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "jog bwd"].speed = ObjectManager.pitchManager.objectScale == 1 ? 1.6f : 1.0f;
            }
            else if (this.speed <= Player.run)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "run bwd", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "run bwd"].speed = ObjectManager.pitchManager.objectScale == 1 ? 1.6f : 1.0f;
            }
            else if (this.speed <= Player.sprint)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "run bwd", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "run bwd"].speed = ObjectManager.pitchManager.objectScale == 1 ? 1.8f : 1.3f;
            }
        }
        else if (rotation == 90.0f)
        {
            if (linesman)
            {
                linesPrefix += "l ";
            }

            if (this.speed <= Player.walk)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "ss left jog", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "ss left jog"].speed = ObjectManager.pitchManager.objectScale == 1 ? 1.2f : 0.9f;
            }
            else if (this.speed <= Player.fastWalk)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "ss left jog", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "ss left jog"].speed = ObjectManager.pitchManager.objectScale == 1 ? 1.6f : 1.2f;
            }
            else if (this.speed <= Player.jog)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "ss left jog", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "ss left jog"].speed = ObjectManager.pitchManager.objectScale == 1 ? 1.8f : 1.4f;
            }
        }
        else if (rotation == -90.0f)
        {
            if (linesman)
            {
                linesPrefix += "r ";
            }

            if (this.speed <= Player.walk)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "ss right jog", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "ss right jog"].speed = ObjectManager.pitchManager.objectScale == 1 ? 1.2f : 0.9f;
            }
            else if (this.speed <= Player.fastWalk)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "ss right jog", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "ss right jog"].speed = ObjectManager.pitchManager.objectScale == 1 ? 1.6f : 1.2f;
            }
            else if (this.speed <= 5.0f)
            {
                transform.FindChild("PlayerModel").animation.CrossFade(linesPrefix + "ss right jog", 0.2f);
                transform.FindChild("PlayerModel").animation[linesPrefix + "ss right jog"].speed = ObjectManager.pitchManager.objectScale == 1 ? 1.8f : 1.4f;
            }
        }
    }

    /// <summary>
    /// The selector bands are ≤1.1, ≤2.1, ≤3.1 and ≤4.1, so whole numbers 1-4 map to walk,
    /// fastWalk, jog and run. Anything larger, however big, gives sprint, and zero or negative
    /// values give walk. For example, 2.5 gives jog = 5.
    /// </summary>
    public static float GetMovementSpeed(float selectedSpeed)
    {
        return selectedSpeed <= 1.1f ? Player.walk : 
               selectedSpeed <= 2.1f ? Player.fastWalk :
               selectedSpeed <= 3.1f ? Player.jog :
               selectedSpeed <= 4.1f ? Player.run :
               Player.sprint;
    }

    /// <summary>
    /// Travel time in seconds at the mapped speed. For example, selector 4 over 24 units is 24 / 8
    /// = 3 s. It uses the full 3D distance, while MoveTo moves on y = 0.
    /// </summary>
    public static float GetMovementTime(float selectedSpeed, Vector3 origin, Vector3 destination)
    {
        float distance = Vector3.Distance(origin, destination);
        float speedMS = GetMovementSpeed(selectedSpeed);
        return distance / speedMS;
    }

    /// <summary>
    /// A real kick: the held ball is released and animated, with no test flags.
    /// </summary>
    public Ball KickBall(KickInfo kickInfo)
    {
        return DoKick(kickInfo, false, false);
    }

    public Ball DoKick(KickInfo kickInfo, bool isTest) 
    {
        return DoKick(kickInfo, isTest, false);
    }

    /// <summary>
    /// A test kick copies ballPrefab and kicks it at once under the test flags. A real kick turns
    /// the player toward the flattened direction, takes the held ball (which must be present),
    /// clears ball and ballAttached, and leaves the release to AnimateKick.
    /// </summary>
    public Ball DoKick(KickInfo kickInfo, bool isTest, bool isHeightTest)
    {
        if (!isTest)
        {
            transform.rotation = Quaternion.LookRotation(new Vector3(kickInfo.direction.x, 0f, kickInfo.direction.z));
        }

        GameObject theObject;

        if (isTest)
        {
            theObject = (GameObject)Instantiate(ballPrefab);
            theObject.transform.parent = transform;
        }
        else
        {
            theObject = ball;
            ballAttached = false;
            ball = null;
        }

        Ball theBall = theObject.GetComponent<Ball>();
        // Headers keep the ball's current motion and position. The other kinds stop it before
        // placing it.
        if (kickInfo.animation != KickInfo.AnimationType.header)
        {
            theBall.Stop();
        }
        // Placing by localPosition while still parented to the player, and only then reparenting
        // to the pitch, puts the ball at an offset relative to the player while leaving it free in
        // the world. For example, throw2h puts it 2 units above the player.
        theObject.transform.parent = transform;
        if (kickInfo.animation == KickInfo.AnimationType.header)
        {
        }
        else if (kickInfo.animation == KickInfo.AnimationType.throw2h)
        {
            theObject.transform.localPosition = new Vector3(0.0f, 2.0f, 0.0f);
            theObject.transform.parent = GameObject.FindGameObjectWithTag("Pitch").transform;
        }
        else if (kickInfo.animation == KickInfo.AnimationType.throw1h)
        {
            theObject.transform.parent = rightHand;
            theObject.transform.localPosition = new Vector3(-0.08234975f, 0.1004444f, 0.03774573f);
        }
        else
        {
            theObject.transform.localPosition = new Vector3(0.0f, 0.1f, 0.2f);
            theObject.transform.parent = GameObject.FindGameObjectWithTag("Pitch").transform;
        }
        // Records the release point as the ball's origin. Headers set theirs in AnimateKick once
        // the ball is placed at head height.
        if (kickInfo.animation != KickInfo.AnimationType.header)
        {
            theBall.origin = theBall.transform.position;
        }

        theBall.test = isTest;
        theBall.heightTest = isHeightTest;
        // Clearing inert stops Update on any player from grabbing the ball again while it is in
        // flight.
        theBall.inert = false;
        if (isTest)
        {
            theBall.kicker = this;
            theBall.BeKicked(kickInfo);
        }
        else
        {
            StartCoroutine(AnimateKick(theBall, kickInfo));
        }
        return theBall;
    }

    /// <summary>
    /// Plays the clip for the kick kind, waits its duration, then positions the ball and calls
    /// BeKicked. animatingAction stays set for the whole wait.
    /// </summary>
    IEnumerator AnimateKick(Ball theBall, KickInfo kickInfo)
    {
        string kickAnimation = string.Empty;

        animatingAction = true;
        float waitTime;

        if (kickInfo.animation == KickInfo.AnimationType.pass)
        {
            kickAnimation = "pass idle inside";
            waitTime = kickAnimationDuration;
        }
        else if (kickInfo.animation == KickInfo.AnimationType.header)
        {
            kickAnimation = "header";
            waitTime = headAnimationDuration;
        }
        else if (kickInfo.animation == KickInfo.AnimationType.throw2h)
        {
            kickAnimation = "throwin";
            waitTime = throwAnimationDuration;
        }
        else if (kickInfo.animation == KickInfo.AnimationType.throw1h)
        {
            kickAnimation = "goal throw";
            waitTime = goalThrowAnimationDuration;
        }
        else
        {
            kickAnimation = "shoot quick";
            waitTime = kickAnimationDuration;
        }

        if (!isShape)
        {
            transform.FindChild("PlayerModel").animation.CrossFade(kickAnimation);
            transform.FindChild("PlayerModel").animation.CrossFadeQueued("idle");
        }

        float timer = 0.0f;

        // Only unpaused frame time counts, so Pause holds the release. The do-while runs at least
        // one frame. A 0.3 s pass at 60 fps releases after roughly 19 frames.
        do
        {
            if (!paused)
            {
                timer += Time.deltaTime;
            }
            
            yield return null;
        } while (timer <= waitTime);

        // A one-handed throw moves the ball from the hand to 1.2 units above the player. A header
        // places it at head height in front, resets its origin and restarts its physics from rest
        // before the kick.
        if (kickInfo.animation == KickInfo.AnimationType.throw1h)
        {
            theBall.transform.parent = transform;
            theBall.transform.localPosition = new Vector3(0.0f, 1.2f, 0.0f);
        }
        else if (kickInfo.animation == KickInfo.AnimationType.header)
        {
            theBall.transform.localPosition = new Vector3(0.0f, 1.8f, 0.5f);
            theBall.transform.parent = GameObject.FindGameObjectWithTag("Pitch").transform;
            theBall.origin = theBall.transform.position;

            theBall.rigidbody.isKinematic = false;
            theBall.rigidbody.velocity = new Vector3(0f, 0f, 0f);
            theBall.rigidbody.angularVelocity = new Vector3(0f, 0f, 0f);
        }

        // Every kind ends with the ball free under the pitch and credited to this kicker. Clearing
        // animatingAction lets idle cycling resume.
        theBall.transform.parent = GameObject.FindGameObjectWithTag("Pitch").transform;
        theBall.kicker = this;
        theBall.BeKicked(kickInfo);
        animatingAction = false;
    }
    
    /// <summary>
    /// Runs once per Update while idle, unless an action is playing or this is a shape. When the
    /// timer has reached the current interval it cross-fades to one of three idle clips at random
    /// and draws a new interval.
    /// </summary>
    private void IdleCycle()
    {
        if (!idle || animatingAction || isShape)
        {
            return;
        }

        System.Random rnd = new System.Random();

        if (idleCycleTimer >= idleCycle)
        {
            int rndIdle = rnd.Next(3);

            switch (rndIdle)
            {
                case 0:
                    transform.FindChild("PlayerModel").animation.CrossFade("idle");
                    break;
                case 1:
                    transform.FindChild("PlayerModel").animation.CrossFade("idle01");
                    break;
                case 2:
                    transform.FindChild("PlayerModel").animation.CrossFade("idle02");
                    break;
            }

            // Next returns 0 to id + 9, so idleR stays in [0, 1) and the interval in [5, 10)
            // seconds. For example, if id + 10 is 20 and the draw is 5, idleR is 0.25 and the
            // interval is 6.25 s.
            int rndCycle = rnd.Next(0, id + 10);
            float idleR = rndCycle == 0.0f ? 0.0f : rndCycle / (id + 10.0f);
            idleCycle = 5.0f + 5.0f * idleR;
            idleCycleTimer = 0.0f;

        }
        else
        {
            idleCycleTimer += Time.deltaTime;
        }

    }

    /// <summary>
    /// A receiver that already holds a ball queues the new one in ballTemp, and Update swaps it in
    /// once the first ball is gone.
    /// </summary>
    public void PassBall(GameObject ball)
    {
        if (this.ball)
        {
            ballTemp = ball;
        }
        else
        {
            this.ball = ball;
        }
    }

    /// <summary>
    /// Colours the card, turns toward the target and plays the card clip, then idle. Idle cycling
    /// is blocked for duration seconds, and the card itself is shown from 0.5 s to 3.6 s.
    /// </summary>
    public void ShowCard(Vector3 target, bool red, float duration)
    {
        Transform cardTransform = FindRefCard();
        cardTransform.renderer.material.color = red ? Color.red : Color.yellow;
        transform.LookAt(target);
        StartCoroutine(RefActionWait(duration));
        StartCoroutine(RefCardVisibiliy());
        transform.FindChild("PlayerModel").animation.CrossFade("ref card");
        transform.FindChild("PlayerModel").animation.CrossFadeQueued("idle");
    }

    public enum RefAnimationType
    {
        Direct,
        Indirect,
        Offside1,
        Offside2,
        OffsideNear,
        OffsideFar,
        ThrowinLeft,
        ThrowinRight
    }

    /// <summary>
    /// Builds the clip sequence for the gesture and always ends it with "idle". The first clip is
    /// cross-faded and the rest are queued to play in order. Idle cycling is blocked for duration
    /// seconds.
    /// </summary>
    public void RefAction(Vector3 target, RefAnimationType type, float duration)
    {
        List<string> animQueue = new List<string>();

        switch (type)
        {
            case RefAnimationType.Direct:
                animQueue.Add("ref direct");
                break;
            case RefAnimationType.Indirect:
                animQueue.Add("ref indirect");
                break;
            case RefAnimationType.Offside1:
                animQueue.Add("lines flag up");
                animQueue.Add("lines offside 1 2");
                break;
            case RefAnimationType.Offside2:
                animQueue.Add("lines offside 2");
                break;
            case RefAnimationType.OffsideFar:
                animQueue.Add("lines flag up");
                animQueue.Add("lines offside far 2");
                break;
            case RefAnimationType.OffsideNear:
                animQueue.Add("lines flag up");
                animQueue.Add("lines offside near 2");
                break;
            case RefAnimationType.ThrowinLeft:
                animQueue.Add("lines flag up");
                animQueue.Add("lines throwin left 2");
                break;
            case RefAnimationType.ThrowinRight:
                animQueue.Add("lines offside 2");
                animQueue.Add("lines swap rtol");
                animQueue.Add("lines throwin right");
                animQueue.Add("lines swap ltor");
                break;
        }

        animQueue.Add("idle");

        transform.LookAt(target);
        StartCoroutine(RefActionWait(duration));
        transform.FindChild("PlayerModel").animation.CrossFade(animQueue[0]);

        if (animQueue.Count > 1)
        {
            for (int i = 1; i < animQueue.Count; i++)
            {
                transform.FindChild("PlayerModel").animation.CrossFadeQueued(animQueue[i]);
            }
        }
    }

    /// <summary>
    /// Uses WaitForSeconds, so the block lasts duration seconds of game time whether or not paused
    /// is set.
    /// </summary>
    private IEnumerator RefActionWait(float duration)
    {
        animatingAction = true;
        yield return new WaitForSeconds(duration);
        animatingAction = false;
    }

    /// <summary>
    /// Works on the card transform found in Start.
    /// </summary>
    private IEnumerator RefCardVisibiliy()
    {
        yield return new WaitForSeconds(0.5f);
        card.renderer.enabled = true;
        yield return new WaitForSeconds(3.1f);
        card.renderer.enabled = false;
    }

    /// <summary>
    /// Returns the first transform under this object, this object included, whose name matches
    /// exactly, or null when none does.
    /// </summary>
    private Transform FindModelElement(string element)
    {
        Transform[] transforms = GetComponentsInChildren<Transform>();

        foreach (Transform t in transforms)
        {
            if (t.name == element)
            {
                return t;
            }
        }

        return null;
    }

    /// <summary>
    /// Same name search as FindModelElement, fixed to "Card".
    /// </summary>
    private Transform FindRefCard()
    {
        Transform[] transforms = GetComponentsInChildren<Transform>();

        foreach (Transform t in transforms)
        {
            if (t.name == "Card")
            {
                return t;
            }
        }

        return null;
    }

    /// <summary>
    /// Each call adds a new ConnectorPlayer component, and the field keeps the most recent one.
    /// </summary>
    public void SetPlayerConnector(Player toPlayer)
    {
        connectorPlayer = gameObject.AddComponent<ConnectorPlayer>();
        connectorPlayer.toPlayer = toPlayer;
    }

    /// <summary>
    /// Needs a connector added by SetPlayerConnector. The component is asked to clean up before it
    /// is destroyed.
    /// </summary>
    public void RemovePlayerConnector()
    {
        connectorPlayer.Destroy();
        UnityEngine.Object.Destroy(connectorPlayer);
    }

    /// <summary>
    /// Touches only renderers under PlayerModel. The label, the selection marker and the
    /// highlighter keep their own state.
    /// </summary>
    public override void show()
    {
        foreach (Renderer r in transform.FindChild("PlayerModel").GetComponentsInChildren<Renderer>())
        {
            r.enabled = true;
        }
    }

    public override void hide()
    {
        foreach (Renderer r in transform.FindChild("PlayerModel").GetComponentsInChildren<Renderer>())
        {
            r.enabled = false;
        }
    }

    /// <summary>
    /// Officials never show a number, and a number only shows when it is positive. With number 7
    /// and a name shown, the text is "7 - " followed by the name, and with neither the label is
    /// cleared.
    /// </summary>
    public void SetText()
    {
        bool hasNumber = showPlayerNumber && playerNumber > 0 && !offical;
        bool hasName = showPlayerName && playerName != string.Empty;

        if (playerText)
        {
            if (hasNumber && hasName)
            {
                playerText.text = string.Format("{0} - {1}", playerNumber, playerName);
            }
            else if (hasNumber)
            {
                playerText.text = playerNumber.ToString();
            }
            else if (hasName)
            {
                playerText.text = playerName;
            }
            else
            {
                playerText.text = string.Empty;
            }
        }
    }
}

/// <summary>
/// Plain property bag of per-player settings, with no behaviour of its own.
/// </summary>
public class PlayerInfo
{
    public bool home { get; set; }
    public int num { get; set; }
    public string name { get; set; }
    public bool customStrip { get; set; }
    public StripManager.StripColor customStripColor { get; set; }
    public StripManager.StripType customStripType { get; set; }
    public bool touchlineConnector { get; set; }
    public bool playerHighlighter { get; set; }
    public int playerConnectorToId { get; set; }
}
