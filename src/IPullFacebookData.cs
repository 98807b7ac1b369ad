/// <summary>
/// Asks the Graph API for the player's score or the app's leaderboard.
/// </summary>
public interface IPullFacebookData
{
	void Request(string query, FacebookDataReciever.TypeOFRequest type);
}
