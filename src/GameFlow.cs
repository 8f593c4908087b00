/*
 * Runs a match as a sequence polled every frame in Update. Start spawns the characters according
 * to the mode. The flow then waits for a difficulty choice drawn in OnGUI and shows the versus
 * screen. After the asset loader finishes, it spawns the player controllers, runs the countdown,
 * and enables GameExecution and machine input. Progress is held in boolean flags; resetNextRound
 * clears gameRunning so the countdown replays for the next round. When a round ends, it shows the
 * result, plays knockdown and victory animations, and either starts another round or, once a side
 * has two round wins, records results and loads another scene.
 */
using UnityEngine;

/*
 * Game flow is used to control the sequence of the game, like the different stages.
 * It takes care of all stuff that is happening before and after a match
 */
public class GameFlow : MonoBehaviour {
	
	private AIPlayer aiPlayer;
	private HumanPlayer humanPlayer;
	
	public GameSettings gameSettings;
	public GameExecution gameExecution;
	public ShowRoundResult showRoundResult;
	public SelectDifficulty selectDifficulty;
	public VSscreen vsScreen;
	public GameBackground gameBackground;
	public CollisionDetector collisionDetector;
	public MachineInput mInput;
	public Countdown countdown;
	
	private bool vsScreenShown = false;
	private bool vsScreenDone = false;
	
	private bool allDataLoaded = false;
	
	private bool gameRunning = false;

	// Use this for initialization
	void Start () {

		// Tournament mode takes both characters and the difficulty from the static Tournament
		// data. Single match uses the menu selection for player A, a random opponent, and a
		// difficulty picked later through OnGUI.
		if(GameSettings.gameMode == GameMode.TOURNAMENT)
		{
			//Spawn players
			gameSettings.playerA = (CharacterSM)Instantiate(loadSelectedCharacter(Tournament.player.navn));
			gameSettings.playerB = (CharacterSM)Instantiate(loadSelectedCharacter(Tournament.opponent.navn));
			gameSettings.gameDifficulty = Tournament.tournamentDifficulty;
		}
		else
		{
			//Spawn players
			gameSettings.playerA = (CharacterSM)Instantiate(loadSelectedCharacter(GameSettings.selectedCharacter));
			velgMotstandere();
			gameSettings.playerB = (CharacterSM)Instantiate(gameSettings.opponentList[0]);
		}
		
		// Rules are fixed to BEST_OF_3 in both modes, the only case checkIfRoundOver and the
		// round-end code handle.
		gameSettings.gameRules = GameRules.BEST_OF_3;
	}
	
