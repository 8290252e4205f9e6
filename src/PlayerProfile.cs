using UnityEngine;

//Script is responsible for gameobject persisiting through scenes and within the scene

public class PlayerProfile : MonoBehaviour
{
    /// <summary>
    /// Singleton Pattern: There is only one PlayerProfile
    /// </summary>
    public static PlayerProfile control;
	public PlayerData playerdata = new PlayerData();

	public int currentLevel=1;

	/// <summary>
	/// The first instance survives scene loads and becomes control. Any later copy destroys itself,
	/// so only one profile object remains.
	/// </summary>
	void Awake()
	{

        if (control == null)
        {		DontDestroyOnLoad(gameObject);
				control = this;
        }
        else if (control != null)
        {
			Destroy(gameObject);
        }
	}
}
