/*
 * A serializable set of player attributes, a zombie name and a medal record, made either with
 * defaults or as a copy of another player.
 */
using UnityEngine;



[System.Serializable]
public class Player  {

    [SerializeField]
	public float speed;
    [SerializeField]
	public float power;
    [SerializeField]
	public float resistance;
    [SerializeField]
	public float technical;
    [SerializeField]
	public float selfesteem;
    [SerializeField]
	public ZombieState.ZombieNames zombieName;
    [SerializeField]
	public DisciplinesStats gameStats;
	   

	/// <summary>
	/// The defaults start with an empty medal record for every discipline.
	/// </summary>
	public Player(){
        speed = 0.3f;
        power = 0.1f;
        resistance = 0.3f;
        technical = 0.1f;
        selfesteem = 0.2f;

        zombieName = ZombieState.ZombieNames.Robb;
        gameStats = new DisciplinesStats();
    }


	/// <summary>
	/// Copies the attribute values, but gameStats is a class reference. Both players therefore
	/// share one medal record.
	/// </summary>
	public Player(Player p){
		this.speed = p.speed;
		this.power = p.power;
		this.resistance = p.resistance;
		this.technical = p.technical;
		this.selfesteem = p.selfesteem;

		this.zombieName = p.zombieName;

		this.gameStats = p.gameStats;
	}
}
