/*
 * Keeps read-only copies of an AGSPlayer's alias, id and avatar URL, all read once in the
 * constructor.
 */
using UnityEngine;

public class SA_AmazonGSPlayer {
	private string _playerId;
	private string _alias;
	private string _avatarUrl;

	public SA_AmazonGSPlayer(AGSPlayer player) 
	{
		_alias				= player.alias;
		_playerId			= player.playerId;
		_avatarUrl			= player.avatarUrl;
	}

	# region Public Properties

    public string PlayerId 
	{
        get { return _playerId; }
    }

    public string Alias 
	{
        get { return _alias; }
    }

    public string AvatarUrl 
	{
        get { return _avatarUrl; }
    }
    # endregion
}
