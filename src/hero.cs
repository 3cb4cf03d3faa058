/*
 * Physics-driven player body. Each physics step, FixedUpdate probes the ground with three
 * raycasts, rotates the body while the mouse button is held, pushes it along dir_force, and
 * applies boost pads, jump pads and a righting torque. Update fades the turn sound, unlocks
 * movement on the first press, runs the timers, ends the run below gameOverY and respawns a stuck
 * body. Collision handlers knock the hero back off blocks and walls; while boosting, blocks become
 * triggers and are smashed instead. game drives this class through reset, revive and clear, and it
 * reports back through gameOver, the clear state and the time-race flag.
 */
using UnityEngine;
using Ez.Pooly;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class hero : MonoBehaviour
{
	public static hero instance;

	public Transform box_skin;
	GameObject ef_tail;
	public GameObject ef_boost;
	public Transform ef_boost_aura;
	public GameObject ef_clear;
	public ParticleSystem ef_boostTail;
	public Transform ef_hitBottom;

	private Rigidbody rigid;
	private bool bl_turning = false;
	private bool bl_grounded = false;
	private bool bl_boost = false;
	private Vector3 dir_force;
	private float turnSpeed;
	private float maxSpeed = 8f;
	private float accelSpeed = 20f;	
	private float turnAccelRatio = 0.4f;
	private float maxTurnSpeed = 8f;
	private float minTurnSpeed = 8f;
	private float stability = 0.2f;
	private float stableSpeed = 0.5f;

	[SerializeField] private LayerMask m_WhatIsGround;
	[SerializeField] private Transform[] ar_groundCheck;

	bool bl_moveLock = true;

	Vector3 spos;
	Vector3 sang;
	float gameOverY = -7f;

	float stompTimer = 0f;
	float jumpTimer = 0f;
	float hitTimer = 0f;

	skin currentSkin;

	float _boostTimer = 0f;
	public float boostTime;
	/// <summary>
	/// The setter caps the timer at boostTime. With boostTime 2 and 1.5 left, adding 0.6 gives 2,
	/// not 2.1.
	/// </summary>
	public float boostTimer
	{
		get
		{
			return _boostTimer;
		}
		set
		{
			if(value > boostTime)
			{
				_boostTimer = boostTime;
			}
			else
			{
				_boostTimer = value;
			}
		}
	}

	/// <summary>
	/// While boosting, every block collider is a trigger, so blocks arrive here instead of
	/// OnCollisionEnter; each one destroyed adds 30% of boostTime. Touching the clear zone hands
	/// over to game's clear transition.
	/// </summary>
	void OnTriggerEnter(Collider coll)
	{
		switch(coll.gameObject.tag)
		{
			case "blockRed":
				if(bl_boost == true)
				{
					sound_manager.ar_instance[0].playOneShot("destroy2");
					boostTimer += boostTime * 0.3f;
					cam.instance.shake(1);
					coll.gameObject.SendMessage("remove");
				}
                else
				{
				}
                break;

			case "block":
				if(bl_boost == true)
				{
					sound_manager.ar_instance[0].playOneShot("destroy2");
					boostTimer += boostTime * 0.3f;
					cam.instance.shake(1);
					coll.gameObject.SendMessage("remove");
				}
                else
				{
				}
				break;

			case "clearZone":
				game.instance.st_game = game.en_game.clear;
				break;
		}
	}

	void OnCollisionEnter(Collision coll)
	{
		switch(coll.gameObject.tag)
		{
			case "bottom":
				// stompTimer grows only while airborne, so the landing sound and dust need more
				// than 0.3 s in the air. Resetting it stops repeats on the same landing.
				if(stompTimer > 0.3f)
				{
					sound_manager.ar_instance[0].playOneShot("hit3");
					if(coll.contacts.Length > 0)
					{
						Vector3 cp = coll.contacts[0].point;
						Pooly.Spawn(ef_hitBottom, new Vector3(cp.x, coll.transform.position.y, cp.z), ef_hitBottom.eulerAngles);
					}
					stompTimer = 0;
				}
				break;
			case "blockRed":
				if(bl_boost == false)
				{
					//hit block
					coll.gameObject.SendMessage("hit");

					// One hit in ten is a home run: a 3000 push away from the block plus 1000 up,
					// a random spin of 5000 to 6500 on each axis, and game over 1.5 s later.
					if(Random.Range(0f, 1f) < 0.1f)
					{
						//home run
						sound_manager.ar_instance[0].playOneShot("homerun");
						cam.instance.shake(2);

						rigid.AddForce(new Vector3(transform.position.x - coll.transform.position.x, 0, transform.position.z - coll.transform.position.z).normalized * 3000f + new Vector3(0, 1000, 0));
						rigid.AddTorque((Random.Range(0, 2)==0?1:-1f) * Random.Range(5000f, 6500f), (Random.Range(0, 2)==0?1:-1f) * Random.Range(5000f, 6500f), (Random.Range(0, 2)==0?1:-1f) * Random.Range(5000f, 6500f));
						StartCoroutine(homeRunGameOver());
					}
					else
					{						
						sound_manager.ar_instance[0].playOneShot("hit2");
						cam.instance.shake(1.5f);
						rigid.AddForce(new Vector3(transform.position.x - coll.transform.position.x, 0, transform.position.z - coll.transform.position.z).normalized * 450f + new Vector3(0, 150, 0));
						rigid.AddTorque(0, (Random.Range(0, 2)==0?1:-1f) * Random.Range(5000f, 6500f), 0);
					}
					dir_force = transform.forward;
				}
                break;

			case "block":
				if(bl_boost == false)
				{
					//hit block
					sound_manager.ar_instance[0].playOneShot("hit1");
					coll.gameObject.SendMessage("hit");
					// The offset isn't normalized, so the push grows with the distance between the
					// two centres.
					rigid.AddForce(new Vector3(transform.position.x - coll.transform.position.x, 0.1f, transform.position.z - coll.transform.position.z)*250);
				}
                break;
			case "wall":
				// hitTimer gives a 0.2 s cooldown, so one wall contact doesn't repeat the sound
				// and push.
				if(hitTimer > 0)
				{
					return;
				}
				//hit wall
				sound_manager.ar_instance[0].playOneShot("hit1");
				if(coll.contacts.Length > 0)
				{
					coll.gameObject.SendMessage("hitPos", coll.contacts[0].point);
					rigid.AddForce(new Vector3(transform.position.x - coll.contacts[0].point.x, 0.1f, transform.position.z - coll.contacts[0].point.z)*250);
				}
				hitTimer = 0.2f;
                break;
		}
	}

	void Awake()
	{
		instance = GetComponent<hero>();
	}

	void Start()
	{
        rigid = GetComponent<Rigidbody>();
        rigid.maxAngularVelocity = 15f;
		// spos and sang hold the spawn pose that reset() returns to; the boostOff call below makes
		// every block solid at start.
		spos = transform.position;
		sang = transform.eulerAngles;
		boostOff();
		ef_clear.SetActive(false);
		setSkin(game.instance.currentSkin);
		
	}

	bool bl_clear = false;
	float clear_tx = 0;
	float clear_tx_timer = 0;

	void FixedUpdate()
	{
		if(bl_clear == true)
		{
			// Clear mode: with gravity off, the hero is pushed forward and its speed is capped at
			// maxSpeed*60 = 480 along z. The cap also zeroes x and y velocity.
			rigid.AddForce(transform.forward*400);
			if(rigid.velocity.z > maxSpeed * 60)
			{
				rigid.velocity = new Vector3(0, 0, maxSpeed * 60);
			}

			clear_tx_timer -= Time.fixedDeltaTime;
			if(clear_tx_timer < 0)
			{
				// Every 1 to 7 seconds a new sideways target in [-2, 2] is picked. Each step, x
				// closes fixedDeltaTime of the gap to it, and y stays pinned to map.instance.ty.
				clear_tx_timer = Random.Range(1f, 7f);
				clear_tx = Random.Range(-2f, 2f);
			}

			float tx = transform.position.x + (clear_tx - transform.position.x) * 1 * Time.fixedDeltaTime;
			transform.position = new Vector3(tx, map.instance.ty, transform.position.z);
			return;
		}

		bl_grounded = false;
		// Two probes cast 0.15 along the body's down axis and the third casts 0.5 straight down.
		// Grounded needs the third probe plus at least one of the first two.
		float checkDis = 0.15f;
		RaycastHit hit0;
		RaycastHit hit1;
		RaycastHit hit2;
		bool bl_hit0 = false;
		bool bl_hit1 = false;
		bool bl_hit2 = false;

		if(Physics.Raycast(ar_groundCheck[0].position, -transform.up, out hit0, checkDis, m_WhatIsGround))
		{
			bl_hit0 = true;
		}
		if(Physics.Raycast(ar_groundCheck[1].position, -transform.up, out hit1, checkDis, m_WhatIsGround))
		{
			bl_hit1 = true;
		}
		if(Physics.Raycast(ar_groundCheck[2].position, new Vector3(0, -1, 0), out hit2, 0.5f, m_WhatIsGround))
		{
			bl_hit2 = true;

			// Only a ground piece that is its parent's first child counts. It moves the fall limit
			// to 10 below the hero, and becomes the checkpoint if it lies further along z, unless
			// its parent is a start or goal piece.
			if(hit2.transform.tag == "bottom" && hit2.transform.GetSiblingIndex() == 0)
			{
				updateGameOverY();

				if(saveTrans == null)
				{
					if(!hit2.transform.parent.name.Contains("goal") && !hit2.transform.parent.name.Contains("start"))
					{
						saveTrans = hit2.transform;
					}
				}
				else
				{
					if(hit2.transform.position.z > saveTrans.position.z && !hit2.transform.parent.name.Contains("goal") && !hit2.transform.parent.name.Contains("start"))
					{
						saveTrans = hit2.transform;
					}
				}
			}
		}
		if(bl_hit0 == true || bl_hit1 == true)
		{
			if(bl_hit2 == true)
			{
				bl_grounded = true;
			}
		}

		// check turning ==========================================================================
		if(Input.GetMouseButton(0) && !ui_pointerState.isPointerOnUI)
		{
			// Pressing starts a turn at maxTurnSpeed. Releasing locks the drive direction to the
			// current facing, starts the time-race clock and, on the ground, stops spin.
			if(bl_turning == false)
			{
				bl_turning = true;
				turnSpeed = maxTurnSpeed;
			}
		}
		else
		{
			if(bl_turning == true)
			{
				bl_turning = false;
				dir_force = transform.forward;
				if(game.instance.bl_timeRaceCheck == false)
				{
					game.instance.bl_timeRaceCheck = true;
				}

				if(bl_grounded == true)
				{
					rigid.angularVelocity = Vector3.zero;
				}
			}
		}
		// The input check above runs even while locked, so dir_force stays current. Everything
		// below waits until Update clears bl_moveLock.
		if(bl_moveLock == true)
		{
			return;
		}
		// execute turning -
		if(bl_turning == true)
		{
			// turnSpeed decays by 300 per second down to minTurnSpeed. With both limits at 8, the
			// hero turns a steady 8 degrees per physics step.
			turnSpeed -= 300 * Time.fixedDeltaTime;
			if(turnSpeed < minTurnSpeed)
			{
				turnSpeed = minTurnSpeed;
			}
			transform.Rotate(0, turnSpeed, 0);
		}

		// accel state =============================================================================
		if(bl_grounded == true && bl_moveLock == false)
		{
			// Thrust is scaled by 0.4 while turning and tripled on a boost pad. When not turning
			// and spin is below 1 rad/s, dir_force follows the facing. At fixedDeltaTime 0.02 the
			// force is 20*80*0.02 = 32 times ratio.
			float ratio = 1;
			if(bl_turning == true)
			{
				ratio *= turnAccelRatio;
			}
			else if(rigid.angularVelocity.magnitude < 1)
			{
				dir_force = transform.forward;
			}
			if(hit2.collider.tag == "boost")
			{
				ratio *= 3; 
			}
			rigid.AddForce(dir_force*accelSpeed*ratio*Time.fixedDeltaTime*80);
			// The maxSpeed cap applies only half a second after a jump, so it doesn't cut off the
			// jump impulse.
			if(rigid.velocity.magnitude > maxSpeed && jumpTimer > 0.5f)
			{
				rigid.velocity = rigid.velocity.normalized * maxSpeed;
			}
		}
		//boost check
		if(bl_hit2 == true && hit2.collider.tag == "boost")
		{
			// A boost pad starts a boost, or refills the timer if one is already running.
			if(bl_boost == false)
			{
				sound_manager.ar_instance[0].playOneShot("boost");
				boostOn();
			}
			else
			{
				boostTimer = boostTime;
			}
		}
		//jump check
		if(jumpTimer >= 1 && bl_hit2 == true && hit2.collider.tag == "jump")
		{
			// Jump pads fire at most once per second because jumpTimer is capped at 1 and reset
			// here. The impulse is 150 along the drive direction plus 600 up, with a pitch torque.
			sound_manager.ar_instance[0].playOneShot("jump");
			jumpTimer = 0;
            rigid.AddForce(new Vector3(dir_force.x, 0, dir_force.z).normalized * 150 + new Vector3(0, 600, 0));
			rigid.AddTorque(transform.right * -7f);
		}
        
        // stable roll on the air (for powerup)
        Vector3 stability_euler = Quaternion.AngleAxis(rigid.angularVelocity.sqrMagnitude * Mathf.Rad2Deg * stability / stableSpeed, rigid.angularVelocity) * transform.up;
        // stability_euler is the up axis rotated ahead by an angle that grows with the square of
        // the spin rate. Its cross with world up is the axis that tips the body back upright,
        // scaled by stableSpeed squared (0.25).
        Vector3 z = Vector3.Cross(stability_euler, Vector3.up);
        rigid.AddTorque(z * stableSpeed * stableSpeed);
	}

	public float noMoveStablePow = 1000;

	public AudioSource sound_turn;
	float t_sound_turn_volume = 0;

	void Update()
	{
		if(game.instance.st_game == game.en_game.game && bl_grounded == true && bl_turning == true)
		{
			// While turning on the ground in play, the turn sound fades in over 0.5 s; otherwise
			// it fades out ten times faster.
			t_sound_turn_volume += Time.deltaTime * 2;
			if(t_sound_turn_volume > 1)
			{
				t_sound_turn_volume = 1;
			}
		}
		else
		{
			t_sound_turn_volume -= Time.deltaTime * 10;
			if(t_sound_turn_volume < 0)
			{
				t_sound_turn_volume = 0;
			}
		}
		sound_turn.volume = t_sound_turn_volume;


		if(bl_clear == true)
		{
			return;
		}

		//unlock
		if(game.instance.st_game == game.en_game.game && Input.GetMouseButton(0) && !ui_pointerState.isPointerOnUI && bl_moveLock == true)
		{
			// The first press off the UI during play releases the lock that reset sets.
			bl_moveLock = false;
		}

		if(game.instance.st_play == game.en_play.play)
		{
			// Dropping 10 below the last qualifying ground piece ends the run. The check runs only
			// in play, so it fires once per fall.
			if(transform.position.y < gameOverY)
			{
				game.instance.gameOver();
				return;
			}
		}

		// boost state =============================================================================
		if(boostTimer > 0 && bl_grounded == true)
		{
			// Boost drains only on the ground, and the tail particles shorten with it; half the
			// time left gives a lifetime of 0.15.
			boostTimer -= Time.deltaTime;
			ef_boostTail.startLifetime = 0.3f * (boostTimer / boostTime);
		}
		else if(boostTimer <= 0 && bl_boost == true)
		{
			boostOff();
		}

		if(bl_moveLock == true)
		{
			return;
		}

		if(bl_grounded == false)
		{
			stompTimer += Time.deltaTime;
			if(stompTimer > 3)
			{
				stompTimer = 3;
			}
		}
		else
		{
			stompTimer -= Time.deltaTime;
			if(stompTimer < 0)
			{
				stompTimer = 0;
			}
		}

		if(hitTimer > -1)
		{
			hitTimer -= Time.deltaTime;
		}

		jumpTimer += Time.deltaTime;
		if(jumpTimer > 1)
		{
			jumpTimer = 1;
		}

		//noMove -> wake up
		if(bl_grounded == false)
		{
			// An airborne body slower than sqrt(deltaTime), about 0.13 at 60 fps, for 0.1 s counts
			// as stuck and is reset 2 units higher in place.
			if(rigid.velocity.sqrMagnitude < 1f * Time.deltaTime)
			{
				noMoveTimer += Time.deltaTime;

				if(noMoveTimer >= noMoveTime)
				{
					noMoveTimer = 0;
					reset(transform.position + new Vector3(0, 2, 0));
				}
			}
			else
			{
				noMoveTimer = 0;
			}
		}
		else
		{
			noMoveTimer = 0;
		}

		prevPos = transform.position;
	}

	void wakeUp()
	{
		rigid.AddForce(Random.onUnitSphere*90f + new Vector3(0, 300, 0));
		rigid.AddTorque(Random.onUnitSphere*Random.Range(100f, 250f));
	}

	float noMoveTimer = 0f;
	float noMoveTime = 0.1f;
	Vector3 prevPos;

	public GameObject icon_wakeUp;

	//boostOn
	void boostOn()
	{
		boostTimer = boostTime;
		cam.instance.shake(0.1f);
		setAllCrackCollider(false);
		if(ef_tail != null)
		{
			ef_tail.SetActive(false);
		}
		ef_boost.SetActive(true);
		bl_boost = true;
	}
	//boostOff
	void boostOff()
	{
		setAllCrackCollider(true);
		if(ef_tail != null)
		{
			ef_tail.SetActive(true);
		}
		ef_boost.SetActive(false);
		bl_boost = false;
		boostTimer = 0;
	}
	//bl_clear
	public void clear()
	{
		bl_clear = true;
		boostOff();
		ef_clear.SetActive(true);
		rigid.useGravity = false;
		rigid.velocity = new Vector3(0, 0, maxSpeed);
		rigid.angularVelocity = Vector3.zero;
		transform.eulerAngles = Vector3.zero;
	}

	[HideInInspector] public Transform saveTrans;

	/// <summary>
	/// Clearing saveTrans means a checkpoint must be touched again before revive can use it.
	/// </summary>
	public void reset()
	{
		saveTrans = null;
		reset(spos);
	}
	//reset
	public void reset(Vector3 tpos)
	{
		// Movement stays locked until the next press.
		bl_moveLock = true;
		bl_clear = false;
		rigid.useGravity = true;
		ef_clear.SetActive(false);
		boostOff();
		bl_turning = false;
		dir_force = Vector3.zero;
		transform.eulerAngles = sang;
		rigid.velocity = Vector3.zero;
		rigid.angularVelocity = Vector3.zero;
		dir_force = Vector3.zero;
		transform.position = tpos;
	}
	//setAllCrackCollider
	public void setAllCrackCollider(bool bl)
	{
		GameObject[] ar = GameObject.FindGameObjectsWithTag("block");
		foreach(GameObject _g in ar)
		{
			if(_g.GetComponent<Collider>()!=null)
			{
				_g.GetComponent<Collider>().isTrigger = !bl;
			}
		}
		GameObject[] ar2 = GameObject.FindGameObjectsWithTag("blockRed");
		foreach(GameObject _g in ar2)
		{
			if(_g.GetComponent<Collider>()!=null)
			{
				_g.GetComponent<Collider>().isTrigger = !bl;
			}
		}
	}

	void updateGameOverY()
	{
		gameOverY = transform.position.y - 10;
	}

	public void revive()
	{
		// Needs saveTrans to have been set since the last full reset; the hero respawns 2 above
		// and 2 ahead of that piece.
		reset(saveTrans.position + new Vector3(0, 2, 2));
	}

	IEnumerator homeRunGameOver()
	{
		yield return new WaitForSeconds(1.5f);
		game.instance.gameOver();
		
	}
	public void setSkin(int n)
	{
		// Old skin children are destroyed at frame end. The prefab named by the skin's code is
		// loaded from Resources/skin, its tail and aura size are copied, and the choice is saved.
		for(int i = 0; i < box_skin.childCount; i++)
		{
			Destroy(box_skin.GetChild(i).gameObject);
		}
		GameObject preSkin = Resources.Load("skin/"+skin_manager.ar_skin[n]["code"].ToString(), typeof(GameObject)) as GameObject;
		GameObject gbj_skin = Instantiate(preSkin, box_skin);
		currentSkin = gbj_skin.GetComponent<skin>();
		ef_tail = currentSkin.ef_tail;
		if(ef_tail != null)
		{
			ef_boostTail.transform.position = ef_tail.transform.position;
		}
		ef_boost_aura.localScale = Vector3.one*currentSkin.boostAuraSize;
		game.instance.currentSkin = n;
	}
}
