/*
 * Wraps an achievements request outcome with three constructors: a bare success flag, an error
 * string that forces failure, or a list that forces success. Only the field that matches the
 * constructor used is set, and the rest stay null.
 */
using UnityEngine;
using System.Collections.Generic;

//--------------------------------------
// AMN_RequestAchievementsResult
//--------------------------------------
public class AMN_RequestAchievementsResult : AMN_Result
{
    private string error;
    private List<SA_GCAchievement> achievementList;
    public AMN_RequestAchievementsResult(bool success) : base(success) {}
    public AMN_RequestAchievementsResult(string err) : base(false)
    {
        error = err;
    }

    public AMN_RequestAchievementsResult(List<SA_GCAchievement> list) : base(true)
    {
        achievementList = list;
    }

    public string Error 
    {
        get { return error; }
    }

    public List<SA_GCAchievement> AchievementList 
    {
        get { return achievementList; }
    }

}
