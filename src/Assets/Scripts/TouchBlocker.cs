using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class TouchBlocker : MonoBehaviour
{
	public GameObject Panel;
	public static TouchBlocker Instance;

	/// <summary>
	/// The first instance to wake keeps Instance; any later copy destroys its own GameObject.
	/// </summary>
	void Awake(){
		if (Instance == null)
		{
			//if not, set instance to this
			Instance = this;
		}
		
		//If instance already exists and it's not this:
		else if (Instance != this)
		{	
			//Then destroy this. This enforces our singleton pattern.
			Destroy(gameObject);    
		}
	}

	void Start()
	{
        // Panel may be unassigned, so every toggle checks it for null.
        if (this.Panel != null)
		    this.Panel.SetActive(false);
	}
	
	public void Change()
	{

	}

	public void Activate()
	{
        if (this.Panel != null)
		    this.Panel.SetActive(true);
	}
	
	public void Deactivate()
	{
        if (this.Panel != null)
		    this.Panel.SetActive(false);
	}
}
