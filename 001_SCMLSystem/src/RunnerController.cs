/*
 * Drives a side-scrolling runner on a 2D rigidbody. Update turns touch swipes, taps or keys into
 * one-shot trigger flags, and FixedUpdate consumes them after probing the ground, setting velocity
 * from the surface slope and the value in State. Many branches compare CharaState values with <
 * and >, so they depend on the enum's declared order. Landing, jumping, dashing, air dashing,
 * rolling, jetpack flight and warp movement each change State, collider shape, gravity scale,
 * animation and sound together. Jump, dash, air-dash and roll actions also advance persistent
 * achievement counters and the daily challenge in PlayerData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RunnerController : MonoBehaviour 
{
    /// <summary>
    /// Height above the platform found below the runner that jetpack flight is held to. Awake also
    /// makes the downward search three times this long, so the default 5 gives a 15-unit ray.
    /// </summary>
    public float JetpackLimit = 5f;
    public float JetPackPower = 5f;
    /// <summary>
    /// Cap on upward velocity while jetting; jetpackMovement clamps to it after adding thrust.
    /// </summary>
    public float JetpackMaxSpeed = 10f;


    /// <summary>
    /// Set by checkGround each physics step and cleared by jump, airDash and the warp calls, so the
    /// grounded branches stop at once.
    /// </summary>
    [HideInInspector]
    public bool IsGrounded = false;
    public bool Controllable = true;
    /// <summary>
    /// World x where distance counting starts; Update subtracts it from the current x.
    /// </summary>
    [HideInInspector]
    public float StartPoint = 0;
    public float SlopeLimit = 45.0f;
    /// <summary>
    /// Current movement state. Many branches compare against its enum order, so reordering
    /// CharaState changes behaviour.
    /// </summary>
    [HideInInspector]
    public CharaState State = CharaState.Fall;
    public float Speed = 10f;
    /// <summary>
    /// Vertical force that FixedUpdate passes to jump; a jump made straight out of a dash adds 30
    /// more.
    /// </summary>
    public float MaxJumpPower = 650f;
    /// <summary>
    /// Extra speed that dash adds on top of CharacterSpeed; calculateDash bleeds it off again.
    /// </summary>
    public float DashPowerGround = 5f;
    public float DashPowerAir = 5f;
    [HideInInspector]
    public JetpackManager JetManager;

    private BoxCollider2D _body;
    /// <summary>
    /// Standing and rolling collider shapes. Both put the bottom edge at 0.4 (1.2 - 1.6/2 and 0.8 -
    /// 0.8/2), so rolling halves the height from the top without lifting the feet.
    /// </summary>
    private Vector2 _bodysizeori=new Vector2(0.8f,1.6f);
    private Vector2 _bodyposori=new Vector2(0f, 1.2f);
    private Vector2 _bodysizeroll=new Vector2(0.8f,0.8f);
    private Vector2 _bodyposroll=new Vector2(0f,0.8f);

    public SCMLSprite AnimationSprite;

    public TrailManager Trail=null;
    /// <summary>
    /// Unit tangent of the ground under the runner, found by checkDirection. FixedUpdate multiplies
    /// it by _speed to get velocity, and zero means no slope has been found yet.
    /// </summary>
    private Vector2 _rundirection = Vector2.zero;
    /// <summary>
    /// Rotating a surface normal by -90 degrees about z turns it into the forward tangent: a flat
    /// floor normal (0,1) becomes (1,0).
    /// </summary>
    private Quaternion _runrotation=Quaternion.Euler(0f,0f,-90f);

    public Transform GroundDetector;
    public Transform StepParticle;
    public Transform Feet;
    public Transform LandParticleTemplate;

    /// <summary>
    /// Speed magnitude the movement code applies. State methods reset it to
    /// StatePlayer.CharacterSpeed or EnergySpeed, and a value of 0 makes a landing go to idle
    /// instead of run.
    /// </summary>
    private float _speed;
    /// <summary>
    /// Air time in seconds at or past which a landing becomes a roll with dust and sound.
    /// </summary>
    private float _maxairtime = 1.3f;
    /// <summary>
    /// Seconds over which an air dash's extra DashPowerAir fades back to normal speed.
    /// </summary>
    private float _airdashinterval = 0.3f;
    /// <summary>
    /// Records the kind of ground last touched: 0 for a trigger platform, 0.3 for a solid one.
    /// airDashHit's condition, the fallback in checkDirection and checkDeathGround read it as that
    /// marker.
    /// </summary>
    private float _g = 0.3f;

    private int _platformid;
    private List<DirectionRay> _rays;
    
    /// <summary>
    /// End points for linecasts from GroundDetector, checked in list order; the first one that hits
    /// a walkable surface decides the run direction.
    /// </summary>
    public List<Transform> GroundD;

    private float _curairtime = 0f;
    private bool _canairdash = true;
    /// <summary>
    /// One-shot requests written by Update from input and cleared by the matching action method in
    /// FixedUpdate, so input seen in a render frame is applied on the next physics step.
    /// _canairdash allows one air dash per airborne spell and is restored on landing.
    /// </summary>
    private bool _jumptrigger = false;
    private bool _dashtrigger = false;
    private bool _airdashtrigger = false;
    private bool _rolltrigger = false;
    private bool _jettrigger = false;

    public SFXManagerPlayer SFXManager;
    
    /// <summary>
    /// Distance already counted before this run segment. Update adds the x travelled since
    /// StartPoint to it, so a reset keeps the total growing.
    /// </summary>
    private float _prevdistance = 0f;

    /// <summary>
    /// Achievement index currently being counted toward for each action, or -1 once every tier is
    /// met.
    /// </summary>
    private int _achairdashid = -1;
    private int _achjumpid = -1;
    private int _achdashid = -1;
    private int _achrollid = -1;

	void Awake() 				 
    {
        _body = GetComponent<BoxCollider2D>();
        IsGrounded = false;
        State = CharaState.Fall;
        StepParticle.particleSystem.Stop();
        _rays = new List<DirectionRay>();
        for (int i = 0; i < GroundDetector.childCount; i++)
        {
            _rays.Add(new DirectionRay());
        }
        rigidbody2D.velocity = Vector2.zero;
        _speed = 0f;
        // Layer index, shifted into a mask as 1 << _platformid for every ground query.
        _platformid = LayerMask.NameToLayer("Platform");
        Speed = StatePlayer.CharacterSpeed;
        Controllable = true;
        _prevdistance = StatePlayer.Distance;
        
        _jetpackraylength = JetpackLimit * 3f;
		// Swipe distance threshold in pixels, replacing the field initializer. A sensitivity of 2
		// gives 213.5 pixels, so higher sensitivity means shorter swipes.
		_swipe_pos_thres = 427f / PlayerData.SwipeSensitivity;

        // Spawns the selected character's visual as a child so it follows the body, then takes its
        // SCMLSprite and AudioSource for animation and step sounds.
        Transform sprit = (Transform)Instantiate(StatePlayer.getCharacterObject(StatePlayer.SelectedCharacter), transform.position, transform.rotation);
        sprit.parent = transform;
        AnimationSprite = sprit.GetComponent<SCMLSprite>();
        SFXManager.StepSFX = AnimationSprite.GetComponent<AudioSource>();

        // JetManager is taken from the sprite once it reports ready; see initjetpack.
        StartCoroutine("initjetpack");

        // Writing to sharedMaterial changes every renderer using that material, clearing any flash
        // left from earlier.
        AnimationSprite.Objects[0].GetChild(0).renderer.sharedMaterial.SetFloat("_FlashAmount", 0f);
        JetManager.Jetpack.JetpackRenderer.renderer.enabled = true;

        initAirDashAchievement();
        initDashAchievement();
        initJumpAchievement();
        initRollAchievement();
	}

    /// <summary>
    /// Puts the runner back to its start-of-run values without recreating it. It ends in idle, so
    /// State finishes as Idle rather than the Fall set below. The distance base is re-read, so
    /// StatePlayer.Distance continues from its current value.
    /// </summary>
    public void resetValues()
    {
        // Restores the standing collider in case the reset comes mid-roll.
        _body.size = _bodysizeori;
        _body.center = _bodyposori;
        IsGrounded = false;
        Speed = StatePlayer.CharacterSpeed;
        Controllable = true;
        _prevdistance = StatePlayer.Distance;
        StepParticle.particleSystem.Stop();
        Trail.setEnable(false);
        rigidbody2D.velocity = Vector2.zero;
        _speed = 0f;
        State = CharaState.Fall;
        _rundirection = Vector2.zero;
        _curairtime = 0f;
        _jumptrigger = false;
        _dashtrigger = false;
        _canairdash = true;
        _rolltrigger = false;
        _jettrigger = false;
		_touchpos = Vector2.zero;
		_touchflag = false;
		_tapflag = false;
		
        AnimationSprite.Objects[0].GetChild(0).renderer.sharedMaterial.SetFloat("_FlashAmount", 0f);

        JetManager.Jetpack.JetpackRenderer.renderer.enabled = true;
        JetManager.IsInvulnerable = false;

        // Re-selects the pending achievement tiers, since the counts may have changed during the
        // last run.
        initAirDashAchievement();
        initDashAchievement();
        initJumpAchievement();
        initRollAchievement();
        idle();
    }

    /// <summary>
    /// Reads input each frame and only sets flags, or moves the warp position directly; physics
    /// happens in FixedUpdate. Nothing runs while StatePlayer.Enable is false.
    /// </summary>
    void Update ()
    {
        if (StatePlayer.Enable)
        {
            // Warp states bypass all trigger handling, and the transform is moved directly.
            if (State == CharaState.WarpIn || State == CharaState.WarpZone || State == CharaState.WarpOut)
            {
                applyWMovement();
            }
            else if (StatePlayer.JetpackFlag)
            {
                // Jetpack mode raises gravity to at least 2, the same floor that run, jump and
                // roll use.
                if (rigidbody2D.gravityScale < 2f)
                {
                    rigidbody2D.gravityScale = 2f;
                }

                if (StatePlayer.HandHeld)
                {
                    // Holding a finger still (Stationary phase) keeps the jet on. Any other phase,
                    // an energy boost, a roll or the start of a jump turns it off. Particle
                    // startSize 0.5 or 0 acts as the visible on/off switch for the exhaust.
                    if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Stationary &&
                        !StatePlayer.IsEnergyBoosted && State != CharaState.Roll && 
						State != CharaState.StartJump)
                    {
                        _jettrigger = true;
                        if (JetManager.Jetpack.JetParticle.startSize <= 0f)
                        {
                            JetManager.Jetpack.JetParticle.startSize = 0.5f;
                        }
                    }
                    else
                    {
                        _jettrigger = false;
                        if (JetManager.Jetpack.JetParticle.startSize > 0f)
                        {
                            JetManager.Jetpack.JetParticle.startSize = 0f;
                        }
                    }
                }
                else
                {
                    // On keyboard, any positive vertical axis drives the jet.
                    if (Input.GetAxis("Vertical") > 0f && !StatePlayer.IsEnergyBoosted)
                    {
                        _jettrigger = true;
                        if (JetManager.Jetpack.JetParticle.startSize <= 0f)
                        {
                            JetManager.Jetpack.JetParticle.startSize = 0.5f;
                        }
                    }
                    else
                    {
                        _jettrigger = false;
                        if (JetManager.Jetpack.JetParticle.startSize > 0f)
                        {
                            JetManager.Jetpack.JetParticle.startSize = 0f;
                        }
                    }
                }
                if (IsGrounded && !StatePlayer.IsEnergyBoosted)
                {
                    if (StatePlayer.HandHeld)
                    {
						// A swipe down rolls. A swipe counts only while less than
						// _swipe_time_thres (0.25 s) of movement time has passed, the vertical
						// travel exceeds _swipe_pos_thres and vertical travel dominates
						// horizontal. _touchflag then blocks further actions until the finger
						// lifts.
						if(!_touchflag && State > CharaState.Roll && Input.touchCount > 0)
						{
							if(Input.GetTouch(0).phase == TouchPhase.Moved && _touchtime < _swipe_time_thres)
							{
								Vector2 delta = Input.GetTouch(0).position - _touchpos;
								if(delta.y < -_swipe_pos_thres && Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
								{
									_touchflag = true;
									_rolltrigger = true;
								}
							}
						}
						
						// A swipe up jumps, under the same timing and distance rules.
						if(!_touchflag && State > CharaState.Jump && Input.touchCount > 0)
						{
							if(Input.GetTouch(0).phase == TouchPhase.Moved && _touchtime < _swipe_time_thres)
							{
								Vector2 delta = Input.GetTouch(0).position - _touchpos;
								if(delta.y > _swipe_pos_thres && Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
								{
									_touchflag = true;
									_jumptrigger = true;
								}
							}
						}
                    }
                    else
                    {
                        // Jetpack mode uses S to roll and Q to jump, unlike W, D and S in normal
                        // running.
                        if (Input.GetKeyDown (KeyCode.S) && State > CharaState.Roll)
                        {
                            _rolltrigger = true;
                        }
                        if (Input.GetKeyDown (KeyCode.Q) && State > CharaState.Jump)
                        {
                            _jumptrigger = true;
                        }
                    }
                }
            }
            else if (Controllable)
            {
                if (IsGrounded)
                {
                    if (StatePlayer.HandHeld)
                    {
						// Normal running: a swipe up jumps, using the same latch and thresholds as
						// above.
						if(!_touchflag && State > CharaState.Jump && Input.touchCount > 0)
						{
							if(Input.GetTouch(0).phase == TouchPhase.Moved && _touchtime < _swipe_time_thres)
							{
								Vector2 delta = Input.GetTouch(0).position - _touchpos;
								if(delta.y > _swipe_pos_thres && Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
								{
									_touchflag = true;
									_jumptrigger = true;
								}
							}
						}
						
                        // A tap dashes. The touch must end with no accumulated movement time (the
                        // timer grows only during Moved phases) and within 0.1 pixels of where it
                        // began.
                        if (State > CharaState.Roll && Input.touchCount > 0)
                        {
                            if (Input.GetTouch(0).phase == TouchPhase.Ended && !StatePlayer.IsEnergyBoosted &&
                                _touchtime <= 0.001f)
                            {
                                Vector2 delta = Input.GetTouch(0).position - _touchpos;
                                if (delta.magnitude <= 0.1f)
                                {
                                    _dashtrigger = true;
                                }
                            }
							// A swipe down rolls, but not while energy boosted.
							if(!_touchflag && State > CharaState.Roll && Input.touchCount > 0)
							{
								if(Input.GetTouch(0).phase == TouchPhase.Moved && !StatePlayer.IsEnergyBoosted && _touchtime < _swipe_time_thres)
								{
									Vector2 delta = Input.GetTouch(0).position - _touchpos;
									if(delta.y < -_swipe_pos_thres && Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
									{
										_touchflag = true;
										_rolltrigger = true;
									}
								}
							}
                        }
                    }
                    else
                    {
                        if (Input.GetKeyDown (KeyCode.W) && State > CharaState.Jump)
                        {
                            _jumptrigger = true;
                        }
                        if (Input.GetKeyDown (KeyCode.D) && State > CharaState.Roll && !StatePlayer.IsEnergyBoosted)
                        {
                            _dashtrigger = true;
                        }
                        if (Input.GetKeyDown (KeyCode.S) && State > CharaState.Roll && !StatePlayer.IsEnergyBoosted)
                        {
                            _rolltrigger = true;
                        }
                    }
                }
                else
                {
                    if (StatePlayer.HandHeld)
                    {
						// In the air, a rightward swipe triggers the single allowed air dash.
						// _canairdash is cleared here, so a second swipe before landing is
						// ignored.
						if (Controllable && !_touchflag && Input.touchCount > 0)
                        {
							if(Input.GetTouch(0).phase == TouchPhase.Moved && State > CharaState.Fall && 
                                !StatePlayer.IsEnergyBoosted && _canairdash && _touchtime < _swipe_time_thres)
							{
								Vector2 delta = Input.GetTouch(0).position - _touchpos;
								if(delta.x > _swipe_pos_thres && Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
								{
									_touchflag = true;
									_airdashtrigger = true;
                                    _canairdash = false;
								}
							}
						}
                    }
                    else
                    {
                        if (Controllable && Input.GetKeyDown(KeyCode.D) && State > CharaState.Fall && !StatePlayer.IsEnergyBoosted && _canairdash)
                        {
                            _airdashtrigger = true;
                            _canairdash = false;
                        }
                    }

                    // Air time only accumulates here, so jetpack and warp flight never add to it.
                    _curairtime += Time.deltaTime;
                }
            }

            // Touch bookkeeping: Began records the start point and zeroes the timer, Moved frames
            // add to the timer, and Ended releases the _touchflag latch. Stationary frames add
            // nothing, so pausing mid-swipe does not use up swipe time.
            if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					_touchpos = Input.GetTouch(0).position;
					_touchtime = 0f;
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					_touchtime += Time.deltaTime;
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					_touchflag = false;
				}
			}
            // Example: with _prevdistance 100, StartPoint 0 and x at 25, Distance becomes 125.
            StatePlayer.Distance = _prevdistance + transform.position.x - StartPoint;
        }
    }

    /// <summary>
    /// Each physics step probes the ground first, so the actions below see an up-to-date IsGrounded
    /// and run direction. When the game is disabled, only checkDeathGround runs.
    /// </summary>
    void FixedUpdate()
    {
        if (StatePlayer.Enable)
        {
            checkGround();

            checkDirection();
            if (StatePlayer.JetpackFlag)
            {
                checkJetpackLimit();
            }
            // An active jet overrides every other action; the flag is dropped if jetpack mode has
            // ended.
            if (_jettrigger)
            {
                if (StatePlayer.JetpackFlag)
                {
                    State = CharaState.Jetpack;
                    jetpackMovement();
                }
                else
                {
                    _jettrigger = false;
                }
            }
            else if (State > CharaState.Fall && State != CharaState.Jetpack)
            {
                // Ground actions run in a fixed order: dash, then jump, then roll. A dash followed
                // by a jump in the same step makes jump see State Dash and add 30 to the force.
                if (IsGrounded)
                {
                    if (_dashtrigger)
                    {
                        dash();
                    }
                    if (_jumptrigger)
                    {
                        jump(MaxJumpPower);
                    }
                    if (_rolltrigger)
                    {
                        _rolltrigger = false;
                        roll();
                    }
                    // Only states ordered after Jump get their velocity set from the slope; the
                    // jump states keep their force-driven velocity.
                    if (State > CharaState.Jump)
                    {
                        if (State == CharaState.Dash)
                        {
                            calculateDash();
                        }
                        
                        // On flat ground _rundirection is (1,0), so speed 10 gives velocity
                        // (10,0). On the fallback direction (0.5,-0.25), the same speed gives
                        // (5,-2.5).
                        rigidbody2D.velocity = _rundirection * _speed;
                    }
                }
                else if (_airdashtrigger)
                {
                    airDash();
                }
            }
            else if (State == CharaState.AirDash)
            {
                // This branch is reached only when AirDash does not compare above Fall, because
                // the previous branch takes those states. The dash is a flat horizontal velocity
                // while gravity is 0.
                Vector2 velocity = new Vector2(_speed, 0f);
                rigidbody2D.velocity = velocity;
                calculateAirDash();
            }
        }
        else
        {
            checkDeathGround();
        }
    }

    /// <summary>
    /// Classifies the ground under the feet with a 0.6-radius circle on the Platform layer, and
    /// handles take-off and landing transitions.
    /// </summary>
    void checkGround()
    {
        Collider2D collider = Physics2D.OverlapCircle(Feet.position, 0.6f, 1 << _platformid);

        // Nothing underfoot. A Jump keeps rising until vertical velocity turns negative, while
        // states after Jump (walking off an edge) reset air time and fall at once.
        if (collider == null)
        {
            IsGrounded = false;
            if (StatePlayer.JetpackFlag && _jettrigger)
            {
                State = CharaState.Jetpack;
            }
            if (State == CharaState.Jump)
            {
                if (rigidbody2D.velocity.y < 0f)
                {
                    fall();
                }
            }
            else if (State > CharaState.Jump)
            {
                _curairtime = 0f;
                fall();
            }
        } 
        else if (State != CharaState.StartJump)
        {
            // StartJump is excluded from this branch, so the platform just left cannot count as a
            // landing during the first 0.3 s of a jump. A trigger platform counts as ground only
            // if a GroundD linecast hits the Platform layer; after the loop, hit holds either the
            // first hit or the last miss.
            if (collider.isTrigger)
            {
                _g = 0f;
                RaycastHit2D hit = new RaycastHit2D();
                for (int i = 0; i < GroundD.Count; i++) 
                {
                    hit = Physics2D.Linecast(GroundDetector.position, GroundD[i].position, 1 <<_platformid );
                    if (hit.transform != null) 
                    {
                        IsGrounded = true;
                        break;
                    }
                }
                if (hit.transform == null)
                {
                    IsGrounded = false;
                }
            } 
            else 
            {
                _g = 0.3f;
                IsGrounded = true;
            }
            // Landing from an air dash goes through airDashHit only on solid ground (_g above 0);
            // on a trigger platform the air dash continues.
            if (State == CharaState.AirDash && _g > 0f)
            {
                airDashHit();
            }
            else if (State == CharaState.Jump || State == CharaState.Fall || (State == CharaState.Jetpack && !_jettrigger))
            {
                // A jetpack state counts as landed only once the jet is released.
                airHit();
            }
        }
    }

    /// <summary>
    /// Sets the run direction from the first GroundD linecast whose surface is walkable. When none
    /// qualifies, the existing direction is kept.
    /// </summary>
    void checkDirection()
    {
        if (IsGrounded)
        {
            Vector2 ray = Vector2.zero;
            RaycastHit2D hit = new RaycastHit2D();
            for (int i = 0; i < GroundD.Count; i++)
            {
                hit = Physics2D.Linecast (GroundDetector.position, GroundD[i].position, 1 << _platformid);
                ray = getHit (hit, GroundD[i].position);
                if (ray != Vector2.zero) 
                {
                    _rundirection = ray;
                    break;
                }
            }
            // With no direction at all, a default down-forward direction is used. On trigger
            // ground where the last linecast missed, the runner falls instead.
            if (ray == Vector2.zero && _rundirection == Vector2.zero) 
            {
                _rundirection = new Vector2(0.5f, -0.25f);
                if (_g == 0 && hit.transform == null)
                {
                    fall();
                }
            }
        }
    }

    /// <summary>
    /// Returns the forward tangent of a hit surface. It returns zero when nothing was hit, when
    /// State does not compare above AirDash, or when the surface is too steep. A wall with normal
    /// (-1,0) rotates to (0,1) and fails the |y| &lt; 0.9 test; a 45-degree upward slope gives |y|
    /// of about 0.71 and passes.
    /// </summary>
    Vector2 getHit(RaycastHit2D hit, Vector3 pos)
    {
        Vector2 ray = Vector2.zero;
        if (hit.transform != null && State > CharaState.AirDash) 
        {
            Vector2 dir = _runrotation * hit.normal;
            if (Mathf.Abs(dir.y) < 0.9f && dir.x > 0f) 
            {
                ray = dir;
                Debug.DrawLine (GroundDetector.position, pos, Color.red);
            }
        }
        
        return ray;
    }

    /// <summary>
    /// Handles landing from a jump, a fall or a released jet, and re-enables the air dash. Example:
    /// after 1.5 s airborne (past the 1.3 s limit), the landing plays dust and sound and becomes a
    /// roll. After 0.5 s, the runner resumes running, or idles if _speed is 0.
    /// </summary>
    void airHit()
    {
        _canairdash = true;
        if (_curairtime >= _maxairtime)
        {
            if (State == CharaState.Jetpack)
            {
                print("---------------------------");
            }
            State = CharaState.Run;
            Instantiate(LandParticleTemplate, transform.position, LandParticleTemplate.rotation);
            SFXManager.playLandSFX();
            roll();
        }
        else
        {
            if (_speed <= 0f)//zero
            {
                idle();
            }
            else
            {
                if (State == CharaState.Jetpack)
                {
                    print("===========================");
                }
                _speed = StatePlayer.CharacterSpeed;
                run();
            }
        }
    }

    /// <summary>
    /// An air-dash landing restores gravity and normal speed at once instead of waiting for
    /// calculateAirDash. Long air time again turns the landing into a roll.
    /// </summary>
    void airDashHit()
    {
        _canairdash = true;
        rigidbody2D.gravityScale = 2f;
        _speed = StatePlayer.CharacterSpeed;
        
        if (_curairtime >= _maxairtime)
        {
            State = CharaState.Run;
            Instantiate(LandParticleTemplate, transform.position, LandParticleTemplate.rotation);
            SFXManager.playLandSFX();
            roll();
        }
        else
        {
            run();
        }
    }

    /// <summary>
    /// While the game is disabled, a runner last seen on trigger ground is frozen as kinematic with
    /// zero velocity as soon as any GroundD linecast touches a platform.
    /// </summary>
    void checkDeathGround()
    {
        if (_g <= 0f)
        {
			foreach(Transform trans in GroundD) 
            {
                bool hit = Physics2D.Linecast(GroundDetector.position, trans.position, 1 << _platformid);
                if (hit)
                {
                    rigidbody2D.velocity = Vector2.zero;
                    rigidbody2D.isKinematic = true;
                    break;
                }
            }
        }
    }

    #region Utility Method
    public void setSpeed(float val)
    {
        _speed = val;
    }
    /// <summary>
    /// Clearing the direction stops slope movement, because FixedUpdate then multiplies a zero
    /// vector.
    /// </summary>
    public void idle()
    {
        State = CharaState.Idle;
        AnimationSprite.playAnimation("idle");
        AnimationSprite.setSpeed(1000f);
        AnimationSprite.IsLooping = true;
        _rundirection = Vector2.zero;
        StepParticle.particleSystem.Stop();
    }
    /// <summary>
    /// Picks speed and animation rate by boost state: EnergySpeed with animation speed 2000,
    /// otherwise CharacterSpeed with 1000. It also restarts the step sound and dust.
    /// </summary>
    public void run()
    {
        State = CharaState.Run;
        if (rigidbody2D.gravityScale < 2f)
        {
            rigidbody2D.gravityScale = 2f;
        }
        if (StatePlayer.IsEnergyBoosted)
        {
            _speed = StatePlayer.EnergySpeed;
            AnimationSprite.setSpeed(2000f);
        }
        else
        {
            _speed = StatePlayer.CharacterSpeed;
            AnimationSprite.setSpeed(1000f);
        }
        SFXManager.playStepSFX(false);
        AnimationSprite.playAnimation("run");
        AnimationSprite.IsLooping = true;
        StepParticle.particleSystem.Play();
    }
    /// <summary>
    /// Air time is zeroed only if the runner is still flagged grounded, so a fall that follows a
    /// jump keeps counting from the jump.
    /// </summary>
    void fall()
    {
        if (IsGrounded)
        {
            _curairtime = 0f;
        }
        SFXManager.stopStepSFX();
        State = CharaState.Fall;
        AnimationSprite.playAnimation("fall");
        AnimationSprite.IsLooping = false;
        AnimationSprite.setSpeed(1000f);
        _rundirection = Vector2.zero;
        StepParticle.particleSystem.Stop();
    }
    /// <summary>
    /// Applies a force: _speed*50 horizontally and power vertically. Speed 10 and power 650 give
    /// (500, 650), or (500, 680) out of a dash. Velocity is zeroed first, so each jump starts from
    /// rest.
    /// </summary>
    public void jump(float power)
    {
        if (rigidbody2D.gravityScale < 2f)
        {
            rigidbody2D.gravityScale = 2f;
        }
        _body.size = _bodysizeori;
        _body.center = _bodyposori;
        _jumptrigger = false;
        IsGrounded = false;
        SFXManager.playJumpSFX();
        AnimationSprite.playAnimation("jump");
        AnimationSprite.setSpeed(1000f);
        rigidbody2D.velocity = Vector2.zero;
        if (State == CharaState.Dash)
        {
            rigidbody2D.AddForce(new Vector2(_speed * 50f, power + 30f));
        }
        else
        {
            rigidbody2D.AddForce(new Vector2(_speed * 50f, power));
        }
        // StartJump shields the take-off from checkGround. jumpState moves it to Jump after 0.3 s,
        // unless another state has replaced it by then.
        State = CharaState.StartJump;
        Invoke("jumpState", 0.3f);
        _curairtime = 0f;
        StepParticle.particleSystem.Stop();
        
        addJumpCount();
        addJumpChallenge();
    }

    void jumpState()
    {
        if (State == CharaState.StartJump)
        {
            State = CharaState.Jump;
        }
    }

    /// <summary>
    /// Raises speed by DashPowerGround; calculateDash in FixedUpdate then decays it back.
    /// </summary>
    public void dash()
    {
        _dashtrigger = false;
        SFXManager.playStepSFX(true);
        _speed = StatePlayer.CharacterSpeed + DashPowerGround;
        State = CharaState.Dash;
        AnimationSprite.setSpeed(2000f);

        addDashCount();
    }

    /// <summary>
    /// Speed drops by CharacterSpeed per second and never falls below it. With CharacterSpeed 10
    /// and DashPowerGround 5, the dash starts at 15 and returns to 10 after 0.5 s, when run()
    /// resumes normal running.
    /// </summary>
    void calculateDash()
    {
        _speed = Mathf.Max(_speed - StatePlayer.CharacterSpeed * Time.deltaTime, StatePlayer.CharacterSpeed);
        if (_speed <= StatePlayer.CharacterSpeed && IsGrounded)
        {
            run();
        }
    }

    /// <summary>
    /// Starts a gravity-free horizontal burst at CharacterSpeed + DashPowerAir. Clearing IsGrounded
    /// keeps the ground branch from overriding it.
    /// </summary>
    public void airDash()
    {
        _airdashtrigger = false;
        IsGrounded = false;
        SFXManager.playAirDashSFX();
        AnimationSprite.playAnimation("jump");
        AnimationSprite.setSpeed(1000f);
        _speed = StatePlayer.CharacterSpeed + DashPowerAir;
        State = CharaState.AirDash;
        rigidbody2D.gravityScale = 0f;
        
        addAirDashCount();
        addAirDashChallenge();
    }
    /// <summary>
    /// The decay rate DashPowerAir / _airdashinterval makes any bonus fade in 0.3 s; a bonus of 5
    /// drops at about 16.7 per second. Back at base speed, the runner falls with gravity restored.
    /// </summary>
    void calculateAirDash()
    {
        _speed = Mathf.Max(_speed - DashPowerAir * Time.deltaTime / _airdashinterval, StatePlayer.CharacterSpeed);
        if (_speed <= StatePlayer.CharacterSpeed)
        {
            fall();
            rigidbody2D.gravityScale = 2f;
        }
    }

    /// <summary>
    /// On the ground, this sets Run so slope movement carries EnergySpeed. In the air, it pushes
    /// forward with a force of EnergySpeed*50.
    /// </summary>
    public void boost()
    {
        if (IsGrounded)
        {
            State = CharaState.Run;
        }
        else
        {
            rigidbody2D.AddForce(new Vector2(StatePlayer.EnergySpeed * 50f, 0f));
        }
        Trail.setEnable(true);
        _speed = StatePlayer.EnergySpeed;
        AnimationSprite.setSpeed(2000f);
    }

    /// <summary>
    /// Returns speed and animation rate to normal and hides the trail, without changing State.
    /// </summary>
    public void stopBoost()
    {
        _speed = StatePlayer.CharacterSpeed;
        AnimationSprite.setSpeed(1000f);
        Trail.setEnable(false);
    }

    /// <summary>
    /// Sends the runner into warp: no gravity, colliders off, fixed rightward motion at WarpSpeed
    /// and the looping warp animation. From then on, Update's applyWMovement moves it.
    /// </summary>
    public void warpTrans()
    {
        IsGrounded = false;
        rigidbody2D.gravityScale = 0f;
        rigidbody2D.velocity = Vector2.zero;
        setCollider(false);
        _rundirection = new Vector2(1f, 0f);
        _speed = StatePlayer.WarpSpeed;
        StepParticle.particleSystem.Stop();
        Trail.setEnable(true);
        AnimationSprite.setSpeed(1000f);
        AnimationSprite.playAnimation("warp");
        AnimationSprite.IsLooping = true;
        State = CharaState.WarpOut;
    }

    public void warpIn()
    {
        State = CharaState.WarpIn;
        SFXManager.stopStepSFX();
    }

    public void warpOut()
    {
        IsGrounded = false;
        setCollider(false);
        State = CharaState.WarpOut;
        SFXManager.stopStepSFX();
    }

    /// <summary>
    /// Passing true enters the steerable warp zone with colliders back on. Passing false exits with
    /// gravity restored, a forward force of 500 and a fall, so the next landing re-enters normal
    /// running.
    /// </summary>
    public void warpMode(bool val)
    {
        IsGrounded = false;
        if (val)
        {
            State = CharaState.WarpZone;
            SFXManager.stopStepSFX();
            rigidbody2D.gravityScale = 0f;
            setCollider(true);
        }
        else
        {
            Trail.setEnable(false);
            rigidbody2D.gravityScale = 2f;
            setCollider(true);
            _speed = StatePlayer.CharacterSpeed;
            rigidbody2D.AddForce(new Vector2(500, 0f));
            fall();
        }
    }


    /// <summary>
    /// Moves the transform directly at _speed units per second instead of through the rigidbody. In
    /// WarpZone and WarpIn, the player steers vertically between the bottom of the warp camera's
    /// frame and 1.5 below its top; a touch drag moves a tenth of its pixel delta.
    /// </summary>
    void applyWMovement()
    {
        Vector3 position = transform.position;
        position.x += _speed * Time.deltaTime;

        if (State == CharaState.WarpZone || State == CharaState.WarpIn)
        {
            Rect rect = GameManager.WarpCamera.UIFrame.Rectangle;
            if (StatePlayer.HandHeld)
            {
                if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    float y = Input.GetTouch(0).deltaPosition.y / 10f;
                    position.y = Mathf.Clamp(position.y + y, rect.y, rect.y + rect.height - 1.5f);
                }
            }
            else
            {
                float y = Input.GetAxis("Vertical");
                position.y = Mathf.Clamp(position.y + y, rect.y, rect.y + rect.height - 1.5f);
            }
        }

        transform.position = position;
    }
    #endregion
    #region Roll
    /// <summary>
    /// Shrinks the collider and plays the roll animation at speed 700. The RollListener restores
    /// the standing shape when the animation ends.
    /// </summary>
    public void roll()
    {
        if (rigidbody2D.gravityScale < 2f)
        {
            rigidbody2D.gravityScale = 2f;
        }
        State = CharaState.Roll;
        SFXManager.playRollSFX();
        if (StatePlayer.IsEnergyBoosted)
        {
            _speed = StatePlayer.EnergySpeed;
        }
        else
        {
            _speed = StatePlayer.CharacterSpeed;
        }
        _body.size = _bodysizeroll;
        _body.center = _bodyposroll;
        AnimationSprite.setSpeed(700f);
        AnimationSprite.playAnimation("roll", new RollListener(this));
        
        addRollChallenge();
        addRollCount();
    }

    /// <summary>
    /// Handles the end of the roll animation. It restores the standing collider and, unless State
    /// compares below Idle or is Jetpack, returns to idle at zero speed or to running otherwise.
    /// </summary>
    class RollListener : ISCMLListener 
    {
        private RunnerController _controller;

        public RollListener(RunnerController controller)
        {
            _controller = controller;
        }

        public void onAnimationEnd(SCMLSprite animationSprite) 
        {
            _controller._body.size = _controller._bodysizeori;
            _controller._body.center = _controller._bodyposori;
            if (_controller.State >= CharaState.Idle && _controller.State != CharaState.Jetpack)
            {
                if (_controller._speed <= 0f)//zero
                {
                    _controller.idle();
                }
                else
                {
                    _controller.run();
                }
            }
        }
    }

    #endregion

    #region Jetpack
    /// <summary>
    /// Polls each frame until the spawned sprite exists and reports ready, then takes its
    /// JetpackManager.
    /// </summary>
    private IEnumerator initjetpack()
    {
        while(AnimationSprite == null || !AnimationSprite.IsReady)
        {
            yield return new WaitForEndOfFrame();
        }
        JetManager = AnimationSprite.GetComponent<JetpackManager>();
    }

    /// <summary>
    /// Holds horizontal speed at CharacterSpeed, thrusts upward only below _jetpacklimit and clamps
    /// climb speed to JetpackMaxSpeed.
    /// </summary>
    void jetpackMovement()
    {
        
        rigidbody2D.velocity = new Vector2(StatePlayer.CharacterSpeed, rigidbody2D.velocity.y);
        if (transform.position.y < _jetpacklimit)
        {
            rigidbody2D.AddForce(new Vector2(0f, JetPackPower));
        }
        if (rigidbody2D.velocity.y > JetpackMaxSpeed)
        {
            rigidbody2D.velocity = new Vector2(StatePlayer.CharacterSpeed, JetpackMaxSpeed);
        }
        if (AnimationSprite.AnimName != "warp")
        {
            AnimationSprite.playAnimation("warp");
        }
    }

    private float _jetpacklimit;
    private float _jetpackraylength = 8f;
    /// <summary>
    /// Sets the ceiling to JetpackLimit above the first platform found below within
    /// _jetpackraylength; with no platform in range, the previous ceiling stays. Above the ceiling,
    /// the body is eased toward it with a Lerp factor of deltaTime*2 each step.
    /// </summary>
    void checkJetpackLimit()
    {
        RaycastHit2D jetmax = Physics2D.Raycast(transform.position, new Vector2(0f, -1f), _jetpackraylength, 1 << _platformid);
        if (jetmax.transform != null)
        {
            _jetpacklimit = jetmax.point.y + JetpackLimit;
        }
        if (transform.position.y >= _jetpacklimit)
        {
            Vector3 position = rigidbody2D.position;
            position.y = _jetpacklimit;
            rigidbody2D.position = Vector3.Lerp(rigidbody2D.position, position, Time.deltaTime * 2f);
        }
    }

    #endregion
    #region Achievements

    /// <summary>
    /// Chooses the first tier, checked in this order, whose required amount exceeds the saved
    /// count, or -1 when the count meets all five. The other init methods follow the same pattern
    /// with their own indices.
    /// </summary>
    void initAirDashAchievement()
    {
        if (PlayerData.AirdashCount < PlayerData.Achievements[15].Requirement.Amount)
        {
            _achairdashid = 15;
        }
        else if (PlayerData.AirdashCount < PlayerData.Achievements[16].Requirement.Amount)
        {
            _achairdashid = 16;
        }
        else if (PlayerData.AirdashCount < PlayerData.Achievements[47].Requirement.Amount)
        {
            _achairdashid = 47;
        }
        else if (PlayerData.AirdashCount < PlayerData.Achievements[58].Requirement.Amount)
        {
            _achairdashid = 58;
        }
        else if (PlayerData.AirdashCount < PlayerData.Achievements[59].Requirement.Amount)
        {
            _achairdashid = 59;
        }
        else
        {
            _achairdashid = -1;
        }
    }

    void initJumpAchievement()
    {
        if (PlayerData.JumpCount < PlayerData.Achievements[11].Requirement.Amount)
        {
            _achjumpid = 11;
        }
        else if (PlayerData.JumpCount < PlayerData.Achievements[12].Requirement.Amount)
        {
            _achjumpid = 12;
        }
        else if (PlayerData.JumpCount < PlayerData.Achievements[45].Requirement.Amount)
        {
            _achjumpid = 45;
        }
        else if (PlayerData.JumpCount < PlayerData.Achievements[54].Requirement.Amount)
        {
            _achjumpid = 54;
        }
        else if (PlayerData.JumpCount < PlayerData.Achievements[55].Requirement.Amount)
        {
            _achjumpid = 55;
        }
        else
        {
            _achjumpid = -1;
        }
    }

    void initDashAchievement()
    {
        if (PlayerData.DashCount < PlayerData.Achievements[13].Requirement.Amount)
        {
            _achdashid = 13;
        }
        else if (PlayerData.DashCount < PlayerData.Achievements[14].Requirement.Amount)
        {
            _achdashid = 14;
        }
        else if (PlayerData.DashCount < PlayerData.Achievements[46].Requirement.Amount)
        {
            _achdashid = 46;
        }
        else if (PlayerData.DashCount < PlayerData.Achievements[56].Requirement.Amount)
        {
            _achdashid = 56;
        }
        else if (PlayerData.DashCount < PlayerData.Achievements[57].Requirement.Amount)
        {
            _achdashid = 57;
        }
        else
        {
            _achdashid = -1;
        }
    }

    void initRollAchievement()
    {
        if (PlayerData.RollCount < PlayerData.Achievements[60].Requirement.Amount)
        {
            _achrollid = 60;
        }
        else if (PlayerData.RollCount < PlayerData.Achievements[61].Requirement.Amount)
        {
            _achrollid = 61;
        }
        else if (PlayerData.RollCount < PlayerData.Achievements[62].Requirement.Amount)
        {
            _achrollid = 62;
        }
        else if (PlayerData.RollCount < PlayerData.Achievements[63].Requirement.Amount)
        {
            _achrollid = 63;
        }
        else if (PlayerData.RollCount < PlayerData.Achievements[64].Requirement.Amount)
        {
            _achrollid = 64;
        }
        else
        {
            _achrollid = -1;
        }
    }
    

    /// <summary>
    /// Counts only while a tier is pending (index above 0), so once every tier is done the counter
    /// stops growing. When the requirement is met, it updates the status, notifies if the status is
    /// New and not yet shown, then moves on to the next tier.
    /// </summary>
    void addAirDashCount()
    {
        if (_achairdashid > 0)
        {
            PlayerData.AirdashCount++;
            if (PlayerData.Achievements[_achairdashid].Requirement.check())
            {
                PlayerData.Achievements[_achairdashid].updateStatus();
                if (PlayerData.Achievements[_achairdashid].Status == AchievementStatus.New)
                {
                    if (!PlayerData.Achievements[_achairdashid].ShowFlag)
                    {
                        GameManager.UICamera.UIFrame.Notification.showNotification(_achairdashid);
                    }
                }
                initAirDashAchievement();
            }
        }
    }

    /// <summary>
    /// Same flow as addAirDashCount, applied to jumps.
    /// </summary>
    void addJumpCount()
    {
        if (_achjumpid > 0)
        {
            PlayerData.JumpCount++;
            if (PlayerData.Achievements[_achjumpid].Requirement.check())
            {
                PlayerData.Achievements[_achjumpid].updateStatus();
                if (PlayerData.Achievements[_achjumpid].Status == AchievementStatus.New)
                {
                    if (!PlayerData.Achievements[_achjumpid].ShowFlag)
                    {
                        GameManager.UICamera.UIFrame.Notification.showNotification(_achjumpid);
                    }
                }
                initJumpAchievement();
            }
        }
    }

    /// <summary>
    /// Same flow as addAirDashCount, applied to ground dashes.
    /// </summary>
    void addDashCount()
    {
        if (_achdashid > 0)
        {
            PlayerData.DashCount++;
            if (PlayerData.Achievements[_achdashid].Requirement.check())
            {
                PlayerData.Achievements[_achdashid].updateStatus();
                if (PlayerData.Achievements[_achdashid].Status == AchievementStatus.New)
                {
                    if (!PlayerData.Achievements[_achdashid].ShowFlag)
                    {
                        GameManager.UICamera.UIFrame.Notification.showNotification(_achdashid);
                    }
                }
                initDashAchievement();
            }
        }
    }

    /// <summary>
    /// Same flow as addAirDashCount, applied to rolls.
    /// </summary>
    void addRollCount()
    {
        if (_achrollid > 0)
        {
            PlayerData.RollCount++;
            if (PlayerData.Achievements[_achrollid].Requirement.check())
            {
                PlayerData.Achievements[_achrollid].updateStatus();
                if (PlayerData.Achievements[_achrollid].Status == AchievementStatus.New)
                {
                    if (!PlayerData.Achievements[_achrollid].ShowFlag)
                    {
                        GameManager.UICamera.UIFrame.Notification.showNotification(_achrollid);
                    }
                }
                initRollAchievement();
            }
        }   
    }


    void addJumpChallenge()
    {
        // Counts only while today's challenge is Uncompleted and of the matching type.
        if (PlayerData.DailyChallenge.Status == DailyChallengeStatus.Uncompleted && 
              PlayerData.DailyChallenge.ChallengeType == DailyChallengeType.Jump)
        {
            PlayerData.DailyChallenge.addValue(1);
        }
    }

    /// <summary>
    /// Same gate as addJumpChallenge, applied to air dashes.
    /// </summary>
    void addAirDashChallenge()
    {
        if (PlayerData.DailyChallenge.Status == DailyChallengeStatus.Uncompleted && 
              PlayerData.DailyChallenge.ChallengeType == DailyChallengeType.Airdash)
        {
            PlayerData.DailyChallenge.addValue(1);
        }
    }

    /// <summary>
    /// Same gate as addJumpChallenge, applied to rolls.
    /// </summary>
    void addRollChallenge()
    {
        if (PlayerData.DailyChallenge.Status == DailyChallengeStatus.Uncompleted && 
              PlayerData.DailyChallenge.ChallengeType == DailyChallengeType.Roll)
        {
            PlayerData.DailyChallenge.addValue(1);
        }
    }
    #endregion


    /// <summary>
    /// Toggles every Collider2D on this object, so warp flight passes through platforms until the
    /// colliders are enabled again.
    /// </summary>
    public void setCollider(bool value)
    {
        foreach (Collider2D col in GetComponents<Collider2D>())
        {
            col.enabled = value;
        }
    }

    #region Swipe
    /// <summary>
    /// Maximum movement time for a swipe; slower drags trigger nothing.
    /// </summary>
    private float _swipe_time_thres = 0.25f;
    /// <summary>
    /// Replaced in Awake by 427 divided by the sensitivity.
    /// </summary>
    private float _swipe_pos_thres = Screen.height / PlayerData.SwipeSensitivity;
    private Vector2 _touchpos = Vector2.zero;
    /// <summary>
    /// Sums frame time only during Moved phases since the touch began.
    /// </summary>
    private float _touchtime = 0f;
    /// <summary>
    /// Latches after a swipe action so one touch produces one action; cleared when the touch ends.
    /// </summary>
    private bool _touchflag = false;
    private bool _tapflag = false;
    
    #endregion
}
