/*
 * Toggles global sound on or off and stores the choice in the Volume preference.
 */
using UnityEngine;

public class AudioButton : MonoBehaviour 
{
	private bool isActive;
	
	public Mesh ActiveMaterial;
	public Mesh InActiveMaterial;
	
	private MeshFilter meshFilter;
	
	void Awake()
	{
		meshFilter = GetComponent<MeshFilter>();
		
		AudioListener.volume = PlayerPrefs.GetFloat("Volume", 1f);
		
		// A volume above 0.5 counts as on, so only the saved values 0 and 1 set the initial mesh.
		if (AudioListener.volume > 0.5f)
		{
			isActive = true;
			meshFilter.mesh = ActiveMaterial;
		}
		else
		{
			isActive = false;
			meshFilter.mesh = InActiveMaterial;
		}
	}
	
	/// <summary>
	/// Each press flips between 0 and 1, keeping the mesh, the saved preference and
	/// AudioListener.volume in step.
	/// </summary>
	void ButtonPress()
	{
		if (isActive)
		{
			isActive = false;
			meshFilter.mesh = InActiveMaterial;
			PlayerPrefs.SetFloat("Volume", 0f);
			AudioListener.volume = 0f;
		}
		else 
		{
			isActive = true;
			meshFilter.mesh = ActiveMaterial;
			PlayerPrefs.SetFloat("Volume", 1f);
			AudioListener.volume = 1f;
		}
	}
}
