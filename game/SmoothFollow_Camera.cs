/*
 * Drives a chase camera that trails a target transform behind a car, and ties its framing and
 * screen effects to that car's CarScript, whose properties are read by name on every physics step.
 * Start caches four speed thresholds once. Each FixedUpdate then runs in order: height, position,
 * the target's sideways shift, rotation, distance, field of view, shake, airborne tracking and
 * post effects. heightActual, isAirborne and standardFov carry over between steps. The camera also
 * writes the target's local x and the static Shake.shakeInt, and toggles effect components found
 * by name on its own object.
 */
using System;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class SmoothFollow_Camera : MonoBehaviour
{
	/// <summary>
	/// Copied onto the Camera once in Start, so changing it afterwards has no effect until the next
	/// Start.
	/// </summary>
	public TransparencySortMode transparencySortMode;
	public Transform target;
	public Transform car;
	public float distance;
	/// <summary>
	/// Set once in the constructor from the default distance of 8, so the range is 4 to 12
	/// regardless of later changes to distance.
	/// </summary>
	private float minDistance;
	private float maxDistance;
	public float height;
	/// <summary>
	/// The height actually used for placement; it eases toward height or toward -3 depending on
	/// ground contact and HUD_Main.go, and persists between steps.
	/// </summary>
	private float heightActual;
	private object wantedHeight;
	private Vector3 wantedPosition;
	public float damping;
	public bool smoothRotation;
	public float rotationDamping;
	public float heightDamping;
	public float latDampTime;
	public float lateralMovement;
	private float velocity;
	/// <summary>
	/// These four hold boxed CarScript values captured once in Start, so later changes on the car
	/// are not seen here; they stay null if Start has not run.
	/// </summary>
	private object maxBoostedSpeed;
	private object mach1;
	private object baseAccel;
	private object kit1Boost;
	/// <summary>
	/// Remembers the previous step's noGround state so the landing shake fires only on the
	/// transition back to the ground.
	/// </summary>
	private bool isAirborne;
	private float minFov;
	private float maxFov;
	/// <summary>
	/// Holds its last value between steps, so it changes only when speed compares as at most or
	/// above baseAccel.
	/// </summary>
	private float standardFov;
	public SmoothFollow_Camera()
	{
		distance = 8f;
		minDistance = distance - 4f;
		maxDistance = distance + 4f;
		height = 3f;
		heightActual = height;
		damping = 5f;
		smoothRotation = true;
		rotationDamping = 10f;
		heightDamping = 2f;
		latDampTime = 0.25f;
		lateralMovement = 5f;
		minFov = 60f;
		maxFov = 120f;
	}

	/// <summary>
	/// Needs car to carry a CarScript component; the cached thresholds feed the distance, FOV and
	/// effect mappings in FixedUpdate.
	/// </summary>
	public virtual void Start()
	{
		GetComponent<Camera>().transparencySortMode = transparencySortMode;
		maxBoostedSpeed = UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "maxBoost");
		mach1 = UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "mach1Speed");
		baseAccel = UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "baseAccelerated");
		kit1Boost = UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "kit1Boost");
	}

	public virtual void FixedUpdate()
	{
		// The sideways reach runs from a quarter of lateralMovement (1.25 at the default 5) up to
		// the full 5, mapped by MathS.SuperLerp against turnSpeed between minTurnSpeed and
		// maxTurnSpeed, then scaled by the horizontal input.
		var lateralOffset = Input.GetAxis("Horizontal") * MathS.SuperLerp(lateralMovement * 0.25f, lateralMovement, RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "minTurnSpeed")), RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "maxTurnSpeed")), RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "turnSpeed")));
		// Grounded with HUD_Main.go set, or airborne without it, eases back to height; airborne
		// with HUD_Main.go set drops toward -3; grounded without it leaves heightActual unchanged.
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "noGround"), false) && HUD_Main.go)
		{
			heightActual = Mathf.Lerp(heightActual, height, Time.deltaTime * 4);
		}
		else
		{
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "noGround"), true) && !HUD_Main.go)
			{
				heightActual = Mathf.Lerp(heightActual, height, Time.deltaTime * 4);
			}
			else
			{
				if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "noGround"), true) && HUD_Main.go)
				{
					heightActual = Mathf.Lerp(heightActual, -3f, Time.deltaTime * 4);
				}
			}
		}
		// The goal point sits heightActual up and distance back in the target's local frame, so it
		// follows the target's orientation.
		wantedPosition = target.TransformPoint(0, heightActual, -(distance));
		// With damping 5 and a fixed step of 0.02 s, the camera closes 10% of the remaining gap
		// each step.
		transform.position = Vector3.Lerp(transform.position, wantedPosition, damping * Time.deltaTime);
		// While either side scrapes above 0.1, the target drifts toward only a quarter of the
		// lateral offset, which keeps the view steadier against the wall.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "scrapeRight"), 0.1f)) || RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "scrapeLeft"), 0.1f)))
		{
			var newX = Mathf.Lerp(target.localPosition.x, lateralOffset * 0.25f, latDampTime * Time.deltaTime);
			var localPos = target.localPosition;
			localPos.x = newX;
			target.localPosition = localPos;
		}
		else
		{
			// latDampTime 0.25 at 0.02 s gives a factor of 0.005 per step, so the sideways shift
			// builds up slowly.
			var newX = Mathf.Lerp(target.localPosition.x, lateralOffset, latDampTime * Time.deltaTime);
			var localPos = target.localPosition;
			localPos.x = newX;
			target.localPosition = localPos;
		}
		if (smoothRotation)
		{
			// Uses target.up as the up vector, so the camera rolls with the target rather than
			// staying level.
			Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
			transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}
		else
		{
			transform.LookAt(target, target.up);
		}
		var currentSpeed = UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "speed");
		var speedRatio = RuntimeServices.InvokeBinaryOperator("op_Division", currentSpeed, maxBoostedSpeed);
		// Distance shrinks from maxDistance at minSpeed to minDistance at mach1; the result is
		// used on the next step's placement, since position was already computed above.
		distance = MathS.SuperLerp(maxDistance, minDistance, RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "minSpeed")), RuntimeServices.UnboxSingle(mach1), RuntimeServices.UnboxSingle(currentSpeed));
		var timeIsSlowed = RuntimeServices.UnboxBoolean(UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "timeIsSlowed"));
		// FOV widens from 60 at minSpeed to 120 at baseAccel, and anything above baseAccel pins it
		// at 120.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", currentSpeed, baseAccel)))
		{
			standardFov = MathS.SuperLerp(minFov, maxFov, RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "minSpeed")), RuntimeServices.UnboxSingle(baseAccel), RuntimeServices.UnboxSingle(currentSpeed));
		}
		else
		{
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", currentSpeed, baseAccel)))
			{
				standardFov = maxFov;
			}
		}
		// Computed every step, but only applied while time is slowed; it moves the current FOV
		// about deltaTime of the way toward 40 each step.
		var overtimedFov = Mathf.Lerp(GetComponent<Camera>().fieldOfView, 40f, Time.deltaTime);
		// Slowed time narrows the view and turns on depth of field; otherwise the FOV snaps
		// straight to standardFov and depth of field is switched off.
		if (timeIsSlowed)
		{
			GetComponent<Camera>().fieldOfView = overtimedFov;
			RuntimeServices.SetProperty(((Component)transform).GetComponent("DepthOfFieldScatter"), "enabled", true);
		}
		else
		{
			GetComponent<Camera>().fieldOfView = standardFov;
			RuntimeServices.SetProperty(((Component)transform).GetComponent("DepthOfFieldScatter"), "enabled", false);
		}
		// Boosting below mach1 with the Trigger axis negative, or coasting within 100 of mach1
		// without boosting, both set the shake strength to 20.
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "isBoosting"), true) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", currentSpeed, mach1)) && !(Input.GetAxis("Trigger") >= 0))
		{
			Shake.shakeInt = 20f;
		}
		else
		{
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "isBoosting"), false) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", currentSpeed, RuntimeServices.InvokeBinaryOperator("op_Subtraction", mach1, 100))) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", currentSpeed, mach1)))
			{
				Shake.shakeInt = 20f;
			}
		}
		// Leaving the ground only sets the flag; touching down again clears it and sets a stronger
		// shake of 50.
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "noGround"), true) && !isAirborne)
		{
			isAirborne = true;
		}
		else
		{
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "noGround"), false) && isAirborne)
			{
				isAirborne = false;
				Shake.shakeInt = 50f;
			}
		}
		// Speed exactly equal to mach1 falls through to the fade-out branch, since the check below
		// is strict.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", currentSpeed, mach1)))
		{
			// Below mach1, each effect is driven from speed; lens flares get a zero threshold in
			// this range.
			RuntimeServices.SetProperty(((Component)transform).GetComponent("DesaturateEffect"), "enabled", true);
			RuntimeServices.SetProperty(((Component)transform).GetComponent("BloomAndLensFlares"), "lensflareThreshhold", 0);
			// Boosting in normal time sets the blue ramp offset to 0.2 at once; otherwise it fades
			// toward 0 at 8 times deltaTime per step.
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "isBoosting"), true) && !timeIsSlowed)
			{
				RuntimeServices.SetProperty(((Component)transform).GetComponent("DesaturateEffect"), "rampOffsetB", 0.2f);
			}
			else
			{
				RuntimeServices.SetProperty(((Component)transform).GetComponent("DesaturateEffect"), "rampOffsetB", Mathf.Lerp(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)transform).GetComponent("DesaturateEffect"), "rampOffsetB")), 0, Time.deltaTime * 8));
			}
			if (timeIsSlowed)
			{
				RuntimeServices.SetProperty(((Component)transform).GetComponent("BloomAndLensFlares"), "lensflareIntensity", 2);
			}
			else
			{
				RuntimeServices.SetProperty(((Component)transform).GetComponent("BloomAndLensFlares"), "lensflareIntensity", Mathf.Lerp(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)transform).GetComponent("BloomAndLensFlares"), "lensflareIntensity")), 0, Time.deltaTime * 8));
			}
			// speedRatio is speed over maxBoostedSpeed, and Mathf.Lerp clamps it to 0..1: a ratio
			// of 0.5 gives 1 + (-1.5 × 0.5) = 0.25.
			RuntimeServices.SetProperty(((Component)transform).GetComponent("DesaturateEffect"), "desaturateAmount", Mathf.Lerp(1f, -0.5f, RuntimeServices.UnboxSingle(speedRatio)));
			RuntimeServices.SetProperty(((Component)transform).GetComponent("Vignetting"), "enabled", true);
			// Vignetting ramps from 0 at baseAccel to 5 at baseAccel + 25.
			RuntimeServices.SetProperty(((Component)transform).GetComponent("Vignetting"), "intensity", MathS.SuperLerp(0, 5f, RuntimeServices.UnboxSingle(baseAccel), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", baseAccel, 25)), RuntimeServices.UnboxSingle(currentSpeed)));
			RuntimeServices.SetProperty(((Component)transform).GetComponent("BloomAndLensFlares"), "bloomIntensity", MathS.SuperLerp(0, 1f, RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)car).GetComponent("CarScript"), "minSpeed")), RuntimeServices.UnboxSingle(baseAccel), RuntimeServices.UnboxSingle(currentSpeed)));
			RuntimeServices.SetProperty(((Component)transform).GetComponent("RadialBlur"), "enabled", true);
			// Blur strength and width both ramp from 0 at baseAccel up to their peaks at kit1Boost
			// minus 40.
			RuntimeServices.SetProperty(((Component)transform).GetComponent("RadialBlur"), "blurStrength", MathS.SuperLerp(0, 3.5f, RuntimeServices.UnboxSingle(baseAccel), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", kit1Boost, 40)), RuntimeServices.UnboxSingle(currentSpeed)));
			RuntimeServices.SetProperty(((Component)transform).GetComponent("RadialBlur"), "blurWidth", MathS.SuperLerp(0, 0.85f, RuntimeServices.UnboxSingle(baseAccel), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", kit1Boost, 40)), RuntimeServices.UnboxSingle(currentSpeed)));
		}
		else
		{
			// In the 10 units just past mach1, bloom surges toward 100; at exactly mach1 + 10 or
			// above, every effect fades back instead.
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", currentSpeed, mach1)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", currentSpeed, RuntimeServices.InvokeBinaryOperator("op_Addition", mach1, 10))))
			{
				RuntimeServices.SetProperty(((Component)transform).GetComponent("BloomAndLensFlares"), "bloomIntensity", Mathf.Lerp(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)transform).GetComponent("BloomAndLensFlares"), "bloomIntensity")), 100, Time.deltaTime * 8));
			}
			else
			{
				// Each value eases toward its resting level at 8 times deltaTime per step (16% at
				// 0.02 s), and a component is only switched off once its value reaches 0 or below.
				RuntimeServices.SetProperty(((Component)transform).GetComponent("DesaturateEffect"), "rampOffsetB", Mathf.Lerp(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)transform).GetComponent("DesaturateEffect"), "rampOffsetB")), 0, Time.deltaTime * 8));
				RuntimeServices.SetProperty(((Component)transform).GetComponent("DesaturateEffect"), "desaturateAmount", Mathf.Lerp(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)transform).GetComponent("DesaturateEffect"), "desaturateAmount")), 0, Time.deltaTime * 8));
				// A negative amount left by the mapping above also switches the effect off here
				// at once.
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", UnityRuntimeServices.GetProperty(((Component)transform).GetComponent("DesaturateEffect"), "desaturateAmount"), 0)))
				{
					RuntimeServices.SetProperty(((Component)transform).GetComponent("DesaturateEffect"), "enabled", false);
				}
				RuntimeServices.SetProperty(((Component)transform).GetComponent("Vignetting"), "intensity", Mathf.Lerp(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)transform).GetComponent("Vignetting"), "intensity")), 0, Time.deltaTime * 8));
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", UnityRuntimeServices.GetProperty(((Component)transform).GetComponent("Vignetting"), "intensity"), 0)))
				{
					RuntimeServices.SetProperty(((Component)transform).GetComponent("Vignetting"), "enabled", false);
				}
				// Bloom returns toward 1 and lens flares toward 2, rather than to 0 like the other
				// effects.
				RuntimeServices.SetProperty(((Component)transform).GetComponent("BloomAndLensFlares"), "bloomIntensity", Mathf.Lerp(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)transform).GetComponent("BloomAndLensFlares"), "bloomIntensity")), 1, Time.deltaTime * 8));
				RuntimeServices.SetProperty(((Component)transform).GetComponent("BloomAndLensFlares"), "lensflareIntensity", Mathf.Lerp(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)transform).GetComponent("BloomAndLensFlares"), "lensflareIntensity")), 2f, Time.deltaTime * 8));
				RuntimeServices.SetProperty(((Component)transform).GetComponent("RadialBlur"), "blurStrength", Mathf.Lerp(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)transform).GetComponent("RadialBlur"), "blurStrength")), 0, Time.deltaTime * 8));
				RuntimeServices.SetProperty(((Component)transform).GetComponent("RadialBlur"), "blurWidth", Mathf.Lerp(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(((Component)transform).GetComponent("RadialBlur"), "blurWidth")), 0, Time.deltaTime * 8));
				// Radial blur is disabled as soon as either strength or width reaches 0.
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", UnityRuntimeServices.GetProperty(((Component)transform).GetComponent("RadialBlur"), "blurStrength"), 0)) || RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", UnityRuntimeServices.GetProperty(((Component)transform).GetComponent("RadialBlur"), "blurWidth"), 0)))
				{
					RuntimeServices.SetProperty(((Component)transform).GetComponent("RadialBlur"), "enabled", false);
				}
			}
		}
	}
}
