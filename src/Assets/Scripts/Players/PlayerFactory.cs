/*
 * Keeps one PlayerFactory that lasts across scenes and builds default Players from its preset
 * components.
 */
using UnityEngine;

public class PlayerFactory : MonoBehaviour {

	 public PlayerBehaviour[] defaultStatsZombie;
     public static PlayerFactory Instance;

	 /// <summary>
	 /// The first instance survives scene loads and becomes Instance. Any later copy destroys its
	 /// own object.
	 /// </summary>
	 void Awake()
    {

        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);

            Instance = this;
        }
        else
        if (Instance != this)
        {

            Destroy(gameObject);
        }


    }

	/// <summary>
	/// An index out of range falls back to entry 0, so defaultStatsZombie must not be empty.
	/// </summary>
	public  Player createDefaultZombie(int i)
	{
		if (i >= defaultStatsZombie.Length || i < 0) {
			Log.D ("No zombie " + i + "!");
			return defaultStatsZombie[0].toPlayer();
			
		}

		return defaultStatsZombie [i].toPlayer ();   
	}


}
