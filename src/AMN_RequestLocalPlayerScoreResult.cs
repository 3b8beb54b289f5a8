//--------------------------------------
// RequestLocalPlayerScoreResult
//--------------------------------------
public class AMN_RequestLocalPlayerScoreResult : AMN_Result
{
    private string error;

    /// <summary>
    /// Both constructors set this, so the leaderboard id is available whether or not the request
    /// succeeded.
    /// </summary>
    private string leaderboardId;
    private LeaderboardScope scope;
    private int rank;
    private long score;


    /// <summary>
    /// Failure path: scope, rank and score keep their defaults (the enum's zero value, 0 and 0), so
    /// read them only after checking success.
    /// </summary>
    public AMN_RequestLocalPlayerScoreResult(string id, string err) : base(false)
    {
        leaderboardId = id;
        error = err;
    }

    /// <summary>
    /// Success path: error stays null. Rank is an int while score is a long, so scores beyond int
    /// range are kept.
    /// </summary>
    public AMN_RequestLocalPlayerScoreResult(string id, LeaderboardScope _scope, int _rank, long _score) : base(true)
    {
        leaderboardId = id;
        scope = _scope;
        rank = _rank;
        score = _score;
    }
		
    public string Error 
    {
        get { return error; }
    }

    public string LeaderboardID  {
        get {
            return leaderboardId;
        }
    }

    public LeaderboardScope Scope  {
        get {
            return scope;
        }
    }

    public int Rank  {
        get {
            return rank;
        }
    }

    public long Score  {
        get {
            return score;
        }
    }
}
