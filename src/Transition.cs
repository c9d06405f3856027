/*
 * Moves and rotates this object between an off-screen pose and its base position, as a state
 * machine stepped in FixedUpdate. TriggerTransitionIn and TriggerTransitionOut set the targets and
 * start a delay. After the delay the object eases toward a moving intermediate target A, which
 * itself eases toward the final target B, giving an overshoot. Coming within deadZone of B snaps
 * the object to it and returns to Idle.
 */
using UnityEngine;

public class Transition : MonoBehaviour
{
	public enum TransitionState { DelayIn, TransitionIn, Idle, DelayOut, TransitionOut };

	private TransitionState transitionState;
	private float timer;
	public float timeDelay;
	public float slideSpeed = 5.0f;

	public float deadZone = 0.01f;
	private Vector3 positionDestinationA;
	private Vector3 positionDestinationB;
	private Vector3 currentPosition;

	private Vector3 currentRotation;
	private Vector3 rotationDestination;

	public float offScreenX;
	public float offScreenY;
	public float overShootX;
	public float overShootY;
	public float rotationOffset;
	private Vector3 originalPosition;

	public TransitionState CurrentState
	{
		get
		{
			return transitionState;
		}
	}

	private void Awake()
	{
		originalPosition = transform.localPosition;
		currentPosition = originalPosition;
		transitionState = TransitionState.Idle;
		timer = 0.0f;
		// Overshoot takes the sign of the off-screen offset, so with offScreenX -10 and overShootX
		// 1 the in-transition aims at original x + 1, past the base on the side away from the
		// start.
		if (offScreenX < 0.0f)
		{
			overShootX = -overShootX;
		}
		if (offScreenY < 0.0f)
		{
			overShootY = -overShootY;
		}
	}

	private void FixedUpdate()
	{
		switch (transitionState)
		{
			case TransitionState.DelayIn:
				UpdateDelayIn();
				break;
			case TransitionState.TransitionIn:
				UpdateTransitionIn();
				break;
			case TransitionState.TransitionOut:
				UpdateTransitionOut();
				break;
			case TransitionState.Idle:
				UpdateIdle();
				break;
			case TransitionState.DelayOut:
				UpdateDelayOut();
				break;
		}
	}

	private void UpdateDelayIn()
	{
		timer += Time.fixedDeltaTime;
		if (timer >= timeDelay)
		{
			transitionState = TransitionState.TransitionIn;
		}
	}

	private void UpdateTransitionIn()
	{
		// Each step the object closes a slideSpeed * dt share of its gap to A, while A moves
		// toward B more slowly; with speed 5 and dt 0.02 those shares are 10% and 7.5%, so the
		// object can pass B before A pulls it back.
		currentPosition += (positionDestinationA - currentPosition) * slideSpeed * Time.fixedDeltaTime;
		positionDestinationA += (positionDestinationB - positionDestinationA) * slideSpeed * Time.fixedDeltaTime * 0.75f;

		currentRotation += (rotationDestination - currentRotation) * slideSpeed * Time.fixedDeltaTime;

		// Snapping in ActivateIdle ends the exponential approach, which would otherwise never
		// reach B exactly.
		if (Vector3.Distance(currentPosition, positionDestinationB) < deadZone)
		{
			ActivateIdle();
		}
		transform.localPosition = currentPosition;
		transform.localEulerAngles = currentRotation;
	}

	public void ActivateIdle()
	{
		currentPosition = positionDestinationB;
		currentRotation = rotationDestination;
		transitionState = TransitionState.Idle;
		transform.localPosition = currentPosition;
		transform.localEulerAngles = currentRotation;
	}

	public void SetOffScreenPosition()
	{
		currentPosition = originalPosition;
		currentPosition.x += offScreenX;
		currentPosition.y += offScreenY;
		positionDestinationA = originalPosition;
		positionDestinationA.x -= overShootX;
		positionDestinationA.y -= overShootY;
		positionDestinationB = originalPosition;

		// Rotation starts offset by rotationOffset on y and eases back to the current angles.
		currentRotation = transform.localEulerAngles;
		rotationDestination = transform.localEulerAngles;
		currentRotation.y += rotationOffset;

		transform.localPosition = currentPosition;
		transform.localEulerAngles = currentRotation;
		transitionState = TransitionState.Idle;
	}

	public void TriggerTransitionIn()
	{
		SetOffScreenPosition();
		transitionState = TransitionState.DelayIn;
		timer = 0.0f;
	}
	
	private void UpdateIdle()
	{
		// do nothing
	}

	private void UpdateDelayOut()
	{
		timer += Time.fixedDeltaTime;
		if (timer >= timeDelay)
		{
			timer = 0.0f;
			transitionState = TransitionState.TransitionOut;
		}
	}

	public void TriggerTransitionOut()
	{
		// Targets are offset from the current position rather than originalPosition. Here A = B -
		// overshoot lies short of B, and A moves toward B at 1.25 times the rate.
		transitionState = TransitionState.DelayOut;
		currentPosition = transform.localPosition;
		positionDestinationB = currentPosition;
		positionDestinationB.x += offScreenX;
		positionDestinationB.y += offScreenY;
		positionDestinationA = positionDestinationB;
		positionDestinationA.x -= overShootX;
		positionDestinationA.y -= overShootY;

		currentRotation = transform.localEulerAngles;
		rotationDestination = transform.localEulerAngles;
		rotationDestination.y += rotationOffset;

		transform.localPosition = currentPosition;
		transform.localEulerAngles = currentRotation;
		timer = 0.0f;
	}

	/// <summary>
	/// Unlike ActivateIdle, this stops the motion where it is, without snapping to the target.
	/// </summary>
	public void TriggerIdle()
	{
		transitionState = TransitionState.Idle;
	}

	private void UpdateTransitionOut()
	{
		currentPosition += (positionDestinationA - currentPosition) * slideSpeed * Time.fixedDeltaTime;
		positionDestinationA += (positionDestinationB - positionDestinationA) * slideSpeed * Time.fixedDeltaTime * 1.25f;
		currentRotation += (rotationDestination - currentRotation) * slideSpeed * Time.fixedDeltaTime;

		if (Vector3.Distance(currentPosition, positionDestinationB) < deadZone)
		{
			ActivateIdle();
		}
		transform.localPosition = currentPosition;
		transform.localEulerAngles = currentRotation;
	}

	/// <summary>
	/// Only the next SetOffScreenPosition uses this; a transition already running keeps its
	/// targets.
	/// </summary>
	public void SetOriginalPosition(Vector3 newOriginalPosition)
	{
		originalPosition = newOriginalPosition;
	}
}
