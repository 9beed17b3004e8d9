/*
 * Runs an eight-entrant bracket tournament: the human plus seven simulated opponents, each
 * opponent named with one of the non-human names in random order. Init builds the opponents and
 * binds as many as there are ZombieAI objects in the scene; those bound opponents race on screen
 * with the human, and the rest get their results from SimulateRound. After each round,
 * AssignPlayersForNextRound settles the simulated and on-screen results through the RoundFlow
 * tables and moves everyone to the next bracket. LoadNewRound then rebinds the AI objects to the
 * opponents in the human's new bracket, so these two must alternate.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class RaceRounds : MonoBehaviour {

	[System.Serializable]
	public class SimPlayer {
		public ZombieState.ZombieNames zombie;
		public int lastRoundPlace = 0;
		public int stage;
		public ZombieAI zombieAI = null;
		public RoundFlow lastRound;
		public RoundFlow nextRound;
		public bool eliminated = false;
		public float[] times;
	}

	[System.Serializable]
	public class RoundFlow {
		public bool isFirstBad = false;
		public bool isSecondBad = false;
		public bool isThirdBad = false;
		public bool isFourthBad = false;

		/// <summary>
		/// Any position outside 0..3 counts as not bad, so it would be treated as a win.
		/// </summary>
		public static bool PositionToCheck(int poss, RoundFlow roundFlow) {
			if (poss == 0) {//1st
				return roundFlow.isFirstBad;
			} 
			else if (poss == 1) {//2nd
				return roundFlow.isSecondBad;
			}
			else if (poss == 2) {//3rd
				return roundFlow.isThirdBad;
			}
			else if (poss == 3) {//4th
				return roundFlow.isFourthBad;
			}

			return false;
		}
	}

	public RoundFlow firstGame;
	public RoundFlow lowerBracket;
	public RoundFlow winnerBrackets;
	public RoundFlow finalBracket;

	public RoundFlow playerCurrentFlow;
	public int playerLastR;
	public int playerStage;

	public SimPlayer[] simulatedPlayers;
	ZombieAI[] allZombieAI;

	public string ROUNDDEBUGNAME = "FirstGame";
	#region Associate SIM to Zombie

	/// <summary>
	/// Returns the seven names other than index me, shuffled by repeatedly drawing a random
	/// remaining entry; the enum values 0..7 are taken as the eight names.
	/// </summary>
	ZombieState.ZombieNames[] getNotUsedZombies(int me) {
		List<ZombieState.ZombieNames> names = new List<ZombieState.ZombieNames>();
		for (int i = 0; i < 8; i++) {
			if (me != i) {
				names.Add((ZombieState.ZombieNames)i);
			}
		}

		List<ZombieState.ZombieNames> shuffledNames = new List<ZombieState.ZombieNames>();
		while(names.Count > 0) {
			int randomIndex = Random.Range(0, names.Count);
			shuffledNames.Add(names[randomIndex]);
			names.Remove (names[randomIndex]);
		}

		return shuffledNames.ToArray ();
	}

	public void Init(ZombieState.ZombieNames playerName) {
		allZombieAI = FindObjectsOfType<ZombieAI>();
		playerCurrentFlow = firstGame;

		simulatedPlayers = new SimPlayer[7];
		ZombieState.ZombieNames[] randomNames = getNotUsedZombies((int)playerName);

		for (int i = 0; i < simulatedPlayers.Length; i++) {
			simulatedPlayers[i] = new SimPlayer();
			simulatedPlayers[i].zombie = randomNames[i];

			simulatedPlayers[i].lastRoundPlace = 0;
			simulatedPlayers[i].stage = 0;
			simulatedPlayers[i].zombieAI = null;
			simulatedPlayers[i].eliminated = false;
			simulatedPlayers[i].lastRound = null;
			simulatedPlayers[i].nextRound = null;
			simulatedPlayers[i].times = new float[3];
		}

		// Binds the first allZombieAI.Length opponents to scene AI objects; more than seven AI
		// objects would run past the array.
		for (int i = 0; i < allZombieAI.Length; i++) {
			simulatedPlayers[i].zombieAI = allZombieAI[i];
			simulatedPlayers[i].zombieAI.zombieState.currentName = simulatedPlayers[i].zombie;
			simulatedPlayers[i].zombieAI.mySimPlayer = simulatedPlayers[i];

		}
	}

	#endregion

	#region What Else said

	/// <summary>
	/// Returns true when pos is a winning place in the given round, with 0 first game, 1 lower, 2
	/// winner, 3 final bracket; unknown rounds return false.
	/// </summary>
	public bool CheckPosition(int round, int pos) {
		switch (round) {
		case 0:
			return !RoundFlow.PositionToCheck (pos, firstGame);
		case 1:
			return !RoundFlow.PositionToCheck (pos, lowerBracket);
		case 2:
			return !RoundFlow.PositionToCheck (pos, winnerBrackets);
		case 3:
			return !RoundFlow.PositionToCheck (pos, finalBracket);
		}

		return false;
	}
	#endregion

	/// <summary>
	/// Gives every unbound, non-eliminated opponent a time of playerResult scaled by 0.95 to 1.05,
	/// e.g. 60 s becomes 57 to 63 s, then ranks them fastest first.
	/// </summary>
	public void SimulateRound(int round, float playerResult) {
		List<KeyValuePair<int, float>> mark = new List<KeyValuePair<int,float>> ();
		for (int j = 0; j < simulatedPlayers.Length; j++) {
			if (simulatedPlayers[j].zombieAI == null && !simulatedPlayers[j].eliminated) {
				simulatedPlayers[j].times[round] = playerResult * Random.Range(0.95f, 1.05f);

				mark.Add(new KeyValuePair<int, float>(j, simulatedPlayers[j].times[round]));
			}
		}

		mark.Sort ((firstPair, nextPair) => firstPair.Value.CompareTo(nextPair.Value));
		// Places are only assigned when exactly four opponents raced off screen, the size of one
		// heat.
		if (mark.Count != 4) {
			return;
		}

		for (int j = 0; j < mark.Count; j++) {
			// position j
			simulatedPlayers[mark[j].Key].lastRoundPlace = j;
			ApplyRoundFlow(simulatedPlayers[mark[j].Key], round, j);
		}

		// A stage of -2 means two lower-bracket losses or one winner-bracket loss.
		for (int j = 0; j < simulatedPlayers.Length; j++) {
			if( simulatedPlayers[j].stage == -2 ) {
				simulatedPlayers[j].eliminated = true;
			}
		}

	}

	/// <summary>
	/// Applies one result: round 0 splits into the lower or winner bracket, round 1 sends winners
	/// to the final, round 2 only records the final's outcome. Clearing zombieAI makes the opponent
	/// eligible for off-screen simulation next round unless LoadNewRound rebinds it.
	/// </summary>
	bool ApplyRoundFlow(SimPlayer player, int round, int position) {
		bool won = false;
		switch (round) {
			case 0:
				won = !RoundFlow.PositionToCheck(position, firstGame);
				if (player.zombieAI != null) {
					player.zombieAI.zombieState.wonRace = won;
				}
				player.lastRoundPlace = position;
				if (!won) {
					player.stage--;
					player.lastRound = firstGame;
					player.nextRound = lowerBracket;
				}
				else {
					player.nextRound = winnerBrackets;
				}
				player.zombieAI = null;
				break;
			case 1:
			if (player.nextRound == lowerBracket) {
				won = !RoundFlow.PositionToCheck(position, lowerBracket);
				if (player.zombieAI != null) {
					player.zombieAI.zombieState.wonRace = won;
				}
				player.lastRoundPlace = position;
				if (!won) {
					player.stage--;
					player.lastRound = lowerBracket;
					player.nextRound = null;
				}
				else {
					player.nextRound = finalBracket;
				}
				player.zombieAI = null;
			}
			else {
				won = !RoundFlow.PositionToCheck(position, winnerBrackets);
				if (player.zombieAI != null) {
					player.zombieAI.zombieState.wonRace = won;
				}
				player.lastRoundPlace = position;
				if (!won) {
					// Losing in the winner bracket costs two stages at once, e.g. 0 to -2, so it
					// eliminates directly.
					player.stage -= 2;
					player.lastRound = winnerBrackets;
					player.nextRound = null;
				}
				else {
					player.nextRound = finalBracket;
				}
				player.zombieAI = null;
			}
			break;
			case 2:
				won = !RoundFlow.PositionToCheck(position, finalBracket);
				if (player.zombieAI != null) {
					player.zombieAI.zombieState.wonRace = won;
				}
				player.lastRound = finalBracket;
			break;
		}
		return won;
	}

	#region RoundsSimulation
	/// <summary>
	/// Compares by reference; null or any other flow gives -1.
	/// </summary>
	public int GetCurrentFlow(RoundFlow current) {
		if (current == firstGame) {
			return 0;
		}
		else if (current == lowerBracket) {
			return 1;
		}
		else if (current == winnerBrackets) {
			return 2;
		}
		else if (current == finalBracket) {
			return 3;
		}
		
		return -1;
	}

	public void AssignPlayersForNextRound(int lastRound, ZombieState[] zombiesPlayedLastRound, float playerTime) {

		// Simulates the off-screen heat before applying on-screen results, because SimulateRound
		// skips opponents whose zombieAI is still set, and ApplyRoundFlow below clears it.
		if (lastRound < 2) {
			SimulateRound(lastRound, playerTime);
		}

		int humanPosition=0; 
		RoundFlow betweenCurrent = null;
		ZombieState humanZombie = null;

		// Array order is taken as finishing order, so index i is the place; the one non-AI entry
		// is the human.
		for (int i = 0; i < zombiesPlayedLastRound.Length; i++) {
			if (zombiesPlayedLastRound[i].AIControlled) {
				zombiesPlayedLastRound[i].zombieAI.mySimPlayer.times[lastRound] = zombiesPlayedLastRound[i].roundTimes[lastRound];
				ApplyRoundFlow(zombiesPlayedLastRound[i].zombieAI.mySimPlayer, lastRound, i);
			}
			else { //Human controlled
				humanPosition = i;
				humanZombie = zombiesPlayedLastRound[i];
				betweenCurrent = playerCurrentFlow;
			}
		}

		switch (lastRound) {
			case 0:
				humanZombie.wonRace = !RoundFlow.PositionToCheck(humanPosition, betweenCurrent);

				if (!humanZombie.wonRace) {
					playerCurrentFlow = lowerBracket;
					// The human's stage mirrors the opponents': -1 after the first loss, -2 once
					// out.
					playerStage = -1;
					ROUNDDEBUGNAME = "LowerBrackets";
				}
				else {
 					playerCurrentFlow = winnerBrackets;
					ROUNDDEBUGNAME = "WinnerBrackets";
				}
				break;
			case 1:
				humanZombie.wonRace = !RoundFlow.PositionToCheck(humanPosition, betweenCurrent);

				if (!humanZombie.wonRace) {
					playerCurrentFlow = null;
					playerStage = -2;
					ROUNDDEBUGNAME = "YOU LOOOOOOSE";
				}
				else {
					playerCurrentFlow = finalBracket;
					ROUNDDEBUGNAME = "FinalBracket";
				}
				break;
			case 2:
				humanZombie.wonRace = !RoundFlow.PositionToCheck(humanPosition, betweenCurrent);
				break;
		}
	}
	#endregion

	/// <summary>
	/// Hands scene AI objects, in order, to each opponent heading into the human's current bracket;
	/// more such opponents than AI objects would overrun allZombieAI.
	/// </summary>
	public void LoadNewRound() {
		int allZombieAIIndex = 0;
		for (int i = 0; i < simulatedPlayers.Length; i++) {
			if (simulatedPlayers[i].nextRound == playerCurrentFlow) {
				simulatedPlayers[i].zombieAI = allZombieAI[allZombieAIIndex++];
				simulatedPlayers[i].zombieAI.mySimPlayer = simulatedPlayers[i];
				simulatedPlayers[i].zombieAI.zombieState.currentName = simulatedPlayers[i].zombie;
				if (simulatedPlayers[i].eliminated) {
					Log.E ("Problema? Zombie Eliminado pero jugando");
				}
			}
		}
	}
}
