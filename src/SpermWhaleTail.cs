/*
 * Swings the tail through its hinge spring, setting the target to 20 on each Player left step and
 * -50 on each right step.
 */
using UnityEngine;

public class SpermWhaleTail : MonoBehaviour {

    private JointSpring tailSpring;

    void OnEnable()
    {
        Player.OnRightStep += TailDown;
        Player.OnLeftStep += TailUp;
    }

    void OnDisable()
    {
        Player.OnRightStep -= TailDown;
        Player.OnLeftStep -= TailUp;
    }

	// Use this for initialization
	void Start () {
        tailSpring = hingeJoint.spring;
	}
	
    void TailUp()
    {
        // JointSpring is a struct, so the edited copy must be assigned back to take effect.
        tailSpring.targetPosition = 20f;
        hingeJoint.spring = tailSpring;
    }

    void TailDown()
    {
        tailSpring.targetPosition = -50f;
        hingeJoint.spring = tailSpring;
    }

}
