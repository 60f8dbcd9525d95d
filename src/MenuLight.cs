using UnityEngine;

/// <summary>
/// The light of the menu's 3D previews: on while this component is enabled, off while not.
/// </summary>
public class MenuLight : MonoBehaviour
{
	public Light menuLight;

	void OnEnable()
	{
		if (menuLight)
			menuLight.enabled = true;
	}

	void OnDisable()
	{
		if (menuLight)
			menuLight.enabled = false;
	}
}
