/*
 * Leaderboard request outcome, built from a bare flag, an error that forces failure, or a list
 * that forces success.
 */
using System.Collections.Generic;

//--------------------------------------
// RequestLeaderboardsResult
//--------------------------------------
public class AMN_RequestLeaderboardsResult : AMN_Result
{
    private string error;
    private List<SA_GCLeaderboard> leaderboardsList;
    /// <summary>
    /// Sets neither field, so Error and LeaderboardsList both return null even when success is
    /// true.
    /// </summary>
    public AMN_RequestLeaderboardsResult(bool success) : base(success) {}
    public AMN_RequestLeaderboardsResult(string err) : base(false)
    {
        error = err;
    }

    public AMN_RequestLeaderboardsResult(List<SA_GCLeaderboard> list) : base(true)
    {
        leaderboardsList = list;
    }



    public string Error 
    {
        get { return error; }
    }

    public List<SA_GCLeaderboard> LeaderboardsList 
    {
        get { return leaderboardsList; }
    }
}