	// Update is called once per frame
	void Update () {
		//Show VsScreen at the start of the round
		if(gameSettings.gameDifficulty != GameDifficulty.NOT_SPECIFIED && gameSettings.gameRules != GameRules.NOT_SPECIFIED
			&& vsScreenShown == false) {
			vsScreenShown = true;
			vsScreen.activate();
		}
		else if(vsScreenShown == true && vsScreenDone == false && vsScreen.isFinished()) {
			vsScreenDone = true;
		}
		
		//If VSscreen is not or all data is not loaded, dont load game
		if(vsScreenDone == true && AssetLoader.isFinished() == false) {
		}
		else if(vsScreenDone == true && AssetLoader.isFinished() == true && allDataLoaded == false) {
			// Runs once, guarded by allDataLoaded. The player controllers are created only here,
			// so they stay null until then, which the null checks below account for.
			vsScreen.deactivate();
			gameBackground.loadBackground("Background");
			spawnAIplayer();
			spawnHumanPlayer();
			allDataLoaded = true;
		}
		
		//Activate all gamestuff
		if(gameRunning == false && allDataLoaded == true && aiPlayer != null && aiPlayer.isInitialized() &&
			humanPlayer != null && humanPlayer.isInitialized()) {
			gameBackground.activate();
			humanPlayer.activate();
			aiPlayer.activate();
			// The AI receives the human's character, mI and ca so it can react to the opponent.
			aiPlayer.setEnemy(humanPlayer.character, humanPlayer.mI, humanPlayer.ca);
			aiPlayer.setDifficulty(gameSettings.gameDifficulty);
			countdown.activate();
			gameRunning = true;
		}
		
		// gameIsRunning makes this run once per round; resetGame clears it so it runs again after
		// the next countdown.
		if(gameRunning == true && countdown.isFinished() == true && !gameExecution.gameIsRunning()) {
			gameExecution.activate();
			mInput.activate();
			aiPlayer.startAI();
		}
		
		//Show and close roundresult
		if(gameExecution.gameIsRunning() == true && gameExecution.checkIfRoundOver() != roundResult.NOT_OVER
			&& showRoundResult.isActive() == false) {
			roundOver();
		}
		
		if(gameExecution.gameIsRunning() == true && gameExecution.checkIfRoundOver() != roundResult.NOT_OVER
			&& showRoundResult.isActive() == true && showRoundResult.isFinished() == false) {
			roundOverAnimation();
		}
		
		if(gameExecution.gameIsRunning() == true && gameExecution.checkIfRoundOver() != roundResult.NOT_OVER
			&& showRoundResult.isFinished() == true) {
			
			if(GameSettings.gameMode == GameMode.SINGLE_MATCH)
			{
				if(gameSettings.gameRules == GameRules.BEST_OF_3) {
					if(gameSettings.playerAwins >= 2 || gameSettings.playerBwins >= 2) {
						//Statistikk
						PlayerPrefs.SetInt("totalMatches", PlayerPrefs.GetInt("totalMatches", 0) + 1);
						if(gameSettings.playerAwins >= 2)
							PlayerPrefs.SetInt("totalWins", PlayerPrefs.GetInt("totalWins", 0) + 1);
						
						Application.LoadLevel("MainMenu");
					}
					else
						resetNextRound();
				}
				else
					resetNextRound();
			}
			else if(GameSettings.gameMode == GameMode.TOURNAMENT)
			{
				
				
				if(gameSettings.gameRules == GameRules.BEST_OF_3) {
					if(gameSettings.playerAwins >= 2 || gameSettings.playerBwins >= 2) {
						// Running totals add this match's round counts, while the recent fields
						// are overwritten with this match alone.
						Tournament.player.wins += gameSettings.playerAwins;
						Tournament.player.losses += gameSettings.playerBwins;
						Tournament.player.recentWins = gameSettings.playerAwins;
						Tournament.player.recentLosses = gameSettings.playerBwins;
						Tournament.opponent.wins += gameSettings.playerBwins;
						Tournament.opponent.losses += gameSettings.playerAwins;
						Tournament.opponent.recentWins = gameSettings.playerBwins;
						Tournament.opponent.recentLosses = gameSettings.playerAwins;
						Application.LoadLevel("Tournament");
					}
					else
						resetNextRound();

				}
				else
				{
					resetNextRound();
				}
			}
			showRoundResult.deactivate();
		}
	}
	
	void OnGUI () {
		//DifficultySelect
		if(gameSettings.gameDifficulty == GameDifficulty.NOT_SPECIFIED)
			selectDifficulty.selectDifficulty();
	}
	
