using System.Collections.Generic;

/// <summary>
/// A leaderboard query; its results land in LeaderBoardManager.playerdatalist.
/// </summary>
public interface ILeaderBoard
{
	IList<PlayerDatabase> playerDatabase { get; set; }
}
