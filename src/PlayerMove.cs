/*
 * Runs the player as a state machine stepped each physics tick. Grounded states ease a horizontal
 * speed toward a maximum and write it straight to the rigidbody. A jump adds impulses for two
 * ticks before turning Airborne, and the airborne state steers, clamps vertical speed and watches
 * the hand checks for a wall jump. After each step the sprite is flipped by velocity sign and
 * animator parameters are set, until Die clears alive.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Jump and WallJump last one tick each, setting up forces before switching to Jumping or
/// WallJumping.
/// </summary>
public enum PlayerMoveStates {

	Idle,
	StartMoving,
	Moving,
	Jump,
	Jumping,
	Airborne,
	WallJump,
	WallJumping

}


public class PlayerMove : MonoBehaviour {

	[SerializeField] float hMinVelocity;
    [SerializeField] float hMaxVelocity;
    [SerializeField] float vMaxVelocity;
    [SerializeField] float hMaxAerialVelocity;
    
    [SerializeField] float hInterpolationValue;
    [SerializeField] float hAerialInterpolationValue;

    [SerializeField] float jumpForce;

    [SerializeField] float wallJumpHorizontalAmount;
    [SerializeField] float wallJumpVerticalAmount;

	/// <summary>
	/// Multiplies the wall-jump vertical impulse when the player was falling; for example, 10 with
	/// a factor of 1.5 gives 15.
	/// </summary>
	[SerializeField, Range(1f, 2f)] float walljumpFallingVerticalForceBoostFactor;

	[SerializeField] float walljumpCooldown = 0.5f;
	/// <summary>
	/// Length of a wall jump in physics ticks: the first tick adds no force, and each later tick
	/// below this count adds an impulse.
	/// </summary>
	[SerializeField] int wallJumpForceAddFrames = 5;

	/// <summary>
	/// Downward speed used in the air while vertical velocity lies between -0.5 and 0.5, so the
	/// player does not hang at the top of an arc.
	/// </summary>
	[SerializeField] float forceFall;

	Rigidbody2D the_rigidbody;
	Animator the_animator;

	PlayerMoveStates moveState;

	Vector2 ForceVector;
	Vector2 ForceVectorAerial;

	float forceV;
	/// <summary>
	/// Grounded horizontal speed, eased by UpdateVectorsGrounded and taken over from forceHAerial
	/// on landing.
	/// </summary>
	float forceH;
	float forceHAerial;

	bool facingRight = true;


	bool falling;

	bool walljumpAllowed = true;

	int jframes;
	int wjframes;


	[SerializeField] FootCheck foot;
	[SerializeField] HandCheck rightHand;
    [SerializeField] HandCheck rightHand2;
    [SerializeField] AudioClip HitgroundAudio;
    [SerializeField] AudioClip JumpAudio;

	float walljumpHForce;

    public bool alive = true;


	void Awake() {

		the_rigidbody = gameObject.GetComponent<Rigidbody2D> ();
		the_animator = gameObject.GetComponent<Animator> ();

	}

	void Start() {
		facingRight = true;
		alive = true;
	}

	void FixedUpdate() {

        if (alive)
        {
            switch (moveState)
            {
                //nothing is happening

                case (PlayerMoveStates.Idle):

                    // WaitForInput runs first, so CheckAirborne overrides a move or jump request
                    // when the foot check finds no ground.
                    WaitForInput();
                    CheckAirborne();

                    break;

                case (PlayerMoveStates.StartMoving):

                    StartMoving();

                    break;
                //esentailly our default
                case (PlayerMoveStates.Moving):

                    // Each check may overwrite the state set before it, so airborne beats
                    // standing, which beats jumping. Move still applies this tick's vector.
                    UpdateVectorsGrounded();
                    CheckJump();
                    CheckStanding();
                    CheckAirborne();
                    Move();

                    break;


                case (PlayerMoveStates.Jump):

                    //do upward force
                    Jump();

                    break;
                case (PlayerMoveStates.Jumping):

                    AddJumpForce();

                    UpdateVectorsGrounded();

                    Move();

                    break;

                case (PlayerMoveStates.Airborne):

                    UpdateVectorsAerial();
                    MoveAerial();
                    CheckWalljump();
                    CheckFalling();
                    CheckGrounded();



                    break;

                case (PlayerMoveStates.WallJump):

                    // The state changes inside Walljump, so this block and its cooldown coroutine
                    // run once per wall jump.
                    walljumpHForce = 0;
                    walljumpAllowed = false;
                    Walljump();


                    StartCoroutine(walljumpCooldownTimer());
                    break;

                case (PlayerMoveStates.WallJumping):

                    AddWalljumpForce();

                    break;




            }







            // Facing follows the sign of horizontal velocity; zero velocity leaves it unchanged.
            if (the_rigidbody.velocity.x < 0 && facingRight)
            {
                Flip();
            }
            else if (the_rigidbody.velocity.x > 0 && !facingRight)
            {
                Flip();

            }


           HandleAnimations();

        }

	}


    /// <summary>
    /// Animator values are set here because HandleAnimations stops once alive is false; repeat
    /// calls do nothing.
    /// </summary>
    public void Die() {

        if (alive) {

            the_animator.SetFloat("vSpeed", 0);
            the_animator.SetBool("Grounded", true);
            the_animator.SetTrigger("Die");

            alive = false;
        }
    }

	/// <summary>
	/// Movement is requested first, and a held A then replaces it with Jump.
	/// </summary>
	void WaitForInput() {
	
		if (Mathf.Abs (InputController.hAxis) > 0) {
			moveState = PlayerMoveStates.Moving;
		}

		if (InputController.xboxA) {
			moveState = PlayerMoveStates.Jump;
		
		}

	}

	/// <summary>
	/// Nothing sets the StartMoving state, so this never runs.
	/// </summary>
	void StartMoving() {

        if (InputController.hAxis > 0) {
			forceV = hMinVelocity;
		} else if (InputController.hAxis < 0) {
			forceH = -hMinVelocity;
		}
	}

    void CheckStanding() {

        // hAxis is zero inside the dead zone, so this stops the player and goes Idle only with no
        // stick input and speed under hMinVelocity.
        if (Mathf.Abs(the_rigidbody.velocity.x) < hMinVelocity && moveState != PlayerMoveStates.Idle && Mathf.Abs(InputController.hAxis) <= 0) {

            the_rigidbody.velocity = new Vector2(0, 0);
            moveState = PlayerMoveStates.Idle;

        }

    }



    /// <summary>
    /// Eases forceH by hInterpolationValue toward plus or minus hMaxVelocity, or toward zero; for
    /// example, forceH 0, max 8 and value 0.25 give 2, then 3.5.
    /// </summary>
    void UpdateVectorsGrounded() {

        if (InputController.hAxis > 0) {

            forceH = Mathf.Lerp(forceH, hMaxVelocity, hInterpolationValue);

        } else if (InputController.hAxis < 0) {

            forceH = Mathf.Lerp(forceH, -hMaxVelocity, hInterpolationValue);

        } else {

            forceH = Mathf.Lerp(forceH, 0, hInterpolationValue);

        }

        ForceVector = new Vector2(forceH, the_rigidbody.velocity.y);

    }

	void Flip() {

		transform.localScale = new Vector3 (
			transform.localScale.x * -1,
			transform.localScale.y,
			transform.localScale.z
		);

		facingRight = !facingRight;
	}

	/// <summary>
	/// Eases forceHAerial like the grounded version, then clamps vertical speed. With vMaxVelocity
	/// 10 a speed of 14 becomes 10, while 0.3 is replaced by -forceFall.
	/// </summary>
	void UpdateVectorsAerial() {


		if (InputController.hAxis > 0) {

			forceHAerial = Mathf.Lerp (forceHAerial, hMaxAerialVelocity, hAerialInterpolationValue);

		} else if (InputController.hAxis < 0) {

			forceHAerial = Mathf.Lerp (forceHAerial, -hMaxAerialVelocity, hAerialInterpolationValue);

		} else {

			forceHAerial = Mathf.Lerp (forceHAerial, 0, hAerialInterpolationValue);

		}

        

		float yForceToBeUsed = the_rigidbody.velocity.y;



        //this if statement aurtocorrects y velocity over a velocity max
        if (yForceToBeUsed > vMaxVelocity) {

            yForceToBeUsed = vMaxVelocity;

        } else if (yForceToBeUsed < -vMaxVelocity) {

            yForceToBeUsed = -vMaxVelocity;

        }

        ForceVectorAerial = new Vector2(
			forceHAerial, 
			the_rigidbody.velocity.y >= -.5 && the_rigidbody.velocity.y < .5f ? -forceFall : yForceToBeUsed
			);

    }

	void UpdateVectorsAerial(float hAmount) {

		ForceVectorAerial = new Vector2 (hAmount, the_rigidbody.velocity.y >= -.5 && the_rigidbody.velocity.y < .5f ? -forceFall : the_rigidbody.velocity.y);

	}

	/// <summary>
	/// Either hand touching a wall, plus the A tolerance window from InputController, starts a wall
	/// jump unless the cooldown is running.
	/// </summary>
	void CheckWalljump() {



		if (rightHand.hitting || rightHand2.hitting) {
			if (InputController.xboxADown && walljumpAllowed) {
				moveState = PlayerMoveStates.WallJump;
			}
		}


	}

	void CheckAirborne() {

		if(!foot.grounded) {
			moveState = PlayerMoveStates.Airborne;
		}


	}

	void CheckFalling() {

		if (the_rigidbody.velocity.y < 0) {
			falling = true;
        } else if (the_rigidbody.velocity.y >= 0) { 
            falling = false;
        }

	}


	/// <summary>
	/// Landing picks Moving or Idle from horizontal speed and plays the landing clip. It also hands
	/// the aerial horizontal speed to forceH so momentum carries over.
	/// </summary>
	void CheckGrounded(){

        if (foot.grounded) {
            if (Mathf.Abs(the_rigidbody.velocity.x) > 0)
            {

                moveState = PlayerMoveStates.Moving;
            }
            else
            {

                moveState = PlayerMoveStates.Idle;

            }

            SoundController.Instance.PlayAudioClip(HitgroundAudio);

            ForceVectorAerial = new Vector2(0, 0);

            forceH = forceHAerial;
            forceHAerial = 0;
        }

	}


	void CheckJump() {
		
		if (InputController.xboxA) {
			moveState = PlayerMoveStates.Jump;
		}

	}

	void Move() {

		//Extra rounding for Vector3 for Velocity, as rigidbody2d.velocity doesnt use vector3
        the_rigidbody.velocity = new Vector3(Global.RoundToDecimal(ForceVector.x, 3), ForceVector.y);

	}

	void MoveAerial() {
		//extra rounding to counter weird x over speed 
		if(!rightHand.hitting && !rightHand2.hitting)
			the_rigidbody.velocity = new Vector3 (Global.RoundToDecimal(ForceVectorAerial.x, 3), Global.RoundToDecimal(ForceVectorAerial.y,3));

	}

	void Jump() {
		
        SoundController.Instance.PlayAudioClip(JumpAudio);

		ForceVectorAerial = new Vector2(forceH, the_rigidbody.velocity.y);

		moveState = PlayerMoveStates.Jumping;

		


	}

    void Walljump() {

		ForceVectorAerial = new Vector2 (0, the_rigidbody.velocity.y);

		// Pushes away from the facing direction, so a player facing right is sent left.
		walljumpHForce = facingRight ? -(wallJumpHorizontalAmount) : wallJumpHorizontalAmount;

        SoundController.Instance.PlayAudioClip(JumpAudio);

		moveState = PlayerMoveStates.WallJumping;



	}

	void AddJumpForce() {

		// Impulses land on the ticks with jframes 0 and 1; the third tick in Jumping switches to
		// Airborne and resets the counter.
		if (jframes < 2) {
			the_rigidbody.AddForce (new Vector2 (0, jumpForce), ForceMode2D.Impulse);
			jframes++;
		} else {
			moveState = PlayerMoveStates.Airborne;
			jframes = 0;

		}
	}

	void AddWalljumpForce() {


		// Uses the falling flag from the last Airborne tick, boosting the lift when the player was
		// moving down.
		float verticalForceToBeAdded = falling ? wallJumpVerticalAmount * walljumpFallingVerticalForceBoostFactor : wallJumpVerticalAmount;


		// With wallJumpForceAddFrames 5 there is one tick without force and then four impulse
		// ticks. A final tick resets the counter, carries the current x velocity into forceHAerial
		// and returns to Airborne.
		if (wjframes == 0) {
			wjframes++;
		} else if (wjframes > 0 && wjframes < wallJumpForceAddFrames) {

			the_rigidbody.AddForce (new Vector2 (walljumpHForce, verticalForceToBeAdded), ForceMode2D.Impulse);
			wjframes++;


		} else {
			wjframes = 0;

			forceHAerial = the_rigidbody.velocity.x;

			moveState = PlayerMoveStates.Airborne;

		}

	}




	IEnumerator walljumpCooldownTimer() {

		yield return new WaitForSeconds (walljumpCooldown);

		walljumpAllowed = true;

	}

	void HandleAnimations() {

		if (Mathf.Abs(the_rigidbody.velocity.x) > hMinVelocity && foot.grounded) {
			the_animator.SetBool ("WalkingOnFloor", true);

		} else {
			the_animator.SetBool ("WalkingOnFloor", false);
		}
			
		if (!foot.grounded) {
			the_animator.SetBool ("Grounded", false);
		} else { 
			the_animator.SetBool ("Grounded", true);
		}

		if (moveState != PlayerMoveStates.Jump && moveState != PlayerMoveStates.Jumping) {
			
			the_animator.SetFloat("vSpeed", the_rigidbody.velocity.y);
			the_animator.SetBool ("Jump", false);
		}else if (moveState == PlayerMoveStates.Jump || moveState == PlayerMoveStates.Jumping) {

			the_animator.SetBool ("Jump", true);

		}

    }







}