	/// <summary>
	/// Fills 18 slots: the six A costumes always, and each B or C costume only if its unlock flag
	/// in PlayerPrefs is nonzero. It then draws random slots until one holds a character whose name
	/// differs from player A's. Each drawn slot is cleared so it is not retried. For example, if
	/// player A is KrisA and slot 3 is drawn, the slot is emptied and the draw repeats. The pick
	/// goes to opponentList[0], which Start instantiates.
	/// </summary>
	private void velgMotstandere() {
		CharacterSM[] cList = new CharacterSM[18];
		cList[0] = gameSettings.CeliaA;
		cList[1] = gameSettings.CirdinA;
		cList[2] = gameSettings.ErikaA;
		cList[3] = gameSettings.KrisA;
		cList[4] = gameSettings.TaoA;
		cList[5] = gameSettings.MomokoA;
		if(PlayerPrefs.GetInt("unlocked_CeliaB", 0) != 0)
			cList[6] = gameSettings.CeliaB;
		if(PlayerPrefs.GetInt("unlocked_CirdinB", 0) != 0)
			cList[7] = gameSettings.CirdinB;
		if(PlayerPrefs.GetInt("unlocked_ErikaB", 0) != 0)
			cList[8] = gameSettings.ErikaB;
		if(PlayerPrefs.GetInt("unlocked_KrisB", 0) != 0)
			cList[9] = gameSettings.KrisB;
		if(PlayerPrefs.GetInt("unlocked_TaoB", 0) != 0)
			cList[10] = gameSettings.TaoB;
		if(PlayerPrefs.GetInt("unlocked_MomokoB", 0) != 0)
			cList[11] = gameSettings.MomokoB;
		if(PlayerPrefs.GetInt("unlocked_CeliaC", 0) != 0)
			cList[12] = gameSettings.CeliaC;
		if(PlayerPrefs.GetInt("unlocked_CirdinC", 0) != 0)
			cList[13] = gameSettings.CirdinC;
		if(PlayerPrefs.GetInt("unlocked_ErikaC", 0) != 0)
			cList[14] = gameSettings.ErikaC;
		if(PlayerPrefs.GetInt("unlocked_KrisC", 0) != 0)
			cList[15] = gameSettings.KrisC;
		if(PlayerPrefs.GetInt("unlocked_TaoC", 0) != 0)
			cList[16] = gameSettings.TaoC;
		if(PlayerPrefs.GetInt("unlocked_MomokoC", 0) != 0)
			cList[17] = gameSettings.MomokoC;
		
		CharacterSM valgtKarakter = null;
		System.Random r = new System.Random();
		do
		{
			int tall = r.Next(cList.Length);
			valgtKarakter = cList[tall];
			if(valgtKarakter != null && string.Compare(valgtKarakter.name, gameSettings.playerA.name) == 0) {
				valgtKarakter = null;
				cList[tall] = null;
			} else if(valgtKarakter != null) {
				cList[tall] = null;
			}
					
		}
		while(valgtKarakter == null);
		gameSettings.opponentList[0] = valgtKarakter;
	}
	
	private void spawnAIplayer() {
		GameObject go = new GameObject();
		// Adds the component by type name on a fresh GameObject. The AI drives player B, and the
		// human controller drives player A through the shared machine input.
		go.AddComponent("AIPlayer");
		aiPlayer = (AIPlayer)go.GetComponent("AIPlayer");
		aiPlayer.background = gameBackground;
		aiPlayer.character = gameSettings.playerB;
		aiPlayer.collisionDetector = collisionDetector;
	}
	
	private void spawnHumanPlayer() {
		GameObject go = new GameObject();
		go.AddComponent("HumanPlayer");
		humanPlayer = (HumanPlayer)go.GetComponent("HumanPlayer");
		humanPlayer.background = gameBackground;
		humanPlayer.character = gameSettings.playerA;
		humanPlayer.mInput = mInput;
		humanPlayer.collisionDetector = collisionDetector;
	}
	
	/// <summary>
	/// Called only while the result display is inactive, so each round's win is counted once; a
	/// DRAW counts for neither side.
	/// </summary>
	private void roundOver()
	{
		roundResult rr = gameExecution.checkIfRoundOver();
		showRoundResult.activate(rr);
		
		if(rr == roundResult.PLAYER_A_WINS)
			gameSettings.playerAwins++;
		else if(rr == roundResult.PLAYER_B_WINS)
			gameSettings.playerBwins++;
	}
	
