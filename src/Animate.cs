/*
 * Drives the hero's sprite animation from the integer mode on the Move component: each frame it
 * picks an Animator controller and playback speed for that mode. It moves through multi-step
 * sequences by watching which sprite frame is showing. Reaching a named frame is the usual cue to
 * change player.mode, move the player, send "ON" to player.targetObject or play a sound, so this
 * script and Move share state through Move's public fields. Counters such as leapState,
 * climbState, zipState, deathState and loseState hold progress inside a mode, and each is set back
 * to 0 when its sequence ends. Trail marks scene objects as trail starts while the hero travels,
 * and FinalStage runs the ending once when the mode becomes -100.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Animate : MonoBehaviour
{
	/// <summary>
	/// Move component of the object named "Player", found in Start; its mode field selects which
	/// branches of Update run.
	/// </summary>
	private Move player;

	private SpriteRenderer rend;

	/// <summary>
	/// Animations are chosen only by swapping this Animator's runtimeAnimatorController and setting
	/// its speed.
	/// </summary>
	private Animator control;

	public Follow cam;

	/// <summary>
	/// Shifted to 47 up and 9.5 toward the facing side while a climb starts, and reset to zero when
	/// the climb ends.
	/// </summary>
	public Transform focus;

	/// <summary>
	/// Position where a trail object was last marked; Trail measures distance from it.
	/// </summary>
	public Vector2 recordPos;

	public RuntimeAnimatorController umbrellaUp;

	public RuntimeAnimatorController umbrellaDown;

	public RuntimeAnimatorController idle;

	public RuntimeAnimatorController idleUmbrella;

	public RuntimeAnimatorController walk;

	public RuntimeAnimatorController walkUmbrella;

	public RuntimeAnimatorController run;

	public RuntimeAnimatorController runUmbrella;

	public RuntimeAnimatorController fireDown;

	public RuntimeAnimatorController fireDownUmbrella;

	public RuntimeAnimatorController takeOff;

	public RuntimeAnimatorController leapIdle;

	public RuntimeAnimatorController leapLand;

	/// <summary>
	/// 0 is take-off, 1 is in the air and 2 is landing; it returns to 0 after the landing frame.
	/// </summary>
	public int leapState;

	public RuntimeAnimatorController jumpUp;

	public RuntimeAnimatorController jumpIdle;

	public RuntimeAnimatorController Climb;

	/// <summary>
	/// 0 is the jump up, 1 is hanging until the hero reaches the grab offset and 2 is the climb
	/// itself.
	/// </summary>
	public int climbState;

	/// <summary>
	/// Shown briefly in place of this renderer at the end of a climb; ResetImages hides it again.
	/// </summary>
	public GameObject climbOverlay;

	public RuntimeAnimatorController StandToSit;

	public RuntimeAnimatorController SitIdle;

	public RuntimeAnimatorController SitToStand;

	public RuntimeAnimatorController umbrellaPull;

	/// <summary>
	/// Loop condition for TimeTrail; it is set true on every frame whose mode is not 5.
	/// </summary>
	private bool breakTrail;

	public RuntimeAnimatorController mountZip;

	public RuntimeAnimatorController rideZip;

	public RuntimeAnimatorController landZip;

	/// <summary>
	/// 0 is mounting, 1 is riding toward the zip target and 2 is landing.
	/// </summary>
	public int zipState;

	public float zipSpeed;

	public RuntimeAnimatorController pickup;

	public RuntimeAnimatorController pickupUmbrella;

	public RuntimeAnimatorController die;

	public RuntimeAnimatorController respawn;

	public RuntimeAnimatorController deathTransport;

	/// <summary>
	/// 0 is the death animation, 1 is travel to the respawn point and 2 is the respawn animation.
	/// </summary>
	public int deathState;

	public RuntimeAnimatorController notePickupUmbrella;

	public RuntimeAnimatorController notePickupNoBrella;

	public AudioClip pickupNoteSound;

	public RuntimeAnimatorController umbrellaPickup;

	public RuntimeAnimatorController loseUmbrella;

	/// <summary>
	/// 0 walks the hero to umbrellaPos; 1 plays the umbrella-loss animation.
	/// </summary>
	public int loseState;

	public GameObject flyingUmbrella;

	/// <summary>
	/// Guard so the flying umbrella is created only once; only Start sets it back to true.
	/// </summary>
	public bool allowUmbrellaSpawn;

	public RuntimeAnimatorController slowWalk1;

	public RuntimeAnimatorController slowWalk2;

	public RuntimeAnimatorController slowWalkTrans;

	public RuntimeAnimatorController idle2;

	public RuntimeAnimatorController idle3;

	/// <summary>
	/// Animator speed for walking in mode 1: 0.8 from Start and 0.7 after the umbrella is lost.
	/// </summary>
	public float walkSpeed;

	/// <summary>
	/// World x the hero walks to in mode -20 before losing the umbrella.
	/// </summary>
	public float umbrellaPos;

	public RuntimeAnimatorController kneeDrop;

	public RuntimeAnimatorController kneeIdle;

	public RuntimeAnimatorController faceFall;

	public RuntimeAnimatorController faceIdle;

	public int finalState;

	/// <summary>
	/// Guard so FinalStage is started only once per run.
	/// </summary>
	public bool allowFinal;

	public LightningStrike ending;

	/// <summary>
	/// Stays false on the first frame of mode 7, so the pickup animation starts one frame later.
	/// That first frame first gives mode 7 the chance to hand off to the note, umbrella or log
	/// modes.
	/// </summary>
	public bool allowPickup;

	public RuntimeAnimatorController logPickup;

	/// <summary>
	/// Guards the open and close umbrella sounds; it is rearmed on every frame whose mode is none
	/// of -1, -2 and 20.
	/// </summary>
	public bool allowBrella;

	public AudioClip closeBrellaSound;

	public AudioClip openBrellaSound;

	/// <summary>
	/// Rearmed on every frame whose mode is not -10, so the death sound plays once per death.
	/// </summary>
	public bool allowDieSound;

	public AudioClip deathSound;

	public bool allowSpawnSound;

	public AudioClip spawnSound;

	public bool allowChainSound;

	public AudioClip chainSound;

	public bool allowFireSound;

	public AudioClip fireSound;

	public AudioClip zipSound;

	/// <summary>
	/// Unity runs Start before the first Update, and Update needs player, rend and control from
	/// here. walk and idle are not restored here after an umbrella loss.
	/// </summary>
	public virtual void Start()
	{
		allowFinal = true;
		finalState = 0;
		allowUmbrellaSpawn = true;
		loseState = 0;
		walkSpeed = 0.8f;
		recordPos = transform.position;
		climbOverlay.active = false;
		player = (Move)GameObject.Find("Player").GetComponent("Move");
		rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		control = (Animator)GetComponent(typeof(Animator));
	}

	/// <summary>
	/// Branches are tested in a fixed order within one frame, mostly by rising mode. A mode change
	/// to a value tested later is handled in the same frame; for example, -30 changes to 1, 7
	/// changes to 10, and 4 changes to 0 and plays idle at once. A change to a value tested
	/// earlier, such as -3 to -4 or 30 to -2, waits for the next frame.
	/// </summary>
	public virtual void Update()
	{
		if (player.mode == -100 && allowFinal)
		{
			allowFinal = false;
			StartCoroutine(FinalStage());
		}
		// Plays the slow walk transition; the switch to mode 1 is then animated later in this same
		// frame.
		if (player.mode == -30)
		{
			control.speed = 0.6f;
			control.runtimeAnimatorController = slowWalkTrans;
			// Leaving the slow transition depends on this exact sprite name; renaming the frame
			// leaves the hero stuck in mode -30.
			if (rend.sprite.name == "spr_walktransition_strip13_12")
			{
				player.mode = 1;
			}
		}
		if (player.mode == -20)
		{
			// Walks x toward umbrellaPos at player.speed units per second. Mathf.MoveTowards lands
			// exactly on its target, so the equality test below does succeed.
			if (loseState == 0)
			{
				control.speed = 0.8f;
				control.runtimeAnimatorController = walkUmbrella;
				Vector3 walkPosition = player.gameObject.transform.position;
				walkPosition.x = Mathf.MoveTowards(player.gameObject.transform.position.x, umbrellaPos, Time.deltaTime * player.speed);
				player.gameObject.transform.position = walkPosition;
				if (player.gameObject.transform.position.x == umbrellaPos)
				{
					loseState = 1;
				}
			}
			if (loseState == 1)
			{
				control.speed = 0.75f;
				control.runtimeAnimatorController = loseUmbrella;
				rend.sortingOrder = 1000;
				// The flying umbrella is placed 38 units left of and 18 units above the hero, at
				// most once per run.
				if (rend.sprite.name == "spr_lose_umbrella_1_strip24_11" && allowUmbrellaSpawn)
				{
					allowUmbrellaSpawn = false;
					GameObject spawnedUmbrella = (GameObject)UnityEngine.Object.Instantiate(flyingUmbrella, transform.position, transform.rotation);
					spawnedUmbrella.transform.position = new Vector2(transform.position.x - 38f, transform.position.y + 18f);
				}
				// On the last loss frame the hero loses the umbrella ability and switches to the
				// slow walk and second idle controllers. Nothing in this file restores those
				// controllers.
				if (rend.sprite.name == "spr_lose_umbrella_2_strip7_6")
				{
					player.cards.ability = 0;
					player.targetSpeed = 100f;
					player.hasUmbrella = false;
					player.umbrella = false;
					player.run = false;
					walk = slowWalk1;
					walkSpeed = 0.7f;
					idle = idle2;
					// The sorting order was raised to 1000 during the loss animation and drops
					// back to 1 here.
					rend.sortingOrder = 1;
					// Sets the stored x target to where the hero now stands.
					player.targetPos.x = player.gameObject.transform.position.x;
					player.mode = 0;
				}
			}
		}
		if (player.mode != -10)
		{
			allowDieSound = true;
			allowSpawnSound = true;
		}
		if (player.mode == -10)
		{
			if (deathState == 0)
			{
				// While player.fall is set, the hero drops 250 units per second until the last die
				// frame clears the flag.
				if (player.fall)
				{
					Vector3 fallPosition = player.gameObject.transform.position;
					fallPosition.y = player.gameObject.transform.position.y - Time.deltaTime * 250f;
					player.gameObject.transform.position = fallPosition;
				}
				control.speed = 2f;
				control.runtimeAnimatorController = die;
				if (allowDieSound)
				{
					allowDieSound = false;
					audio.volume = 0.25f;
					audio.PlayOneShot(deathSound);
				}
				if (rend.sprite.name == "spr_dead_die_strip8_7")
				{
					player.fall = false;
					deathState = 1;
				}
			}
			if (deathState == 1)
			{
				// Marks a trail start each time the hero has moved more than 20 units during the
				// transport.
				Trail(20f);
				control.speed = 1f;
				control.runtimeAnimatorController = deathTransport;
				// Moves at 800 units per second to a point 48 above the respawn point. Assigning
				// the Vector2 result sets z to 0, so the Vector3 comparison below can match once
				// MoveTowards arrives.
				player.gameObject.transform.position = Vector2.MoveTowards(player.gameObject.transform.position, new Vector2(player.respawnPoint.x, player.respawnPoint.y + 48f), Time.deltaTime * 800f);
				if (player.gameObject.transform.position == (Vector3)new Vector2(player.respawnPoint.x, player.respawnPoint.y + 48f))
				{
					deathState = 2;
				}
			}
			if (deathState == 2)
			{
				control.speed = 1f;
				control.runtimeAnimatorController = respawn;
				if (allowSpawnSound)
				{
					allowSpawnSound = false;
					audio.volume = 0.25f;
					audio.PlayOneShot(spawnSound);
				}
				if (rend.sprite.name == "spr_dead_respawn_strip12_11")
				{
					// The hero stands at the respawn point with matching targetPos before mode 0
					// resumes, and deathState is cleared for the next death.
					player.targetPos = player.respawnPoint;
					player.mode = 0;
					deathState = 0;
				}
			}
		}
		// The sitting cycle runs -3 (sit down), then -4 (sit idle, held until mode changes
		// elsewhere), then -5 (stand up), then 0.
		if (player.mode == -5)
		{
			control.speed = 0.65f;
			control.runtimeAnimatorController = SitToStand;
			if (rend.sprite.name == "spr_standup_strip4_3")
			{
				player.mode = 0;
			}
		}
		if (player.mode == -4)
		{
			control.speed = 0.35f;
			control.runtimeAnimatorController = SitIdle;
		}
		if (player.mode == -3)
		{
			control.speed = 0.65f;
			control.runtimeAnimatorController = StandToSit;
			if (rend.sprite.name == "spr_sit_strip5_4")
			{
				player.mode = -4;
			}
		}
		// Closes the umbrella, then returns to player.lastMode with player.umbrella cleared. Mode
		// 30 relies on this to close the umbrella before a log pickup.
		if (player.mode == -2)
		{
			if (allowBrella)
			{
				allowBrella = false;
				audio.volume = 0.3f;
				audio.PlayOneShot(closeBrellaSound);
			}
			// Moves player.right to local x 12 while the umbrella closes.
			Vector3 rightPosition = player.right.localPosition;
			rightPosition.x = 12f;
			player.right.localPosition = rightPosition;
			control.speed = 1.125f;
			control.runtimeAnimatorController = umbrellaDown;
			if (rend.sprite.name == "spr_umbrella_close_strip8_7")
			{
				player.mode = player.lastMode;
				player.umbrella = false;
			}
		}
		// Opens the umbrella, then returns to player.lastMode with player.umbrella set.
		if (player.mode == -1)
		{
			if (allowBrella)
			{
				allowBrella = false;
				audio.volume = 0.25f;
				audio.PlayOneShot(openBrellaSound);
			}
			control.speed = 1.125f;
			control.runtimeAnimatorController = umbrellaUp;
			if (rend.sprite.name == "spr_umbrella_open_strip8_7")
			{
				player.mode = player.lastMode;
				player.umbrella = true;
			}
		}
		// Mode 20 is excluded so its close sound plays once during the umbrella-get animation.
		if (player.mode != -1 && player.mode != -2 && player.mode != 20)
		{
			allowBrella = true;
		}
		if (player.mode == 0)
		{
			control.speed = 0.35f;
			if (player.umbrella)
			{
				control.runtimeAnimatorController = idleUmbrella;
			}
			else
			{
				control.runtimeAnimatorController = idle;
			}
		}
		// Walking uses walkSpeed and running uses a fixed 0.9; each has an umbrella variant.
		if (player.mode == 1)
		{
			if (!player.run)
			{
				control.speed = walkSpeed;
				if (player.umbrella)
				{
					control.runtimeAnimatorController = walkUmbrella;
				}
				else
				{
					control.runtimeAnimatorController = walk;
				}
			}
			else
			{
				control.speed = 0.9f;
				if (player.umbrella)
				{
					control.runtimeAnimatorController = runUmbrella;
				}
				else
				{
					control.runtimeAnimatorController = run;
				}
			}
		}
		// Rearmed on every frame whose mode is not 2, so the fire sound plays once per fire
		// action.
		if (player.mode != 2)
		{
			allowFireSound = true;
		}
		if (player.mode == 2)
		{
			// Copies the target's x scale so the hero faces the same way as the target while
			// firing.
			Vector3 fireScale = player.gameObject.transform.localScale;
			fireScale.x = player.targetObject.transform.localScale.x;
			player.gameObject.transform.localScale = fireScale;
			control.speed = 0.9f;
			if (player.umbrella)
			{
				control.runtimeAnimatorController = fireDownUmbrella;
				if (rend.sprite.name == "spr_firedown_umbrella_strip8_7")
				{
					// "ON" goes to the target on the final fire frame, then mode 0 and a single
					// sound follow.
					player.targetObject.SendMessage("ON");
					player.mode = 0;
					if (allowFireSound)
					{
						allowFireSound = false;
						audio.volume = 0.3f;
						audio.PlayOneShot(fireSound);
					}
				}
			}
			else
			{
				control.runtimeAnimatorController = fireDown;
				if (rend.sprite.name == "spr_firedown_strip8_7")
				{
					player.targetObject.SendMessage("ON");
					player.mode = 0;
					if (allowFireSound)
					{
						allowFireSound = false;
						audio.volume = 0.3f;
						audio.PlayOneShot(fireSound);
					}
				}
			}
		}
		if (player.mode == 3)
		{
			if (leapState == 0)
			{
				control.runtimeAnimatorController = takeOff;
				control.speed = 0.8f;
				if (rend.sprite.name == "spr_takeoff_strip3_2")
				{
					leapState = 1;
				}
			}
			if (leapState == 1)
			{
				control.runtimeAnimatorController = leapIdle;
				control.speed = 0.5f;
			}
			// Landing starts when the hero's position exactly equals leapLandPoint. The null check
			// covers frames where no land point is set.
			if (player.leapLandPoint != null && player.gameObject.transform.position == player.leapLandPoint.position && leapState != 2)
			{
				leapState = 2;
			}
			if (leapState == 2)
			{
				control.runtimeAnimatorController = leapLand;
				control.speed = 0.8f;
				// The landing frame resets both this script's and Move's leap state and puts the x
				// target on the land point.
				if (rend.sprite.name == "spr_jumpland_strip5_4")
				{
					player.targetPos.x = player.leapLandPoint.position.x;
					player.mode = 0;
					player.leapState = 0;
					player.leapLandPoint = null;
					player.midLeapPoint = null;
					leapState = 0;
				}
			}
		}
		if (player.mode == 4)
		{
			if (climbState == 0)
			{
				control.runtimeAnimatorController = jumpUp;
				control.speed = 0.8f;
				if (rend.sprite.name == "spr_jump_up_strip3_2")
				{
					climbState = 1;
				}
			}
			if (climbState == 1)
			{
				control.runtimeAnimatorController = jumpIdle;
				control.speed = 0.8f;
				// With x scale 1, the hero must sit exactly 10 left of and 15 below climbGrabPos;
				// when mirrored, 10 right. Only then does the climb start, with the focus shifted
				// and cam.speed lowered to 2.5.
				if (player.gameObject.transform.localScale.x == 1f)
				{
					if (player.gameObject.transform.position.x == player.climbGrabPos.position.x - 10f && player.gameObject.transform.position.y == player.climbGrabPos.position.y - 15f)
					{
						climbState = 2;
						Vector3 focusRight = focus.localPosition;
						focusRight.y = 47f;
						focus.localPosition = focusRight;
						focusRight = focus.localPosition;
						focusRight.x = 9.5f;
						focus.localPosition = focusRight;
						cam.speed = 2.5f;
					}
				}
				else if (player.gameObject.transform.position.x == player.climbGrabPos.position.x + 10f && player.gameObject.transform.position.y == player.climbGrabPos.position.y - 15f)
				{
					climbState = 2;
					Vector3 focusLeft = focus.localPosition;
					focusLeft.y = 47f;
					focus.localPosition = focusLeft;
					focusLeft = focus.localPosition;
					focusLeft.x = -9.5f;
					focus.localPosition = focusLeft;
					cam.speed = 2.5f;
				}
			}
			if (climbState == 2)
			{
				// During the climb the hero is snapped to the grab point. The sprite child is
				// offset by (20, 15) in local space, which mirrors with the parent's x scale.
				player.gameObject.transform.position = player.climbGrabPos.position;
				control.runtimeAnimatorController = Climb;
				control.speed = 0.8f;
				Vector3 climbOffset = transform.localPosition;
				climbOffset.x = 20f;
				transform.localPosition = climbOffset;
				climbOffset = transform.localPosition;
				climbOffset.y = 15f;
				transform.localPosition = climbOffset;
				// On the last climb frame the overlay is placed at the grab point plus 47 up and
				// 10 toward the facing side, and this renderer is hidden. The hero moves to the
				// same spot, the offsets and focus reset, cam.speed returns to 5 and mode returns
				// to 0.
				if (rend.sprite.name == "spr_climb_strip8_7")
				{
					if (player.gameObject.transform.localScale.x == 1f)
					{
						Vector3 overlayRight = climbOverlay.transform.position;
						overlayRight.x = player.climbGrabPos.position.x + 10f;
						climbOverlay.transform.position = overlayRight;
						overlayRight = climbOverlay.transform.position;
						overlayRight.y = player.climbGrabPos.position.y + 47f;
						climbOverlay.transform.position = overlayRight;
					}
					else
					{
						Vector3 overlayLeft = climbOverlay.transform.position;
						overlayLeft.x = player.climbGrabPos.position.x - 10f;
						climbOverlay.transform.position = overlayLeft;
						overlayLeft = climbOverlay.transform.position;
						overlayLeft.y = player.climbGrabPos.position.y + 47f;
						climbOverlay.transform.position = overlayLeft;
					}
					Vector3 overlayScale = climbOverlay.transform.localScale;
					overlayScale.x = player.gameObject.transform.localScale.x;
					climbOverlay.transform.localScale = overlayScale;
					climbOverlay.active = true;
					rend.enabled = false;
					player.activeWall = null;
					player.wall.x = player.climbGrabPos.position.x - 500f;
					player.wall.y = player.climbGrabPos.position.y + 500f;
					if (player.gameObject.transform.localScale.x == 1f)
					{
						Vector3 spriteRight = transform.localPosition;
						spriteRight.x = 0f;
						transform.localPosition = spriteRight;
						Vector3 playerRight = player.gameObject.transform.position;
						playerRight.x = player.climbGrabPos.position.x + 10f;
						player.gameObject.transform.position = playerRight;
						player.wall.x = player.gameObject.transform.position.x;
						player.wall.y = player.gameObject.transform.position.x + 500f;
					}
					else
					{
						Vector3 spriteLeft = transform.localPosition;
						spriteLeft.x = 0f;
						transform.localPosition = spriteLeft;
						Vector3 playerLeft = player.gameObject.transform.position;
						playerLeft.x = player.climbGrabPos.position.x - 10f;
						player.gameObject.transform.position = playerLeft;
						player.wall.x = player.gameObject.transform.position.x - 500f;
						player.wall.y = player.gameObject.transform.position.x;
					}
					Vector3 spriteOffset = transform.localPosition;
					spriteOffset.y = 0f;
					transform.localPosition = spriteOffset;
					Vector3 playerTop = player.gameObject.transform.position;
					playerTop.y = player.climbGrabPos.position.y + 47f;
					player.gameObject.transform.position = playerTop;
					Vector3 focusReset = focus.localPosition;
					focusReset.y = 0f;
					focus.localPosition = focusReset;
					focusReset = focus.localPosition;
					focusReset.x = 0f;
					focus.localPosition = focusReset;
					cam.speed = 5f;
					// targetPos is set to the new ledge position so the hero holds still there
					// after the climb.
					player.targetPos = player.gameObject.transform.position;
					player.mode = 0;
					climbState = 0;
					// ResetImages swaps the renderer back in after a short wait, so the overlay
					// covers the change.
					StartCoroutine_Auto(ResetImages());
				}
			}
		}
		// Rearmed on every frame whose mode is not 5, so the chain sound plays once per pull.
		if (player.mode != 5)
		{
			allowChainSound = true;
		}
		if (player.mode == 5)
		{
			breakTrail = false;
			control.runtimeAnimatorController = umbrellaPull;
			control.speed = 1f;
			if (allowChainSound)
			{
				allowChainSound = false;
				audio.volume = 0.4f;
				audio.PlayOneShot(chainSound);
			}
			// "ON" is sent at frame 7 of the pull, and the pull ends at frame 14.
			if (rend.sprite.name == "spr_umbrella_pull_strip15_7")
			{
				player.targetObject.SendMessage("ON");
			}
			if (rend.sprite.name == "spr_umbrella_pull_strip15_14")
			{
				player.mode = 0;
			}
		}
		else
		{
			// Ends any running TimeTrail loop the next time it wakes.
			breakTrail = true;
			StopCoroutine(TimeTrail(0.5f));
		}
		if (player.mode == 6)
		{
			if (zipState == 0)
			{
				Vector3 zipScale = player.gameObject.transform.localScale;
				// The hero faces the zip point. For example, at x 100 with ZipPos.x 60 the x scale
				// becomes -1, and at x 40 it becomes 1.
				if (player.gameObject.transform.position.x > player.ZipPos.x)
				{
					zipScale.x = -1f;
				}
				else
				{
					zipScale.x = 1f;
				}
				player.gameObject.transform.localScale = zipScale;
				control.runtimeAnimatorController = mountZip;
				control.speed = 1f;
				if (rend.sprite.name == "spr_umbrella_reach_strip9_8")
				{
					zipSpeed = 0f;
					zipState = 1;
				}
			}
			if (zipState == 1)
			{
				// The controller is not yet rideZip only on the first riding frame, so the zip
				// sound starts once.
				if (control.runtimeAnimatorController != rideZip)
				{
					audio.clip = zipSound;
					audio.volume = 0.125f;
					audio.Play();
				}
				Trail(20f);
				control.runtimeAnimatorController = rideZip;
				control.speed = 0.35f;
				Vector2 zipTarget = default(Vector2);
				// The target sits 6 units behind the facing side and 43 below ZipPos. For example,
				// ZipPos (200, 300) with scale 1 gives (194, 257). The hero moves toward it at 250
				// units per second.
				zipTarget.x = player.ZipPos.x - 6f * player.gameObject.transform.localScale.x;
				zipTarget.y = player.ZipPos.y - 43f;
				player.gameObject.transform.position = Vector2.MoveTowards(player.gameObject.transform.position, zipTarget, Time.deltaTime * 250f);
				// While riding, player.wall spans 100000 units either side of the hero.
				player.wall.x = player.gameObject.transform.position.x - 100000f;
				player.wall.y = player.gameObject.transform.position.y + 100000f;
				if (player.gameObject.transform.position == (Vector3)zipTarget)
				{
					player.targetPos = player.gameObject.transform.position;
					player.wall.x = player.gameObject.transform.position.x - 100000f;
					player.wall.y = player.gameObject.transform.position.y + 100000f;
					zipState = 2;
				}
			}
			if (zipState == 2)
			{
				// The zip sound is stopped once, on the first landing frame.
				if (control.runtimeAnimatorController != landZip)
				{
					audio.Stop();
				}
				control.runtimeAnimatorController = landZip;
				control.speed = 1f;
				if (rend.sprite.name == "spr_zipline_land_strip5_4")
				{
					player.targetPos = player.gameObject.transform.position;
					zipState = 0;
					player.mode = 0;
				}
			}
		}
		if (player.mode == 7)
		{
			// A pending note, umbrella or log pickup sends mode to 10, 20 or 30 and clears its
			// flag. Those branches then run later in this same frame.
			if (player.pickupNote)
			{
				player.mode = 10;
				player.pickupNote = false;
			}
			else if (player.pickupUmbrella)
			{
				player.mode = 20;
				player.pickupUmbrella = false;
			}
			else if (player.pickupLog)
			{
				player.mode = 30;
				player.pickupLog = false;
			}
			if (allowPickup)
			{
				if (player.umbrella)
				{
					control.runtimeAnimatorController = pickupUmbrella;
					control.speed = 0.8f;
					// Frame 2 of the pickup sends "ON" to the target, and frame 5 ends the pickup.
					if (rend.sprite.name == "spr_pickup_umbrella_strip6_2")
					{
						player.targetObject.SendMessage("ON");
					}
					if (rend.sprite.name == "spr_pickup_umbrella_strip6_5")
					{
						player.mode = 0;
					}
				}
				else
				{
					control.runtimeAnimatorController = pickup;
					control.speed = 0.8f;
					if (rend.sprite.name == "spr_pickup_strip6_2" && player.targetObject != null)
					{
						player.targetObject.SendMessage("ON");
					}
					if (rend.sprite.name == "spr_pickup_strip6_5")
					{
						player.mode = 0;
					}
				}
			}
			allowPickup = true;
		}
		else
		{
			allowPickup = false;
		}
		if (player.mode == 10)
		{
			if (player.umbrella)
			{
				control.runtimeAnimatorController = notePickupUmbrella;
				control.speed = 0.6f;
				// Frame 4 of the note pickup sends "ON" and plays the note sound, and frame 14
				// returns to mode 0.
				if (rend.sprite.name == "spr_pickupNote_umbrella_strip15_4" && player.targetObject != null)
				{
					player.targetObject.SendMessage("ON");
					audio.volume = 0.3f;
					audio.PlayOneShot(pickupNoteSound);
				}
				if (rend.sprite.name == "spr_pickupNote_umbrella_strip15_14")
				{
					player.mode = 0;
				}
			}
			else
			{
				control.runtimeAnimatorController = notePickupNoBrella;
				control.speed = 0.6f;
				if (rend.sprite.name == "spr_pickup_note_strip15_4" && player.targetObject != null)
				{
					player.targetObject.SendMessage("ON");
					audio.volume = 0.3f;
					audio.PlayOneShot(pickupNoteSound);
				}
				if (rend.sprite.name == "spr_pickup_note_strip15_14")
				{
					player.mode = 0;
				}
			}
		}
		if (player.mode == 20)
		{
			// The umbrella-get animation always faces right.
			Vector3 umbrellaGetScale = player.gameObject.transform.localScale;
			umbrellaGetScale.x = 1f;
			player.gameObject.transform.localScale = umbrellaGetScale;
			control.runtimeAnimatorController = umbrellaPickup;
			control.speed = 0.8f;
			if (rend.sprite.name == "spr_umbrellaGet_strip16_3" && player.targetObject != null)
			{
				player.targetObject.SendMessage("ON");
			}
			// The close sound plays on frame 11, guarded by allowBrella, which stays off
			// throughout mode 20.
			if (rend.sprite.name == "spr_umbrellaGet_strip16_11" && allowBrella)
			{
				allowBrella = false;
				audio.volume = 0.3f;
				audio.PlayOneShot(closeBrellaSound);
			}
			if (rend.sprite.name == "spr_umbrellaGet_strip16_15")
			{
				player.mode = 0;
			}
		}
		// Every later line handles only the log pickup in mode 30.
		if (player.mode != 30)
		{
			return;
		}
		Vector3 logScale = player.gameObject.transform.localScale;
		logScale.x = 1f;
		player.gameObject.transform.localScale = logScale;
		// With the umbrella open, lastMode 30 and mode -2 make the umbrella close first. Mode 30
		// then resumes with player.umbrella false.
		if (player.umbrella)
		{
			player.lastMode = 30;
			player.mode = -2;
			return;
		}
		control.runtimeAnimatorController = logPickup;
		control.speed = 0.8f;
		// Frame 2 of the log pickup sends "ON" to the target, and frame 9 ends it.
		if (rend.sprite.name == "spr_pickup_log_strip10_2" && player.targetObject != null)
		{
			player.targetObject.SendMessage("ON");
		}
		if (rend.sprite.name == "spr_pickup_log_strip10_9")
		{
			player.mode = 0;
		}
	}

	/// <summary>
	/// Waits 0.01 seconds after the climb ends, then shows this renderer again and hides the
	/// overlay.
	/// </summary>
	public virtual IEnumerator ResetImages()
	{
		yield return new WaitForSeconds(0.01f);
		rend.enabled = true;
		climbOverlay.active = false;
	}

	/// <summary>
	/// Marks a trail start only once the hero is more than dist from recordPos. It renames the
	/// object called "TrailObjectAvailable" to "TrailObjectStart", so each mark uses up one
	/// available object. With dist 20 and recordPos (0, 0), moving to (15, 0) does nothing, while
	/// (21, 0) marks a start and moves recordPos there.
	/// </summary>
	public virtual void Trail(float dist)
	{
		if (!(Vector2.Distance(transform.position, recordPos) <= dist))
		{
			recordPos = transform.position;
			GameObject trailObject = GameObject.Find("TrailObjectAvailable");
			trailObject.transform.name = "TrailObjectStart";
		}
	}

	/// <summary>
	/// Marks a trail start every waiter seconds, whatever the distance moved, until breakTrail is
	/// true.
	/// </summary>
	public virtual IEnumerator TimeTrail(float waiter)
	{
		while (!breakTrail)
		{
			recordPos = transform.position;
			GameObject leapTrail = GameObject.Find("TrailObjectAvailable");
			leapTrail.transform.name = "TrailObjectStart";
			yield return new WaitForSeconds(waiter);
		}
	}

	/// <summary>
	/// Plays idle for 2 seconds, then kneeDrop until its last frame, then kneeIdle for 1 second,
	/// then faceFall until its last frame, then faceIdle. The frame checks poll once per frame, and
	/// setting ending.go marks the end of the sequence.
	/// </summary>
	public virtual IEnumerator FinalStage()
	{
		control.speed = 0.35f;
		control.runtimeAnimatorController = idle;
		yield return new WaitForSeconds(2f);
		while (true)
		{
			control.speed = 0.8f;
			control.runtimeAnimatorController = kneeDrop;
			if (rend.sprite.name == "spr_kneedrop_strip15_14")
			{
				break;
			}
			yield return null;
		}
		control.speed = 0.35f;
		control.runtimeAnimatorController = kneeIdle;
		yield return new WaitForSeconds(1f);
		while (true)
		{
			control.speed = 0.8f;
			control.runtimeAnimatorController = faceFall;
			if (rend.sprite.name == "spr_facefall_strip7_6")
			{
				break;
			}
			yield return null;
		}
		control.speed = 0.35f;
		control.runtimeAnimatorController = faceIdle;
		ending.go = true;
		yield return null;
	}
}
