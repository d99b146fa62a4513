/*
 * Runs the batter's bat and batting animations. SetHandedness picks the bat for the chosen side,
 * resets the swing clips and puts the bat back in the hand through TakeBat. StartSwing blends the
 * swingDown and swingUp clips by a weight taken from the pitcher's target. Update mirrors the
 * model for left-handers. Once a running state begins, Update drops the bat after 0.1 s. After a
 * swing, Update brings back the idle loop one second into the Idle state. batRigidbody.isKinematic
 * being true means the bat is held, and batDropTimer counts down to DropBat.
 */
using UnityEngine;

public class Batter : Runner {
	[System.Serializable]
	public class BatterData {
		public Bat bat;
		public Transform batPivot;
		public GameObject root;
	}
	
	private Bat bat;

	public float fUpWeight;
	/// <summary>
	/// Seconds left before the idleBatter loop restarts after a swing; StartSwing sets 1, and the
	/// starting -1 means nothing is pending.
	/// </summary>
	private float fIdeaTime = -1f;
	
	/// <summary>
	/// Zero means no drop is pending; a positive value counts down in Update to DropBat.
	/// </summary>
	private float batDropTimer;
	
	public GameObject batModel;
	public MeshRenderer batMeshRender;
	public Rigidbody batRigidbody;
	
	public Bat[] batArry;
	
	public BatterData[] batters;
	
	private EHandedness handedness;
	
	protected override void Awake(){
		base.Awake();
	}

	public void DropBat(){
		batModel.transform.parent = null;
		batRigidbody.isKinematic = false;
	}
	