	/// <summary>
	/// Called every frame while the result shows. The human's victory pose starts only once its
	/// state is back to standingIdle.
	/// </summary>
	private void roundOverAnimation()
	{
		roundResult rr = gameExecution.checkIfRoundOver();
		if(rr == roundResult.PLAYER_A_WINS)
			aiPlayer.playKnockdownAnimation();
		else if(rr == roundResult.PLAYER_B_WINS)
			humanPlayer.mI.goToState(humanPlayer.character.knockdownStanding);
		else if(rr == roundResult.DRAW)
		{
			aiPlayer.playKnockdownAnimation();
			humanPlayer.mI.goToState(humanPlayer.character.knockdownStanding);
		}
		
		if(rr == roundResult.PLAYER_A_WINS && humanPlayer.mI.mState == humanPlayer.character.standingIdle)
			humanPlayer.mI.goToState(humanPlayer.character.victory);
		else if(rr == roundResult.PLAYER_B_WINS)
			aiPlayer.playVictoryAnimation();
	}
	
	/// <summary>
	/// Clearing gameRunning lets the activation block run again: players are reactivated and the
	/// countdown restarts. allDataLoaded stays true, so nothing is respawned.
	/// </summary>
	private void resetNextRound()
	{
		gameExecution.resetGame();
		humanPlayer.reset();
		aiPlayer.reset();
		mInput.deactivate();
		gameRunning = false;
	}
	
	/// <summary>
	/// Maps a costume name to its prefab in GameSettings; an unrecognised name prints an error and
	/// returns null.
	/// </summary>
	private CharacterSM loadSelectedCharacter(string navn)
	{
		//Felles A kostyme
		if(string.Compare(navn, "CeliaA") == 0)
			return gameSettings.CeliaA;
		//Unlockables B kostyme
		if(string.Compare(navn, "CeliaB") == 0)
			return gameSettings.CeliaB;
		//Unlockables C kostyme
		if(string.Compare(navn, "CeliaC") == 0)
			return gameSettings.CeliaC;
		//Felles A kostyme
		if(string.Compare(navn, "CirdinA") == 0)
			return gameSettings.CirdinA;
		//Unlockables B kostyme
		if(string.Compare(navn, "CirdinB") == 0)
			return gameSettings.CirdinB;
		//Unlockables C kostyme
		if(string.Compare(navn, "CirdinC") == 0)
			return gameSettings.CirdinC;
		//Felles A kostyme
		if(string.Compare(navn, "TaoA") == 0)
			return gameSettings.TaoA;
		//Unlockables B kostyme
		if(string.Compare(navn, "TaoB") == 0)
			return gameSettings.TaoB;
		//Unlockables C kostyme
		if(string.Compare(navn, "TaoC") == 0)
			return gameSettings.TaoC;
		//Felles A kostyme
		if(string.Compare(navn, "MomokoA") == 0)
			return gameSettings.MomokoA;
		//Unlockables B kostyme
		if(string.Compare(navn, "MomokoB") == 0)
			return gameSettings.MomokoB;
		//Unlockables C kostyme
		if(string.Compare(navn, "MomokoC") == 0)
			return gameSettings.MomokoC;
		//Felles A kostyme
		if(string.Compare(navn, "KrisA") == 0)
			return gameSettings.KrisA;
		//Unlockables B kostyme
		if(string.Compare(navn, "KrisB") == 0)
			return gameSettings.KrisB;
		//Unlockables C kostyme
		if(string.Compare(navn, "KrisC") == 0)
			return gameSettings.KrisC;
		//Felles A kostyme
		if(string.Compare(navn, "ErikaA") == 0)
			return gameSettings.ErikaA;
		//Unlockables B kostyme
		if(string.Compare(navn, "ErikaB") == 0)
			return gameSettings.ErikaB;
		//Unlockables C kostyme
		if(string.Compare(navn, "ErikaC") == 0)
			return gameSettings.ErikaC;
		
		print("Error! Ugyldig character navn: " + navn);
		return null;
	}
}
