/*
 * Turns the eight slider values into hinge-spring targets for a two-legged rig. Each frame it
 * copies the handle values into the public angle and force fields, then gives each leg the front
 * or rear pose from isRightHip and Player.IsAlternating. Finally it writes the changed springs
 * back to the six hinge joints. SimulateWalk, sent by ControlPanel, flips isRightHip so the legs
 * swap poses.
 */
using UnityEngine;

public class ControlPanelPlayer : MonoBehaviour
{
	// The walk simulation game objects.
	private Player PlayerScript;
	public GameObject RightHip;
	public GameObject RightKnee;
	public GameObject RightFoot;
	public GameObject LeftHip;
	public GameObject LeftKnee;
	public GameObject LeftFoot;

	// The variable sliders.
	public LoveHandle FrontHipHandle;
	public LoveHandle FrontKneeHandle;
	public LoveHandle FrontFootHandle;
	public LoveHandle FrontForceHandle;
	public LoveHandle RearHipHandle;
	public LoveHandle RearKneeHandle;
	public LoveHandle RearFootHandle;
	public LoveHandle RearForceHandle;

	// Variables derived from sliders.
	public float FrontHipAngle;
	public float FrontKneeAngle;
	public float FrontFootAngle;
	public float FrontHipForce;
	public float RearHipAngle;
	public float RearKneeAngle;
	public float RearFootAngle;
	public float RearHipForce;

	// Variables for other components to reference.
	private bool isRightHip;
	/// <summary>
	/// JointSpring is a struct, so these are copies. Changes to them reach the joints only when
	/// ApplySpringJoints assigns them back.
	/// </summary>
	private JointSpring rightHipSpring;
	private JointSpring rightKneeSpring;
	private JointSpring rightFootSpring;
	private JointSpring leftHipSpring;
	private JointSpring leftKneeSpring;
	private JointSpring leftFootSpring;

	// Initialization.
	private void Start()
	{
		PlayerScript = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();

		isRightHip = true;
		// Each of the six objects needs a HingeJoint. Settings such as the damper come from these
		// starting springs, since only the target position and the spring strength are overwritten
		// later.
		rightHipSpring = RightHip.hingeJoint.spring;
		rightKneeSpring = RightKnee.hingeJoint.spring;
		rightFootSpring = RightFoot.hingeJoint.spring;
		leftHipSpring = LeftHip.hingeJoint.spring;
		leftKneeSpring = LeftKnee.hingeJoint.spring;
		leftFootSpring = LeftFoot.hingeJoint.spring;
	}

	// Update.
	private void Update()
	{
		UpdateParameters();

		// When alternating, the legs take opposite poses (right front with left rear, or right
		// rear with left front). When not, both legs share the same pose.
		if(isRightHip == true)
		{
			AssignRightFront();
			if(PlayerScript.IsAlternating)
			{
				AssignLeftRear();
			}
			else
			{
				AssignLeftFront();
			}
		}
		else
		{
			AssignRightRear();
			if(PlayerScript.IsAlternating)
			{
				AssignLeftFront();
			}
			else
			{
				AssignLeftRear();
			}
		}

		ApplySpringJoints();
	}
	
	// Assignments.
	private void AssignRightFront()
	{
		rightHipSpring.targetPosition = FrontHipAngle;
		rightKneeSpring.targetPosition = FrontKneeAngle;
		rightFootSpring.targetPosition = FrontFootAngle;
		
		// Knee and foot spring strength also take the hip force, so each pose has a single force
		// slider.
		rightHipSpring.spring = FrontHipForce;
		rightKneeSpring.spring = FrontHipForce;
		rightFootSpring.spring = FrontHipForce;
	}
	
	private void AssignRightRear()
	{
		rightHipSpring.targetPosition = RearHipAngle;
		rightKneeSpring.targetPosition = RearKneeAngle;
		rightFootSpring.targetPosition = RearFootAngle;
		
		rightHipSpring.spring = RearHipForce;
		rightKneeSpring.spring = RearHipForce;
		rightFootSpring.spring = RearHipForce;
	}
	
	private void AssignLeftFront()
	{
		leftHipSpring.targetPosition = FrontHipAngle;
		leftKneeSpring.targetPosition = FrontKneeAngle;
		leftFootSpring.targetPosition = FrontFootAngle;
		
		leftHipSpring.spring = FrontHipForce;
		leftKneeSpring.spring = FrontHipForce;
		leftFootSpring.spring = FrontHipForce;
	}
	
	private void AssignLeftRear()
	{
		leftHipSpring.targetPosition = RearHipAngle;
		leftKneeSpring.targetPosition = RearKneeAngle;
		leftFootSpring.targetPosition = RearFootAngle;
		
		leftHipSpring.spring = RearHipForce;
		leftKneeSpring.spring = RearHipForce;
		leftFootSpring.spring = RearHipForce;
	}
	
	private void ApplySpringJoints()
	{
		// Must run after the Assign calls each frame, or the new targets never reach the physics
		// joints.
		RightHip.hingeJoint.spring = rightHipSpring;
		RightKnee.hingeJoint.spring = rightKneeSpring;
		RightFoot.hingeJoint.spring = rightFootSpring;
		LeftHip.hingeJoint.spring = leftHipSpring;
		LeftKnee.hingeJoint.spring = leftKneeSpring;
		LeftFoot.hingeJoint.spring = leftFootSpring;
	}
	
	// Event Methods.
	private void SimulateWalk()
	{
		// Each call swaps which pose the right leg takes; the next Update applies it.
		if(isRightHip == true)
		{
			isRightHip = false;
		}
		else
		{
			isRightHip = true;
		}
	}

	private void UpdateParameters()
	{
		// Runs at the start of each Update, so the assignments always use this frame's handle
		// values.
		FrontHipAngle = FrontHipHandle.Value;
		FrontKneeAngle = FrontKneeHandle.Value;
		FrontFootAngle = FrontFootHandle.Value;
		FrontHipForce = FrontForceHandle.Value;
		RearHipAngle = RearHipHandle.Value;
		RearKneeAngle = RearKneeHandle.Value;
		RearFootAngle = RearFootHandle.Value;
		RearHipForce = RearForceHandle.Value;
	}
}
