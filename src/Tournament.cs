/// <summary>
/// The tournament's records, kept across scenes: the Tournament scene fills them, and GameFlow adds
/// each match's round wins and losses.
/// </summary>
public class Tournament {
	public class Participant {
		public string navn;
		public int wins;
		public int losses;
		public int recentWins;
		public int recentLosses;
	}

	public static Participant player;
	public static Participant opponent;
	public static GameDifficulty tournamentDifficulty;
}
