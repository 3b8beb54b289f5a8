/*
 * Read-only copy of an AGSLeaderboard's id, name, display text, score format and image URL, taken
 * in the constructor. AMN_RequestLeaderboardsResult carries a list of these.
 */
using UnityEngine;

public class SA_GCLeaderboard {
	private string _name;
	private string _id;
	private string _displayText;
	/// <summary>
	/// The score format is kept as the raw string from the source leaderboard; nothing here formats
	/// scores with it.
	/// </summary>
	private string _scoreFormat;
	private string _imageUrl;

	public SA_GCLeaderboard(AGSLeaderboard lb)
	{
		_id				= lb.id;
		_name			= lb.name;
		_displayText	= lb.displayText;
		_scoreFormat	= lb.scoreFormat;
		_imageUrl		= lb.imageUrl;
	}
		
# region Public Properties

    public string Id {
        get { return _id; }
    }

    public string Name {
        get { return _name; }
    }

    public string DisplayText {
        get { return _displayText; }
    }

    public string ScoreFormat {
        get { return _scoreFormat; }
    }

    public string ImageUrl {
        get { return _imageUrl; }
    }
    # endregion
}
