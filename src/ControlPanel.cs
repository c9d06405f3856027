/*
 * Turns presses on an in-world control panel into edits of the walk parameters. Each frame it
 * casts a ray from the UI camera for every touch that begins and acts on the hit collider by its
 * tag. Objects tagged as handles become slider drags: vertical finger motion moves their local z
 * within two limits. Preset, reset, simulate and alternate buttons call into the tagged Player
 * component and then redraw the button tints and heights from the Player's state.
 * ActivateControlPanel events become SendMessage calls for the panel's transitions on this
 * GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ControlPanel : MonoBehaviour
{
	/// <summary>
	/// These limits match the ones LoveHandle uses to turn z into a value, so they must change
	/// together. upperZ is the smaller number, which is why Mathf.Clamp takes it as the minimum:
	/// drags stay within [-0.54, 1.42].
	/// </summary>
	private const float lowerZ = 1.42f;
	private const float upperZ = -0.54f;
	/// <summary>
	/// presetPositionY is the resting height of a button and presetHitPositionY the lower,
	/// pressed-in height. They are used both for selected buttons and for the short press
	/// animation.
	/// </summary>
	private const float presetPositionY = 0.36f;
	private const float presetHitPositionY = 0.28f;

	public GameObject UICamera;
	public GameObject ControlPanelPlayer;
	/// <summary>
	/// Looked up in Start by the "Player" tag. Every button action and every redraw reads or
	/// changes this component.
	/// </summary>
	private Player PlayerScript;

	public GameObject[] Presets;
	public GameObject AlternateButton;

	// Mouse Input.
	private bool handleHit;
	/// <summary>
	/// The mouse path tracks a single dragged handle. handleHit gates the drag, and handleTransform
	/// still refers to the last handle after release.
	/// </summary>
	private Transform handleTransform;

	// Touch Input.
	private List<Transform> handleTransforms;
	/// <summary>
	/// Kept parallel to handleTransforms: entry k holds the fingerId of the touch that is dragging
	/// handleTransforms[k].
	/// </summary>
	private List<int> touchNumbers;

	/// <summary>
	/// Set in Start: active is a mid grey (0.5) used for grabbed handles and selected buttons,
	/// inactive is plain white.
	/// </summary>
	private Color activeColor;
	private Color inActiveColor;

	// There's an issue with iOS devices and the mouse delta.
	private float screenDPI;

    // Event Subscription.
	private void OnEnable()
	{
		ActivateControlPanel.OnActivatePanel += TransitionIn;
		ActivateControlPanel.OnDeactivatePanel += TransitionOut;
	}

	private void OnDisable()
	{
		ActivateControlPanel.OnActivatePanel -= TransitionIn;
		ActivateControlPanel.OnDeactivatePanel -= TransitionOut;
	}

	// Initialization.
	private void Start()
	{
		// Start throws if no object tagged "Player" with a Player component exists. It must run
		// before the redraw calls below, which read PlayerScript.
		PlayerScript = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();
		// SendMessage only reaches components on this same GameObject, and by default Unity logs
		// an error when none of them has the method.
		SendMessage ("SetOffScreenPosition");

		inActiveColor = new Color(1.0f, 1.0f, 1.0f);
		activeColor = new Color(0.5f, 0.5f, 0.5f);

		handleHit = false;
		handleTransforms = new List<Transform>();
		touchNumbers = new List<int>();

		// Brings the button visuals into line with whatever preset and alternate state the Player
		// starts in.
		UpdatePresetColor();
		UpdateAlternateButton();

		// Screen.dpi is 0 when the platform can't report it, so any value outside 25–1000 falls
		// back to 150. That keeps the mouse drag divisor sane and non-zero.
		screenDPI = Screen.dpi;
		if(screenDPI < 25.0f || screenDPI > 1000f)
			screenDPI = 150.0f;
	}

	// Event Methods.
	private void TransitionOut()
	{
		SendMessage ("TriggerTransitionOut");
	}

	private void TransitionIn()
	{
		SendMessage ("TriggerTransitionIn");
	}
	
	// Update.
	private void Update()
	{
		UpdateTouchInput();
	}

	// Mouse & Touch Input.
	private void UpdateTouchInput()
	{
		// Touches are matched by fingerId, as a touch's index in Input.touches shifts when an
		// earlier touch ends.
		for(int i=0; i<Input.touches.Length; i++)
		{
			// Each tag is tested on its own, so a collider's tag decides which single action runs.
			// The ray reaches at most 100 units.
			if(Input.touches[i].phase == TouchPhase.Began)
			{
				// Construct a ray from the UI camera.
				Ray ray = UICamera.camera.ScreenPointToRay(Input.touches[i].position);
				RaycastHit hit;

				if(Physics.Raycast(ray, out hit, 100.0f))
				{
					// Save the hit info.
					if(hit.transform.tag.Contains("Handle"))
					{
						// The tag only has to contain "Handle". The handle is tinted and its
						// Transform and fingerId are appended together, so the same index in both
						// lists always names one drag.
						hit.transform.renderer.material.color = activeColor;
						handleTransforms.Add(hit.transform);
						touchNumbers.Add(Input.touches[i].fingerId);
					}

					// Handle preset input.
					if(hit.transform.CompareTag("Preset0"))
					{
						// Loading a preset changes the Player's state, so both the preset row and
						// the alternate button are redrawn from it straight after.
						PlayerScript.LoadPreset(0);
						UpdatePresetColor();
						UpdateAlternateButton();
					}
					
					if(hit.transform.CompareTag("Preset1"))
					{
						PlayerScript.LoadPreset(1);
						UpdatePresetColor();
						UpdateAlternateButton();
					}
					
					if(hit.transform.CompareTag("Preset2"))
					{
						PlayerScript.LoadPreset(2);
						UpdatePresetColor();
						UpdateAlternateButton();
					}
					
					if(hit.transform.CompareTag("Reset"))
					{
						// Reset and Simulate get a brief press animation from PressSimulate.
						// Preset buttons instead stay lowered for as long as they are selected.
						StartCoroutine(PressSimulate(hit.collider.transform));
						PlayerScript.ResetPreset();
						UpdateAlternateButton();
					}
					
					if(hit.transform.CompareTag("Simulate"))
					{
						StartCoroutine(PressSimulate(hit.collider.transform));
						// Sent to the ControlPanelPlayer object, where SimulateWalk flips which
						// leg takes the front pose.
						ControlPanelPlayer.SendMessage("SimulateWalk");
						UpdateAlternateButton();
					}
					
					if(hit.transform.CompareTag("Alternate"))
					{
						PlayerScript.SwitchAlternate();
						UpdateAlternateButton();
					}
				}
			}
			// Handle the input.
			else if (Input.touches[i].phase == TouchPhase.Moved)
			{
				// Only touches that began on a handle move anything; other moving fingers are
				// ignored.
				if(touchNumbers.Contains(Input.touches[i].fingerId))
				{
					int index = touchNumbers.IndexOf(Input.touches[i].fingerId);
					Vector3 handlePosition = handleTransforms[index].localPosition;
					// Finger motion up the screen lowers z. For example, a corrected delta y of 50
					// px lowers z by 0.6, so a handle at 1.0 ends at 0.4 before the clamp. Lower z
					// reads as a value nearer MaxLimit in LoveHandle.
					handlePosition.z -= FixTouchDelta(Input.touches[i]).y * 0.012f;
					handlePosition.z = Mathf.Clamp(handlePosition.z, upperZ, lowerZ);
					handleTransforms[index].localPosition = handlePosition;
				}
			}
			// Cleanup.
			else if (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)
			{
				if(touchNumbers.Contains(Input.touches[i].fingerId))
				{
					int index = touchNumbers.IndexOf(Input.touches[i].fingerId);
					// The tint is restored and the entry is removed at the same index from both
					// lists, keeping them aligned for the touches still held.
					handleTransforms[index].renderer.material.color = inActiveColor;
					handleTransforms.RemoveAt(index);
					touchNumbers.RemoveAt(index);
				}
			}
		}
	}

	/// <summary>
	/// Handles the same buttons and handle drag for a single mouse pointer. The press, drag and
	/// release checks are separate ifs, so all three can act in one frame.
	/// </summary>
	private void UpdateMouseInput()
	{
		if(Input.GetMouseButtonDown(0))
		{
			// Construct a ray from the UI camera.
			Ray ray = UICamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit, 100.0f))
			{
				// Save the hit info.
				if(hit.transform.tag.Contains("Handle"))
				{
					handleHit = true;
					hit.transform.renderer.material.color = activeColor;
					handleTransform = hit.transform;
				}

				// Handle preset input.
				if(hit.transform.CompareTag("Preset0"))
				{
					PlayerScript.LoadPreset(0);
					UpdatePresetColor();
					UpdateAlternateButton();
				}
				
				if(hit.transform.CompareTag("Preset1"))
				{
					PlayerScript.LoadPreset(1);
					UpdatePresetColor();
					UpdateAlternateButton();
				}
				
				if(hit.transform.CompareTag("Preset2"))
				{
					PlayerScript.LoadPreset(2);
					UpdatePresetColor();
					UpdateAlternateButton();
				}
				
				if(hit.transform.CompareTag("Reset"))
				{
					StartCoroutine(PressSimulate(hit.collider.transform));
					PlayerScript.ResetPreset();
					UpdateAlternateButton();
				}
				
				if(hit.transform.CompareTag("Simulate"))
				{
					StartCoroutine(PressSimulate(hit.collider.transform));
					ControlPanelPlayer.SendMessage("SimulateWalk");
					UpdateAlternateButton();
				}
				
				if(hit.transform.CompareTag("Alternate"))
				{
					PlayerScript.SwitchAlternate();
					UpdateAlternateButton();
				}
			}
		}
		
		// Handle the input.
		if(handleHit == true && Input.GetMouseButton(0))
		{
			Vector3 handlePosition = handleTransform.localPosition;
			// The mouse axis is scaled by screen density. With an axis value of 3 at 150 dpi, z
			// drops by 3 / 150 × 10 = 0.2.
			handlePosition.z -= Input.GetAxis("Mouse Y") / screenDPI * 10.0f;
			handlePosition.z = Mathf.Clamp(handlePosition.z, upperZ, lowerZ);
			handleTransform.localPosition = handlePosition;
		}
		
		// Cleanup.
		if(Input.GetMouseButtonUp(0))
		{
			handleHit = false;
			// A release can come without any handle ever having been grabbed, when handleTransform
			// is still null. After a grab it keeps pointing at the last handle.
			if(handleTransform != null)
				handleTransform.renderer.material.color = inActiveColor;
		}
	}

	// Nice presses.
	private IEnumerator PressSimulate(Transform simTransform)
	{
		// Lowers the button to the pressed height, waits 0.15 s, then restores the resting height.
		// x and z are captured at the start and written back, so any move of that button during
		// the wait is undone.
		Vector3 position = simTransform.localPosition;
		position.y = presetHitPositionY;
		simTransform.localPosition = position;
		
		yield return new WaitForSeconds(0.15f);
		
		position.y = presetPositionY;
		simTransform.localPosition = position;
	}

	private void UpdatePresetColor()
	{
		// The preset whose index equals Player.ParameterPreset is tinted and lowered, and all
		// others are whitened and raised. An index outside the array highlights none of them.
		for(int i=0; i<Presets.Length; i++)
		{
			if(i == PlayerScript.ParameterPreset)
			{
				Presets[i].renderer.material.color = activeColor;
				Vector3 position = Presets[i].transform.localPosition;
				position.y = presetHitPositionY;
				Presets[i].transform.localPosition = position;
			}
			else
			{
				Presets[i].renderer.material.color = inActiveColor;
				Vector3 position = Presets[i].transform.localPosition;
				position.y = presetPositionY;
				Presets[i].transform.localPosition = position;
			}
		}
	}
	
	private void UpdateAlternateButton()
	{
		Vector3 position = AlternateButton.transform.localPosition;

		// Uses the same scheme as the presets: grey and lowered while the Player is alternating,
		// white and raised otherwise.
		if(PlayerScript.IsAlternating)
		{
			AlternateButton.renderer.material.color = activeColor;
			position.y = presetHitPositionY;
		}
		else
		{
			AlternateButton.renderer.material.color = inActiveColor;
			position.y = presetPositionY;
		}

		AlternateButton.transform.localPosition = position;
	}

	// Fix deltas
	public static Vector2 FixTouchDelta(Touch aT)
	{
		// Rescales the touch movement to the length of this frame. With a frame of 0.016 s and a
		// touch deltaTime of 0.032 s the ratio is 0.5, so the delta is halved. A zero touch
		// deltaTime gives Infinity or NaN, and the ratio falls back to 1.
		var dt = Time.deltaTime / aT.deltaTime;
		if (float.IsNaN(dt) || float.IsInfinity (dt)) 
			dt = 1;
		return aT.deltaPosition * dt;
	}
}
