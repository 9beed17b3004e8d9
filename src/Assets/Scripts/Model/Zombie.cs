// The profile's character: ProfileData fills its values from StatsLoader's BaseFitness of zombieChar.
public class Zombie {

	public enum ZombieChars {
		Char1
	}

	public ZombieChars zombieChar;

	public int agility;
	public int velocity;
	public int resistence;
	public int strength;

	public Zombie (ZombieChars zombieChar) {
		this.zombieChar = zombieChar;
	}
}
