using UnityEngine;

/// <summary>
/// The trousers. Each step swaps which leg takes the control panel's front pose, through the
/// trousers' own ControlPanelPlayer, which reads the panel's eight handles.
/// </summary>
public class Player : MonoBehaviour
{
	public delegate void DefaultAction();
	/// <summary>
	/// Plain static delegates, as in SpermWhale; they must be null-checked before a call.
	/// </summary>
	public static DefaultAction OnFirstStep;
	public static DefaultAction OnRightStep;
	public static DefaultAction OnLeftStep;

	/// <summary>
	/// Slider values in ControlPanelPlayer's handle order: front hip, knee, foot and force, then
	/// rear hip, knee, foot and force.
	/// </summary>
	private static readonly float[][] presets = new float[][]
	{
		new float[] { 45f, -30f, 20f, 60f, -30f, 10f, -10f, 60f },
		new float[] { 60f, -50f, 30f, 90f, -45f, 25f, 0f, 90f },
		new float[] { 30f, -10f, 10f, 40f, -20f, 5f, -5f, 40f }
	};

	private int parameterPreset;
	private bool isAlternating;
	private bool isWalkDisabled;
	private bool hasStepped;
	private bool isRightFront;
	private LoveHandle[] handles;

	public int ParameterPreset { get { return parameterPreset; } }
	public bool IsAlternating { get { return isAlternating; } }

	// Initialization.
	private void Awake()
	{
		// Saved, so a restart keeps the panel's choices.
		parameterPreset = PlayerPrefs.GetInt("ParameterPreset", 0);
		isAlternating = PlayerPrefs.GetInt("IsAlternating", 1) == 1;
		isRightFront = true;

		// The legs follow the same handles as the panel's display trousers.
		ControlPanel panel = (FindObjectsOfType(typeof(ControlPanel)) as ControlPanel[])[0];
		ControlPanelPlayer display = panel.ControlPanelPlayer.GetComponent<ControlPanelPlayer>();
		ControlPanelPlayer legs = GetComponent<ControlPanelPlayer>();
		legs.FrontHipHandle = display.FrontHipHandle;
		legs.FrontKneeHandle = display.FrontKneeHandle;
		legs.FrontFootHandle = display.FrontFootHandle;
		legs.FrontForceHandle = display.FrontForceHandle;
		legs.RearHipHandle = display.RearHipHandle;
		legs.RearKneeHandle = display.RearKneeHandle;
		legs.RearFootHandle = display.RearFootHandle;
		legs.RearForceHandle = display.RearForceHandle;
		handles = new LoveHandle[] { legs.FrontHipHandle, legs.FrontKneeHandle, legs.FrontFootHandle, legs.FrontForceHandle,
			legs.RearHipHandle, legs.RearKneeHandle, legs.RearFootHandle, legs.RearForceHandle };
	}

	private void Start()
	{
		LoadPreset(parameterPreset);
	}

	// Walking.
	public void Step()
	{
		if (isWalkDisabled)
			return;

		SendMessage("SimulateWalk");
		isRightFront = !isRightFront;

		if (!hasStepped)
		{
			hasStepped = true;
			if (OnFirstStep != null)
				OnFirstStep();
		}

		if (isRightFront)
		{
			if (OnRightStep != null)
				OnRightStep();
		}
		else if (OnLeftStep != null)
		{
			OnLeftStep();
		}
	}

	public void DisableWalk()
	{
		isWalkDisabled = true;
	}

	// Presets.
	public void LoadPreset(int preset)
	{
		parameterPreset = preset;
		PlayerPrefs.SetInt("ParameterPreset", preset);

		for (int i = 0; i < handles.Length; i++)
			handles[i].PushNewValue(presets[preset][i]);
	}

	public void ResetPreset()
	{
		LoadPreset(parameterPreset);
	}

	public void SwitchAlternate()
	{
		isAlternating = !isAlternating;
		PlayerPrefs.SetInt("IsAlternating", isAlternating ? 1 : 0);
	}
}