	/// <summary>
	/// Only the batter at baseIndex 0 is moved to the handed batting spot; every call also hides
	/// the hit effect when a FieldingManager exists.
	/// </summary>
	public override void InitPosition (int baseIndex) {
		base.InitPosition(baseIndex);
		if( baseIndex == 0 ) {
			if( handedness == EHandedness.Left ) {
				InitPosition(FieldingManager.BatterLeftHandedPosition);
			} else {
				InitPosition(FieldingManager.BatterRightHandedPosition);
			}
		}
		if( MonoInstance<FieldingManager>.instance != null ) {
			MonoInstance<FieldingManager>.instance.hitEffect.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Indexes batters by the enum's int value, so batters must hold an entry for each handedness.
	/// It puts both swing clips on layer 0 with zero weight so the idle loop plays alone until
	/// StartSwing raises them.
	/// </summary>
	public void SetHandedness(EHandedness hand) {
		bat = batters[(int) hand].bat;
		bat.SetHandedness(hand);
		handedness = hand;
		
		ModelInfo.Animator[AnimationName.idleBatter].wrapMode = UnityEngine.WrapMode.Loop;
		PlayAnimation(AnimationName.idleBatter);
		
		ModelInfo.Animator[AnimationName.swingDown].layer = 0;
		ModelInfo.Animator[AnimationName.swingUp].layer = 0;
		ModelInfo.Animator[AnimationName.swingDown].weight = 0f;
		ModelInfo.Animator[AnimationName.swingUp].weight = 0f;
		
		batRigidbody.isKinematic = true;
		batDropTimer = 0f;
		TakeBat();
	}
	
	public void StartBunt() {
		bat.InitPosition();
		bat.StartBunt();
		PlayAnimation(AnimationName.bunt);
	}

	/// <summary>
	/// Maps an aim point on the pitch grid to a blend weight: the angle from the point_2 ray to the
	/// aim ray, over the angle between the point_1 and point_2 rays around center. Trace for (2,2):
	/// the angle is about 40.4 over 56.6 degrees, so the weight is about 0.71. Vector2.Angle is
	/// unsigned, so a result of exactly 0 or above 1 falls back to 0.5.
	/// </summary>
	public float CalculateFUpWeight(Vector2 aimPos)
	{
		float x = 0.6f;
		float y = 1.0f;
		
		Vector2 center = new Vector2(-1 * x, 3.2f * y);
		Vector2 point_1 = new Vector2(3 * x, 3 * y);
		Vector2 point_2 = new Vector2(1 * x, 1 * y);
		
		float angleAll = Vector2.Angle(point_1 - center, point_2 - center);
		Vector2 aimTarget = aimPos - new Vector2(-1 * x, 3 * y);
		float weight = Vector2.Angle(point_2 - center, aimTarget) / angleAll;
		if(weight > 0 && weight <= 1)
			return weight;
		else
			return 0.5f;
	}
	public void StartSwing( ) {
		fIdeaTime = 1f;
		ModelInfo.Animator.Stop();
		
		ModelInfo.Animator[AnimationName.swingDown].layer = 1;
		ModelInfo.Animator[AnimationName.swingUp].layer = 1;
		
		ModelInfo.Animator[AnimationName.swingDown].enabled = true;
		ModelInfo.Animator[AnimationName.swingUp].enabled = true;
		
		// Default aim of (2,2), used when no FieldingManager exists or the pitcher's target lies
		// outside [1,3] on either axis.
		fUpWeight = CalculateFUpWeight(new Vector2(2, 2));
		
		if(MonoInstance<FieldingManager>.instance != null)
		{
			if( 
			   (MonoInstance<FieldingManager>.instance.Pitcher.fHorizontalTarget <= 3) && (MonoInstance<FieldingManager>.instance.Pitcher.fHorizontalTarget >= 1) &&
			   (MonoInstance<FieldingManager>.instance.Pitcher.fVerticalTarget <= 3) && (MonoInstance<FieldingManager>.instance.Pitcher.fVerticalTarget >= 1) )
			{
				fUpWeight = CalculateFUpWeight(new Vector2(MonoInstance<FieldingManager>.instance.Pitcher.fHorizontalTarget, MonoInstance<FieldingManager>.instance.Pitcher.fVerticalTarget));
			}
		}
		// Complementary weights: a weight of 0.71 gives swingDown 0.71 and swingUp 0.29.
		ModelInfo.Animator[AnimationName.swingDown].weight = fUpWeight;
		ModelInfo.Animator[AnimationName.swingUp].weight = 1 - fUpWeight;

		ModelInfo.Animator[AnimationName.swingDown].speed = 1.2f;
		ModelInfo.Animator[AnimationName.swingUp].speed = 1.2f;
		ModelInfo.Animator.wrapMode = UnityEngine.WrapMode.Once;
		ModelInfo.Animator.Play();
		
		bat.InitPosition();
		bat.StartSwing();
	}
	
	public void SetBat( Material mat ) {
		batMeshRender.material = mat;
	}
	
	/// <summary>
	/// Always parents to batters[0].batPivot whatever the handedness. It makes the rigidbody
	/// kinematic again, which lets Update arm the next drop.
	/// </summary>
	public void TakeBat() {
		batRigidbody.isKinematic = true;
		batModel.transform.parent = batters[0].batPivot;
		batModel.transform.localRotation = Quaternion.Euler(new Vector3(25.76f, -14.98f, -1.13f));
		batModel.transform.localPosition = new Vector3(0.029f, -1.1f, -0.98f);
		batModel.transform.localScale = Vector3.one;
		batModel.SetActiveRecursively(true);
	}
	
	public Bat Bat{
		get {
			return bat;
		}
	}
	
	public EHandedness Handedness {
		get {
			return handedness;
		}
	}
	
	public override void Update() {
		base.Update();

		// Compares the x scale first so the scales are written only when the side changes. The
		// left-hand branch flips the number objects on z, and the right-hand branch restores only
		// the model and the hat.
		if( handedness == EHandedness.Left ) {
			if( ModelInfo.gameObject.transform.localScale.x != -1f ) {
				ModelInfo.gameObject.transform.localScale = new Vector3( -1f, 1f, 1f );
				hatInstance.gameObject.transform.localScale = new Vector3(-1f, 1f, 1f);
				bigNumInstance.gameObject.transform.localScale = new Vector3( 1f, 1f, -1f );
				smallNumInstance.gameObject.transform.localScale = new Vector3( 1f, 1f, -1f );
			}
		} else if( handedness == EHandedness.Right ) {
			if( ModelInfo.gameObject.transform.localScale.x != 1f ) {
				ModelInfo.gameObject.transform.localScale = Vector3.one;
				hatInstance.gameObject.transform.localScale = Vector3.one;
			}
		}

		if( currentState != null ) {
			if( batDropTimer > 0f ) {
				batDropTimer -= Time.deltaTime;
				if( batDropTimer <= 0f ) {
					batDropTimer = 0f;
					DropBat();
				}
			}
			
			if (currentState.state == RunnerState.RunToBaseStraight
			    ||currentState.state == RunnerState.RunToBaseStraightWithSuperAcceleration
				||currentState.state == RunnerState.RunToBaseWithRounding
			    ||currentState.state == RunnerState.GoHalfwayToBase) {
				// Arms the drop only while the bat is held; after DropBat makes it non-kinematic,
				// the timer is not rearmed until TakeBat runs.
				if( batDropTimer == 0f && batRigidbody.isKinematic ) {
					batDropTimer = 0.1f;
				}
			}

			if( currentState.state == RunnerState.Idle ) {
				if( fIdeaTime > 0f ) {
					fIdeaTime -= Time.deltaTime;
					if( fIdeaTime <= 0f ) {
						fIdeaTime = 0.0f;
						ModelInfo.Animator[AnimationName.idleBatter].wrapMode = UnityEngine.WrapMode.Loop;
						PlayAnimation(AnimationName.idleBatter);
					}
				}
			} else {
				fIdeaTime = 0.0f;
			}
		}
	}
	
	public override void UpdateAccessories() {
		base.UpdateAccessories();
		
		// Both pivots point to the model's carrying point; TakeBat then reattaches the bat to it.
		batters[0].batPivot = ModelInfo.BallCarryingPoint;
		batters[1].batPivot = ModelInfo.BallCarryingPoint;
		TakeBat();
	}
}
